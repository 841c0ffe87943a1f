/*
 * Creates the V11Nominas table as migration version 29. Each row is keyed by a string IdGuidNomina
 * and linked to a Comprobantes row through IdGuidComprobante. Up runs the Create.Table chain only
 * when the table is missing, and Down drops it. Version 29 runs before 30, whose V11Percepciones
 * table points its foreign key at IdGuidNomina here. On rollback FluentMigrator reverses version
 * order, so that dependent table is dropped first.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina11
{
    [Migration(29)]
    public class V11Nominas : Migration
    {
        public override void Up()
        {
            // Skipping when the table already exists keeps Up from failing with a duplicate-table
            // error. Instead the version passes without changing the schema.
            if (!Schema.Table("V11Nominas").Exists())
            { 
                // Only the key, PeriodicidadPago, UUID and IdGuidComprobante are NotNullable, so
                // every insert must supply those four. The trailing ForeignKey call applies to
                // IdGuidComprobante, the column declared just before it.
                Create.Table("V11Nominas")
                    .WithColumn("IdGuidNomina").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("Version").AsString(3).Nullable()
                    .WithColumn("RegistroPatronal").AsString(30).Nullable()
                    .WithColumn("NumeroEmpleado").AsString(20).Nullable()
                    .WithColumn("CURP").AsString(18).Nullable()
                    .WithColumn("TipoRegimen").AsString(5).Nullable()
                    .WithColumn("NumeroSeguridadSocial").AsString(20).Nullable()
                    .WithColumn("FechaPago").AsDateTime().Nullable()
                    .WithColumn("FechaInicialPago").AsDateTime().Nullable()
                    .WithColumn("FechaFinalPago").AsDateTime().Nullable()
                    .WithColumn("NumeroDiasPagados").AsString(15).Nullable()
                    .WithColumn("Departamento").AsString(100).Nullable()
                    .WithColumn("Clabe").AsString(18).Nullable()
                    .WithColumn("Banco").AsString(60).Nullable()
                    .WithColumn("FechaInicialRelacionLaboral").AsDateTime().Nullable()
                    .WithColumn("Antiguedad").AsString(int.MaxValue).Nullable()
                    .WithColumn("Puesto").AsString(60).Nullable()
                    .WithColumn("TipoContracto").AsString(50).Nullable()
                    .WithColumn("TipoJornada").AsString(30).Nullable()
                    .WithColumn("PeriodicidadPago").AsString(100).NotNullable()
                    .WithColumn("SalarioBaseCoutaAportacion").AsString(20).Nullable()
                    .WithColumn("RiesgoPuesto").AsString(30).Nullable()
                    .WithColumn("SalarioDiarioIntegreso").AsString(320).Nullable()
                    // (UUID) COMPROBANTE TABLE
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    // END (UUID)
                    //(IdGuidComprobante) COMPROBANTE TABLE
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable()

                    .ForeignKey("Comprobantes", "IdGuidComprobante");
            }
            
        }

        public override void Down()
        {
            Delete.Table("V11Nominas");
        }
    }
}
