/*
 * Creates the pedimento table, one row per pedimento text of up to 30 characters for a goods line,
 * linked by foreign key to CartaPorteMercanciasMercancia. Version 1394697516 orders it after
 * 1394697510 and before 1394697517 in FluentMigrator's ascending run.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697516)]
    public class CartaPorteMercanciaPedimentos : Migration
    {
        public override void Up()
        {//Revisa si existe la tabla de origen 
            if (!Schema.Table("CartaPorteMercanciaPedimentos").Exists())
            {
                // Unlike the other goods-line tables, the foreign key column here is named
                // IdGuidCartaPorteMercanciasMercancia, the same name as the referenced column.
                Create.Table("CartaPorteMercanciaPedimentos")
                    .WithColumn("IdGuidCartaPorteMercanciaPedimentos").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("Pedimento").AsString(30).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorteMercanciasMercancia").AsString(36).NotNullable()
                    .ForeignKey("FK_Pedimento_Mercancia", "CartaPorteMercanciasMercancia", "IdGuidCartaPorteMercanciasMercancia");
            }
        }
        public override void Down()
        {
            Delete.Table("CartaPorteMercanciaPedimentos");
        }
    }
}
