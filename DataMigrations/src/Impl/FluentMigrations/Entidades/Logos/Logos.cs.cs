using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Logos
{
    /// <summary>
    /// Clase de migración
    /// </summary>
    [Migration(78)]
	public class Logos : Migration
    {
        /// <summary>
        /// Método Up para realizar la modificación a la base datos
        /// </summary>
        public override void Up()
        {
            // Numbered 78, this runs before Metadatos (79) when applied in ascending order; the
            // check skips creation if the table already exists.
            if (!this.Schema.Table("Logos").Exists()) 
            {
                // The key on rfcEmpresa allows one logo row per company; a second insert for the
                // same value fails.
                this.Create.Table("Logos")
                    .WithColumn("rfcEmpresa").AsString(13).NotNullable().PrimaryKey()
                    .WithColumn("nombreLogo").AsString(200).NotNullable()
                    .WithColumn("pathFullAppData").AsString(1500).Nullable()
                    .WithColumn("pathFullOrigenIcon").AsString(1500).NotNullable()
                    .WithColumn("fechaCreacion").AsDateTime().Nullable()
                    .WithColumn("fechaActualizacion").AsDateTime().Nullable();
            }
        }

        /// <summary>
        /// Método Down para regresar la base datos a su estado original
        /// </summary>
        public override void Down()
        {
            // Down drops the whole table and its data, whether or not Up created it.
            this.Delete.Table("Logos");
        }
    }
}
