/*
 * Defines a FluentMigrator migration that creates a table of container rows, each linked by a
 * required key to a row of CartaPorteMercanciasTransporteMaritimo. Up skips creation when the
 * table exists, and Down drops it.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697523)]
    public class CartaPorteTransporteMaritimoContenedor : Migration
    {
        public override void Up() {
            if (!Schema.Table("CartaPorteTransporteMaritimoContenedor").Exists())
            {
                Create.Table("CartaPorteTransporteMaritimoContenedor")
                .WithColumn("MatriculaContenedor").AsString(20).Nullable()
                .WithColumn("TipoContenedor").AsString(50).Nullable()
                .WithColumn("NumPrecinto").AsString(70).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidMercanciasTransporteMaritimo").AsString(36).NotNullable()
                .ForeignKey("FK_Maritimo_CartaPorteMercancias", "CartaPorteMercanciasTransporteMaritimo", "IdGuidMercanciasTransporteMaritimo");
            }
        }
        public override void Down() {
            Delete.Table("CartaPorteTransporteMaritimoContenedor");
        }
    }
}
