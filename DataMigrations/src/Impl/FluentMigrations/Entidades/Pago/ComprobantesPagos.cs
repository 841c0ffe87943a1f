/*
 * Migration 45 creates the ComprobantesPagos table only when it is absent, then adds a composite
 * index on UUID and OrigenProcedencia with raw SQL chosen per database provider. FluentMigrator
 * applies migrations by version number, so this runs before migration 105, which adds the
 * Movimiento column to the same table. Rolling back drops the whole table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    [Migration(45)]
    public class ComprobantesPagos : Migration
    {
        public override void Up()
        {
            // The index steps sit inside this check, so an existing table gets no index from this
            // migration, even when the index is missing.
            if (!Schema.Table("ComprobantesPagos").Exists())
            {
                Create.Table("ComprobantesPagos")
                    .WithColumn("IdComprobantePago").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("RFCEmisor").AsString(13).NotNullable()
                    .WithColumn("RazonSocialEmisor").AsString(400).NotNullable()
                    .WithColumn("RFCReceptor").AsString(13).Nullable()
                    .WithColumn("RazonSocialReceptor").AsString(400).Nullable()
                    .WithColumn("Serie").AsString(100).Nullable()
                    .WithColumn("Folio").AsString(100).Nullable()
                    .WithColumn("MetodoPago").AsString(150).Nullable()
                    .WithColumn("FormaPago").AsString(150).Nullable()
                    .WithColumn("CondicionPago").AsString(1000).Nullable()
                    .WithColumn("Subtotal").AsDecimal(15, 6).Nullable()
                    .WithColumn("Total").AsDecimal(15, 6).Nullable()
                    .WithColumn("Fecha").AsDateTime().Nullable()
                    .WithColumn("TipoComprobante").AsString(50).Nullable()
                    .WithColumn("Status").AsString(30).Nullable()
                    .WithColumn("Moneda").AsString(50).Nullable()
                    .WithColumn("TipoCambio").AsString(100).NotNullable()
                    .WithColumn("TipoComprobantePago").AsString(2).NotNullable()
                    .WithColumn("OrigenProcedencia").AsString(10).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable();

                // IfDatabase limits each statement to its matching provider, so on a given
                // database at most one of these two runs, and both create the index
                // index_ComprobantesPagos.
                if (!Schema.Table("ComprobantesPagos").Index("index_ComprobantesPagos").Exists())
                {
                    IfDatabase("Mysql").Execute.Sql("ALTER TABLE `ComprobantesPagos` ADD INDEX `index_ComprobantesPagos`(UUID,OrigenProcedencia)");
                    IfDatabase("SqlServer").Execute.Sql("CREATE INDEX index_ComprobantesPagos ON ComprobantesPagos(UUID,OrigenProcedencia)");
                }

                // SQLite has its own check and the index name idx_ComprobantesPagos, so its
                // existence test looks for a different name than the MySQL and SQL Server branch.
                if (!Schema.Table("ComprobantesPagos").Index("idx_ComprobantesPagos").Exists())
                    IfDatabase("Sqlite").Execute.Sql("CREATE INDEX idx_ComprobantesPagos ON 'ComprobantesPagos' ('UUID','OrigenProcedencia')");
            }
        }

        public override void Down()
        {
            Delete.Table("ComprobantesPagos");
        }
    }
}
