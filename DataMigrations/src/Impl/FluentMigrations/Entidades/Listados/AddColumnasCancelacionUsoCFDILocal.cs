using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    /// <summary>
    /// The local listing gets the columns that cfdi_sat received in migrations 106 and 127 (use of
    /// the CFDI, cancellation reason, substitute UUID, cancellability and cancellation status),
    /// which the local repository inserts and updates.
    /// </summary>
    [Migration(171)]
    public class AddColumnasCancelacionUsoCFDILocal : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("cfdi_local").Column("UsoCFDI").Exists())
            {
                Alter.Table("cfdi_local").AddColumn("UsoCFDI").AsString(50).Nullable();
            }
            if (!Schema.Table("cfdi_local").Column("Cancelable").Exists() && !Schema.Table("cfdi_local").Column("EstatusCancelacion").Exists() &&
                !Schema.Table("cfdi_local").Column("Motivo").Exists() && !Schema.Table("cfdi_local").Column("UUIDSustitucion").Exists())
            {
                Alter.Table("cfdi_local").AddColumn("Motivo").AsString(500).Nullable().AddColumn("UUIDSustitucion").AsString(40).Nullable()
                    .AddColumn("Cancelable").AsString(150).Nullable()
                    .AddColumn("EstatusCancelacion").AsString(150).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Column("UsoCFDI").Column("Motivo").Column("UUIDSustitucion").Column("Cancelable").Column("EstatusCancelacion").FromTable("cfdi_local");
        }
    }
}
