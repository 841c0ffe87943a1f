/*
 * Creates the Pagos table as migration version 44, linked to Comprobantes through
 * IdGuidComprobante, and drops it on rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    [Migration(44)]
    public class Pagos : Migration
    {
        #region Up 
        public override void Up()
        {
            if (!Schema.Table("Pagos").Exists())
            {
                // The foreign key needs Comprobantes, with an IdGuidComprobante column, to exist
                // already, so that migration must carry a lower version. Each Pagos row must then
                // reference an existing comprobante.
                Create.Table("Pagos")
                    .WithColumn("IdGuidPagos").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("Version").AsString(3).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                    .ForeignKey("Comprobantes", "IdGuidComprobante");
            }
        }
        #endregion


        #region Down
        public override void Down()
        {
            Delete.Table("Pagos");
        }
        #endregion
    }
}
