/*
 * Migration 105 adds a nullable, 50-character Movimiento column to ComprobantesPagos; rolling back
 * drops it.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    [Migration(105)]
    public class AddColumnaMovimientoComprobantespagos : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("ComprobantesPagos").Column("Movimiento").Exists())
            {
                Alter
                .Table("ComprobantesPagos")
                .AddColumn("Movimiento").AsString(50).Nullable();
            }
        }

        public override void Down()
        {
            // Unlike Up, this drops with no existence check, so the column must be present.
            Delete.Column("Movimiento").FromTable("ComprobantesPagos");
        }

    }
}
