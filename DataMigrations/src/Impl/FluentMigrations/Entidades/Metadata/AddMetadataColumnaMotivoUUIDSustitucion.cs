using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Metadata
{
    /// <summary>
    /// Clase de migración
    /// </summary>
    [Migration(122)]
	public class AddMetadataColumnaMotivoUUIDSustitucion : Migration
    {

        /// <summary>
        /// Método Up para realizar la modificación a la base datos
        /// </summary>
        public override void Up() 
        {         
            // Both columns are added only when both are missing; if just one exists, neither is
            // added and the other stays absent.
            if(! this.Schema.Table("Metadatos").Column("Motivo").Exists() && ! this.Schema.Table("Metadatos").Column("UUIDSutitucion").Exists())
            {                     
                this.Alter.Table("Metadatos")
                     .AddColumn("Motivo").AsString(500).Nullable()
                     .AddColumn("UUIDSutitucion").AsString(40).Nullable();
            }
        }

        /// <summary>
        /// Método Down para regresar la base datos a su estado original
        /// </summary>
        public override void Down()
        {
            // Down drops both columns even if Up skipped them, so it fails when either one is
            // missing.
            this.Delete.Column("Motivo").Column("UUIDSutitucion").FromTable("Metadatos");
        }
    }
}
