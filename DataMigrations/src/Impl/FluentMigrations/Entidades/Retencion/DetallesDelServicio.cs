/*
 * Creates the DetallesServicio table of nullable service, transferred-tax and commission fields,
 * with each row linked by UUID to a Retencion row, and drops it on rollback; version 159 orders it
 * among the sibling migrations.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [Migration(159)]
    public class DetallesDelServicio : Migration
    {
        public override void Up()
        {
            // An existing table is left untouched, whatever columns it has.
            if (!Schema.Table("DetallesServicio").Exists())
            {
                Create.Table("DetallesServicio")
                    .WithColumn("FormaPagoServ").AsString(5).Nullable()
                    .WithColumn("TipoDeServ").AsString(5).Nullable()
                    .WithColumn("SubTipServ").AsString(15).Nullable()
                    .WithColumn("RFCTerceroAutorizado").AsString(15).Nullable()
                    .WithColumn("FechaServ").AsDateTime().Nullable()
                    .WithColumn("PrecioServSinIVA").AsDecimal(15, 6).Nullable()
                    .WithColumn("ImpuestosTrasladadosBase").AsDecimal(15, 6).Nullable()
                    .WithColumn("ImpuestosTrasladadosImpuesto").AsString(15).Nullable()
                    .WithColumn("ImpuestosTrasladadosTipoFactor").AsString(15).Nullable()
                    .WithColumn("ImpuestosTrasladadosTasaCuota").AsString(10).Nullable()
                    .WithColumn("ImpuestosTrasladadosImporte").AsDecimal(15, 6).Nullable()
                    .WithColumn("ImpContrib").AsDecimal(15, 6).Nullable()
                    .WithColumn("EntidadDondePagaLaContribucion").AsString(5).Nullable()
                    .WithColumn("ComisionDelServicioBase").AsDecimal(15, 6).Nullable()
                    .WithColumn("ComisionDelServicioPorcentaje").AsString(5).Nullable()
                    .WithColumn("ComisionDelServicioImporte").AsDecimal(15, 6).Nullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            Delete.Table("DetallesServicio");
        }
    }
}
