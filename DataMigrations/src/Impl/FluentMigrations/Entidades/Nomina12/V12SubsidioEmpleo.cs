/*
 * Creates V12SubsidioEmpleo as version 28. Each row is tied to a V12OtrosPagos row through
 * IdGuidOtroPago, so that table must already exist when this runs.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(28)]
    public class V12SubsidioEmpleo : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V12SubsidioEmpleo").Exists())
            {
                // SubsidioCausado is not nullable, so every insert must give an amount with up to
                // six decimals. IdSubsidioEmpleo is assigned by the database.
                Create.Table("V12SubsidioEmpleo")
                      .WithColumn("IdSubsidioEmpleo").AsInt32().NotNullable().Identity().PrimaryKey()
                      .WithColumn("SubsidioCausado").AsDecimal(15, 6).NotNullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidOtroPago").AsString(37).NotNullable().ForeignKey("V12OtrosPagos", "IdGuidOtroPago");
            }
        }

        public override void Down()
        {
            // Simplemente agrega el método de borrar la migración
            Delete.Table("V12SubsidioEmpleo");
        }
    }
}
