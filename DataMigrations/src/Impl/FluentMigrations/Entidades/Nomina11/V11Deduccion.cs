/*
 * Creates the V11Deduccion table as schema version 33. Each row is one deduction tied to a
 * V11Deducciones row through IdGuidDeducciones. Version 31 creates that parent table, and
 * FluentMigrator applies versions in ascending order, so the foreign key's target exists first.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina11
{
    [Migration(33)]
    public class V11Deduccion : Migration
    {
        public override void Up()
        {
            // Up leaves an existing table untouched, while Down drops it without checking, so Down
            // expects the table to be present.
            if (!Schema.Table("V11Deduccion").Exists())
            {
                // Decimal(15, 6) holds up to nine integer digits and six decimals, for example
                // 123456789.123456.
                Create.Table("V11Deduccion")
                      .WithColumn("IdDeduccion").AsInt32().NotNullable().Identity().PrimaryKey()
                      .WithColumn("TipoDeduccion").AsString(5).Nullable()
                      .WithColumn("Clave").AsString(50).Nullable()
                      .WithColumn("Concepto").AsString(int.MaxValue).Nullable()
                      .WithColumn("ImporteGravado").AsDecimal(15, 6).Nullable()
                      .WithColumn("ImporteExento").AsDecimal(15, 6).Nullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidDeducciones").AsString(37).NotNullable().ForeignKey("Fk_V11Deduccion_IdGuidDeducciones", "V11Deducciones", "IdGuidDeducciones");
                     
            }
        }

        public override void Down()
        {
            // Simplemente agrega el método de borrar la migración
            Delete.Table("V11Deduccion");
        }
    }
}
