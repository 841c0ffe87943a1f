using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Metadata
{
    /// <summary>
    /// Clase de migración
    /// </summary>
    [Migration(134)]
	public class AddMetadataColumnaProcedencia : Migration
    {

        /// <summary>
        /// Método Up para realizar la modificación a la base datos
        /// </summary>
        public override void Up() 
        {         
            // Guarding on the column lets Up rerun without a duplicate-column error; rows already
            // present get null.
            if(! this.Schema.Table("Metadatos").Column("Procedencia").Exists())
            {                     
                this.Alter.Table("Metadatos")
                     .AddColumn("Procedencia").AsString(2).Nullable();
            }
        }

        /// <summary>
        /// Método Down para regresar la base datos a su estado original
        /// </summary>
        public override void Down()
        {
            // Down fails if the column is absent and discards any stored values.
            this.Delete.Column("Procedencia").FromTable("Metadatos");
        }
    }
}
