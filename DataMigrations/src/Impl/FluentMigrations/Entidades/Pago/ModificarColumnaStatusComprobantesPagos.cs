using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    /// <summary>
    /// Databases created when migration 45 gave Status 10 characters, too few for "SIN_ESTATUS",
    /// get the 30 of the other Status columns.
    /// </summary>
    [Migration(174)]
    public class ModificarColumnaStatusComprobantesPagos : Migration
    {
        public override void Up()
        {
            if (Schema.Table("ComprobantesPagos").Column("Status").Exists())
            {
                Alter.Column("Status").OnTable("ComprobantesPagos").AsString(30).Nullable();
            }
        }

        /// <summary>
        /// Migration 45 now gives Status the same 30 characters, so Down leaves the column, the
        /// table and its data as they are.
        /// </summary>
        public override void Down()
        {
        }
    }
}
