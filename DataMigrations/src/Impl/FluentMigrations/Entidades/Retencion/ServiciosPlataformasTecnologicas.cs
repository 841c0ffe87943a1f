/*
 * Creates the ServiciosPlataformasTecnologicas table as migration 158. It holds nullable period
 * and service-count text and decimal totals for services, IVA, ISR, platform use and government
 * contribution. Each row is linked by a required UUID to Retencion. Up leaves an existing table
 * untouched, and Down removes it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    /// <summary>
    /// FluentMigrator applies migrations in ascending version order, so 158 runs before Premios at
    /// 173.
    /// </summary>
    [Migration(158)]
    public class ServiciosPlataformasTecnologicas : FluentMigrator.Migration
    {
        public override void Up()
        {
            if (!Schema.Table("ServiciosPlataformasTecnologicas").Exists())
            {
                // Each row belongs to exactly one Retencion row through UUID; nothing prevents
                // several rows per receipt.
                Create.Table("ServiciosPlataformasTecnologicas")
                .WithColumn("Version").AsString(5).Nullable()
                .WithColumn("Periodicidad").AsString(15).Nullable()
                .WithColumn("NumServ").AsString(15).Nullable()
                .WithColumn("MonTotServSIVA").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalIVATrasladado").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalIVARetenido").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalISRRetenido").AsDecimal(15, 6).Nullable()
                .WithColumn("DifIVAEntregadoPrestServ").AsDecimal(15, 6).Nullable()
                .WithColumn("MonTotalporUsoPlataforma").AsDecimal(15, 6).Nullable()
                .WithColumn("MonTotalContribucionGubernamental").AsDecimal(15, 6).Nullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            // Drop is unguarded, unlike Up, so it fails if the table is already gone.
            Delete.Table("ServiciosPlataformasTecnologicas");
        }
    }
}
