using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Metadata
{
    /// <summary>
    /// Clase de migración
    /// </summary>
    [Migration(126)]
	public class AddMetadataColumnaCancelableEstatusCancelacion : Migration
    {

        /// <summary>
        /// Método Up para realizar la modificación a la base datos
        /// </summary>
        public override void Up() 
        {         
            // The pair is added together only when neither column exists; a table holding only one
            // of them keeps lacking the other.
            if(! this.Schema.Table("Metadatos").Column("Cancelable").Exists() && ! this.Schema.Table("Metadatos").Column("EstatusCancelacion").Exists())
            {                     
                this.Alter.Table("Metadatos")
                     .AddColumn("Cancelable").AsString(150).Nullable()
                     .AddColumn("EstatusCancelacion").AsString(150).Nullable();
            }
        }

        /// <summary>
        /// Método Down para regresar la base datos a su estado original
        /// </summary>
        public override void Down()
        {
            // Down removes both columns without checking existence, so it fails if Up skipped
            // them.
            this.Delete.Column("Cancelable").Column("EstatusCancelacion").FromTable("Metadatos");
        }
    }
}
