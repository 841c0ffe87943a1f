/*
 * Creates the PagoTrasladosDR table when it is missing, and drops it on rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    /// <summary>
    /// Transferred taxes of a payment's related document (Pagos 2.0), the twin of PagoRetencionesDR
    /// that the PagoTrasladosDR repository reads and writes.
    /// </summary>
    [Migration(163)]
    public class PagoTrasladosDR : Migration
    {
        #region Up 
        public override void Up()
        {
            if (!Schema.Table("PagoTrasladosDR").Exists())
            {
                // No primary key or foreign key is declared. Rows link to their document only
                // through UUID and, when set, IdGuidDR, so the schema does not stop duplicate
                // rows. Amounts are decimal(15,6), which allows nine integer digits and six
                // fractional digits, for example 123456789.123456.
                Create.Table("PagoTrasladosDR")
                        .WithColumn("BaseDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("TipoFactorDR").AsString(5).NotNullable()
                        .WithColumn("ImpuestoDR").AsString(5).NotNullable()
                        .WithColumn("TasaOCuotaDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("ImporteDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable()
                        .WithColumn("Procedencia").AsString(2).Nullable()
                        .WithColumn("IdGuidDR").AsString(37).Nullable();
            }
        }
        #endregion


        #region Down
        public override void Down()
        {
            Delete.Table("PagoTrasladosDR");
        }
        #endregion
    }
}
