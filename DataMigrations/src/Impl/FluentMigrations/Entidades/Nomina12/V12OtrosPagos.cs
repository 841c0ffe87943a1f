/*
 * Creates the table of other payments belonging to a payroll. Each row is keyed by a
 * caller-supplied string IdGuidOtroPago and linked to V12Nominas through IdGuidNomina, and version
 * 17 follows version 12, which creates that parent table.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(17)]
    public class V12OtrosPagos : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V12OtrosPagos").Exists())
            {
                // Importe is a required Decimal(15, 6), so an amount such as 1234.5 is stored as
                // 1234.500000, and a null amount is rejected.
                Create.Table("V12OtrosPagos")
                    .WithColumn("IdGuidOtroPago").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("TipoOtroPago").AsString(10).NotNullable()
                    .WithColumn("Clave").AsString(15).NotNullable()
                    .WithColumn("Concepto").AsString(100).NotNullable()
                    .WithColumn("Importe").AsDecimal(15, 6).NotNullable()

                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    
                    .WithColumn("IdGuidNomina").AsString(37).NotNullable()

                    .ForeignKey("V12Nominas", "IdGuidNomina");

            }
        }

        public override void Down()
        {
            Delete.Table("V12OtrosPagos");
        }
    }
}
