/*
 * Adds a nullable decimal Base column to PagoImpuestosTrasladados as migration version 118, and
 * removes it again on rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    [Migration(118)]
    public class AddColumnaBase : Migration
    {
        #region Up 
        public override void Up()
        {
            // The existence check lets Up run on a schema that already has the column, and
            // Nullable lets existing rows keep no value.
            if (!Schema.Table("PagoImpuestosTrasladados").Column("Base").Exists())
            {
                Alter.Table("PagoImpuestosTrasladados")
                    .AddColumn("Base")
                    .AsDecimal(15, 6)
                    .Nullable();
            }
        }
        #endregion


        #region Down
        public override void Down()
        {
            if (Schema.Table("PagoImpuestosTrasladados").Column("Base").Exists())
            {
                Delete.Column("Base").FromTable("PagoImpuestosTrasladados");
            }
        }
        #endregion
    }
}
