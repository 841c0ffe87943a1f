/*
 * Creates the CartaPorteMercanciasAutotransporte and CartaPorteMercanciasMercancia tables. Each
 * table has a non-null foreign key on IdGuidCartaPorteMercancias to CartaPorteMercancias, so that
 * table must already exist when Up runs. FluentMigrator applies the two classes in ascending
 * version order and rolls them back in reverse.
 */
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    /// <summary>
    /// This version number runs this migration before 1394697515 below when migrating up, and after
    /// it when rolling back.
    /// </summary>
    [FluentMigrator.Migration(1394697514)]
    public class CartaPorteMercanciasAutotransporte : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Because of the existence check, Up does nothing on a database that already has the
            // table, so an older definition with other columns stays as it is while the version is
            // still recorded as applied.
            if (!Schema.Table("CartaPorteMercanciasAutotransporte").Exists())
            {
                // Key and link columns are 36 characters, the length of a GUID written as
                // hyphen-separated groups of 8-4-4-4-12 hex digits.
                Create.Table("CartaPorteMercanciasAutotransporte")
                    .WithColumn("IdGuidCartaPorteMercanciasAutotransporte").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("PermSCT").AsString(20).Nullable()
                    .WithColumn("NumPermisoSCT").AsString(10).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorteMercancias").AsString(36).NotNullable()
                        .ForeignKey("FK_Mercancia_CartaPorteMercancias", "CartaPorteMercancias", "IdGuidCartaPorteMercancias")
                    ;
            }
        }
        /// <summary>
        /// Drops the table with no existence check, so it also removes a table that Up skipped
        /// because it was already there.
        /// </summary>
        public override void Down()
        {
            Delete.Table("CartaPorteMercanciasAutotransporte");
        }
    }

    [FluentMigrator.Migration(1394697515)]
    public class CartaPorteMercanciasMercancia : FluentMigrator.Migration
    {
        public override void Up()
        {
            if (!Schema.Table("CartaPorteMercanciasMercancia").Exists())
            {
                // Cantidad is decimal(15,6): 15 digits with 6 after the point, so the largest
                // value it holds is 999999999.999999.
                Create.Table("CartaPorteMercanciasMercancia")
                    .WithColumn("IdGuidCartaPorteMercanciasMercancia").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("BienesTransp").AsString(20).Nullable()
                    .WithColumn("ClaveSTCC").AsString(10).Nullable()
                    .WithColumn("Descripcion").AsString(1500).Nullable()
                    .WithColumn("Cantidad").AsDecimal(15,6).Nullable()
                    .WithColumn("ClaveUnidad").AsString(25).Nullable()
                    .WithColumn("Unidad").AsString(25).Nullable()
                    .WithColumn("Dimensiones").AsString(50).Nullable()
                    .WithColumn("MaterialPeligroso").AsString(5).Nullable()
                    .WithColumn("CveMaterialPeligroso").AsString(15).Nullable()
                    .WithColumn("Embalaje").AsString(15).Nullable()
                    .WithColumn("DescripEmbalaje").AsString(150).Nullable()
                    .WithColumn("PesoEnKg").AsString(15).Nullable()
                    .WithColumn("ValorMercancia").AsString(25).Nullable()
                    .WithColumn("Moneda").AsString(15).Nullable()
                    .WithColumn("FraccionArancelaria").AsString(25).Nullable()
                    .WithColumn("UUIDComercioExt").AsString(50).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorteMercancias").AsString(36).NotNullable()
                        .ForeignKey("FK_MercanciasMercancia_CartaPorteMercancias", "CartaPorteMercancias", "IdGuidCartaPorteMercancias")
                    ;
            }
        }
        public override void Down()
        {
            Delete.Table("CartaPorteMercanciasMercancia");
        }
    }
}
