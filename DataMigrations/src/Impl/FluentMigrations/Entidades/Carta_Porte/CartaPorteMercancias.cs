/*
 * Creates the goods-summary table of a carta porte, holding total gross and net weights, a weight
 * unit, an item count and a charge, with a foreign key to the CartaPorte table, which must already
 * exist. At version 1394697510 it runs before the other migrations here, numbered 1394697516 to
 * 1394697519.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697510)]
    public class CartaPorteMercancias : Migration
    {
        public override void Up()
        {//Revisa si existe la tabla de origen 
            if (!Schema.Table("CartaPorteMercancias").Exists())
            {
                // NumTotalMercancias and CargoPorTasacion are stored as text of 10 and 15
                // characters, while the weights use decimal(15,6), which holds up to
                // 999999999.999999.
                Create.Table("CartaPorteMercancias")
                    .WithColumn("IdGuidCartaPorteMercancias").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("PesoBrutoTotal").AsDecimal(15, 6).Nullable()    
                    .WithColumn("UnidadPeso").AsString(10).Nullable()
                    .WithColumn("PesoNetoTotal").AsDecimal(15, 6).Nullable()
                    .WithColumn("NumTotalMercancias").AsString(10).Nullable()
                    .WithColumn("CargoPorTasacion").AsString(15).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorte").AsString(36).NotNullable()
                    .ForeignKey("FK_Mercancias_CartaPorte", "CartaPorte", "IdGuidCartaPorte");
            }
        }
        public override void Down()
        {
            Delete.Table("CartaPorteMercancias");
        }
    }
}
