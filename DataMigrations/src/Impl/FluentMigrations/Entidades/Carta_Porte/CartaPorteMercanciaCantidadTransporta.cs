/*
 * Creates the table of transported quantities for a goods line, each row linked by foreign key to
 * a CartaPorteMercanciasMercancia row, so that table must exist before Up runs. FluentMigrator
 * applies versions in ascending order, so this runs after 1394697517 and before 1394697519.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697518)]
    public class CartaPorteMercanciaCantidadTransporta : Migration
    {
        public override void Up()
        {//Revisa si existe la tabla de origen 
            if (!Schema.Table("CartaPorteMercanciaCantidadTransporta").Exists())
            {
                // Decimal(15,6) leaves nine integer digits, so Cantidad holds up to
                // 999999999.999999, and the 36-character keys fit a hyphenated GUID string.
                Create.Table("CartaPorteMercanciaCantidadTransporta")
                    .WithColumn("IdGuidMercanciaCantidadTransporta").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("Cantidad").AsDecimal(15, 6).Nullable()
                    .WithColumn("IDOrigen").AsString(15).Nullable()
                    .WithColumn("IDDestino").AsString(15).Nullable()
                    .WithColumn("CvesTransporte").AsString(30).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidMercanciasMercancia").AsString(36).NotNullable()
                    .ForeignKey("FK_CantidadTransporta_Mercancia", "CartaPorteMercanciasMercancia", "IdGuidCartaPorteMercanciasMercancia");
            }
        }
        public override void Down()
        {
            Delete.Table("CartaPorteMercanciaCantidadTransporta");
        }
    }
}
