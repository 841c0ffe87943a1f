/*
 * Creates the table of withheld taxes for withholding totals when it is missing, and drops it on
 * rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    /// <summary>
    /// Withheld taxes (ImpRetenidos) of a withholding's totals, as TotalesRetencionImpuestoRetenidoRepository
    /// writes them: several rows may share one IdGuidTotalesRetencion of TotalesRetencion.
    /// </summary>
    [Migration(175)]
    public class TotalesImpuestoRetenidoRetencion : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("TotalesImpuestoRetenidoRetencion").Exists())
            {
                // The final ForeignKey applies to UUID and points at Retencion.UUID, so the
                // Retencion table must exist first and each row needs a matching withholding.
                // IdGuidTotalesRetencion is nullable and has no key, so the schema does not
                // enforce the grouping under one totals record.
                Create.Table("TotalesImpuestoRetenidoRetencion")
                    .WithColumn("BaseRet").AsDecimal(15, 6).Nullable()
                    .WithColumn("ImpuestoRet").AsString(10).Nullable()
                    .WithColumn("MontoRet").AsDecimal(15, 6).Nullable()
                    .WithColumn("TipoPagoRet").AsString(50).Nullable()
                    .WithColumn("IdGuidTotalesRetencion").AsString(36).Nullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            Delete.Table("TotalesImpuestoRetenidoRetencion");
        }
    }
}
