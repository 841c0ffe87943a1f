/*
 * Defines a FluentMigrator migration that creates a table of transport-part rows, each tied by a
 * required key to a row of CartaPorteFiguraTransporteTiposFigura. Up creates the table only when
 * it is missing, and Down drops it; the runner orders both by the attribute's version number.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    /// <summary>
    /// Creates the table of transport parts. The foreign key is placed on
    /// IdGuidCartaPorteFiguraTransporteTiposFigura and targets CartaPorteFiguraTransporteTiposFigura.
    /// </summary>
    [FluentMigrator.Migration(1394697528)]
    public class CartaPorteTiposFiguraPartesTransporte : Migration
    {
        public override void Up() {
            // The existence check lets Up run against a database that already has this table
            // without failing, but a table that already exists is left as it is even if its
            // columns differ.
            if (!Schema.Table("CartaPorteTiposFiguraPartesTransporte").Exists())
            {
                Create.Table("CartaPorteTiposFiguraPartesTransporte")
                .WithColumn("IdGuidCartaPorteTiposFiguraPartesTransporte").AsString(36).NotNullable().PrimaryKey()
                .WithColumn("ParteTransporte").AsString(20).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidCartaPorteFiguraTransporteTiposFigura").AsString(36).NotNullable()
                .ForeignKey("FK_PartesTransportes_FiguraTransporte", "CartaPorteFiguraTransporteTiposFigura", "IdGuidCartaPorteFiguraTransporteTiposFigura");
            }
        }
        public override void Down() {
            Delete.Table("CartaPorteTiposFiguraPartesTransporte");
        }
    }
}
