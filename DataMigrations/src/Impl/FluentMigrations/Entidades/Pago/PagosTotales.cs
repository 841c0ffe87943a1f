/*
 * Creates the PagosTotales table when it is missing, and drops it with its rows on rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    /// <summary>
    /// Totals of a Pagos 2.0 complement, one row per Pagos node, that the Totales repository reads and
    /// writes.
    /// </summary>
    [Migration(164)]
    public class PagosTotales : Migration
    {
        #region Up 
        public override void Up()
        {
            if (!Schema.Table("PagosTotales").Exists())
            {
                // Besides UUID, MontoTotalPagos and IdGuidPagos are the only required values, and
                // every tax total may be null when the complement leaves it out. No primary or
                // foreign key is declared, so keeping one row per Pagos node is up to the writer,
                // not the schema. Each decimal(15,6) column holds values up to 999999999.999999.
                Create.Table("PagosTotales")
                        .WithColumn("TotalRetencionesIVA").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalRetencionesISR").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalRetencionesIEPS").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalTrasladosBaseIVA16").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalTrasladosImpuestoIVA16").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalTrasladosBaseIVA8").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalTrasladosImpuestoIVA8").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalTrasladosBaseIVA0").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalTrasladosImpuestoIVA0").AsDecimal(15, 6).Nullable()
                        .WithColumn("TotalTrasladosBaseIVAExento").AsDecimal(15, 6).Nullable()
                        .WithColumn("MontoTotalPagos").AsDecimal(15, 6).NotNullable()
                        .WithColumn("Procedencia").AsString(2).Nullable()
                        .WithColumn("IdGuidPagos").AsString(37).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable();
            }
        }
        #endregion


        #region Down
        public override void Down()
        {
            Delete.Table("PagosTotales");
        }
        #endregion
    }
}
