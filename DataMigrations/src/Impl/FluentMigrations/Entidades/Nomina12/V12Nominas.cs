/*
 * Creates the parent payroll table keyed by the string IdGuidNomina, which V12OtrosPagos and
 * V12Incapacidades reference from their own IdGuidNomina columns. Its rows point to Comprobantes
 * through IdGuidComprobante, so that table has to exist when version 12 runs. Version 12 is lower
 * than 17 and 18, so the runner creates this table before the child tables that need it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(12)]
    public class V12Nominas : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V12Nominas").Exists())
            {
                // IdGuidNomina is a key without identity, so each insert must supply its own value
                // of at most 37 characters. The child tables declare their referencing columns
                // with the same AsString(37).
                Create.Table("V12Nominas")
                    .WithColumn("IdGuidNomina").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("Version").AsString(3).NotNullable()
                    .WithColumn("TipoNomina").AsString(10).NotNullable()
                    .WithColumn("FechaPago").AsDateTime().Nullable()
                    .WithColumn("FechaInicialPago").AsDateTime().NotNullable()
                    .WithColumn("FechaFinalPago").AsDateTime().NotNullable()
                    .WithColumn("NumeroDiasPagados").AsString(10).NotNullable()
                    .WithColumn("TotalPercepciones").AsDecimal(15, 6).Nullable()
                    .WithColumn("TotalDeducciones").AsDecimal(15, 6).Nullable()
                    .WithColumn("TotalOtrosPagos").AsDecimal(15, 6).Nullable()

                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable()

                    .ForeignKey("Comprobantes", "IdGuidComprobante");


            }
        }

        /// <summary>
        /// On rollback, versions 18 and 17 are undone first, removing the tables that reference
        /// this one before it is dropped.
        /// </summary>
        public override void Down()
        {
            Delete.Table("V12Nominas");
        }
    }
}
