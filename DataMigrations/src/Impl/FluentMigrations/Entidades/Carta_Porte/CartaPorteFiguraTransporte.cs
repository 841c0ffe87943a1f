/*
 * Creates a table named CartaPorteFiguraTransporteTiposFigura, not the class name, for transport
 * figures. It has columns such as TipoFigura, RFCFigura and NombreFigura, and each row is tied by
 * a required foreign key to CartaPorte. Up checks for and creates that table name, and Down drops
 * the same name.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [Migration(1394697513, "Creamos la tabla CartaPorteFiguraTransporte.")]
    public class CartaPorteFiguraTransporte : Migration
    {
        public override void Up()
        {
            // The check, the create and Down all use this table name rather than the class name,
            // so renaming one of them without the others would make Up recreate the table or Down
            // miss it.
            if (!Schema.Table("CartaPorteFiguraTransporteTiposFigura").Exists())
            {

                Create.Table("CartaPorteFiguraTransporteTiposFigura")
                    .WithColumn("IdGuidCartaPorteFiguraTransporteTiposFigura").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("TipoFigura").AsString(20).Nullable()
                    .WithColumn("RFCFigura").AsDecimal(15, 6).Nullable()
                    .WithColumn("NumLicencia").AsDecimal(15, 6).Nullable()
                    .WithColumn("NombreFigura").AsString(20).Nullable()
                    .WithColumn("NumRegIdTribFigura").AsDecimal(15, 6).Nullable()
                    .WithColumn("ResidenciaFiscalFigura").AsDecimal(15, 6).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorte").AsString(36).NotNullable()
                 .ForeignKey("FK_FiguraTransporte_CartaPorte", "CartaPorte", "IdGuidCartaPorte");
            }
        }

        public override void Down()
        {
            Delete.Table("CartaPorteFiguraTransporteTiposFigura");
        }
    }
}
