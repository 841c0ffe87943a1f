/*
 * Creates, as migration version 57, the goods table, where each row belongs to one
 * comercioExterior row through idGuidComercioExterior. It runs after version 52 creates that
 * parent and before version 58 adds the table of specific descriptions that references these rows.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    [Migration(57)]
    public class comercioMercancia : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("comercioMercancia").Exists())
            {
                // The 36-character key fits a GUID written as hyphenated text. Only
                // numeroIdentificacion, UUID and the parent key are required, so a row can hold no
                // customs quantities or values at all.
                Create.Table("comercioMercancia")
                    .WithColumn("idGuidComercioMercancia").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("numeroIdentificacion").AsString(200).NotNullable()
                    .WithColumn("fraccionArancelaria").AsString(13).Nullable()
                    .WithColumn("cantidadAduana").AsDecimal(15, 6).Nullable()
                    .WithColumn("unidadAduana").AsString(50).Nullable()
                    .WithColumn("valorUnitarioAduana").AsDecimal(15, 6).Nullable()
                    .WithColumn("valorDolares").AsDecimal(15, 6).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("idGuidComercioExterior").AsString(36).NotNullable()
                    .ForeignKey("FK_Mercancia_idGuidComercioExterior", "comercioExterior", "idGuidComercioExterior");
            }
        }

        public override void Down()
        {
            Delete.Table("comercioMercancia");
        }
    }
}
