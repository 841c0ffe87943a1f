/*
 * Creates V12CompensacionSaldosFavor as child rows of V12OtrosPagos, joined on IdGuidOtroPago, and
 * drops it on rollback. As version 21 it runs after the lower-numbered migrations, and
 * V12OtrosPagos must exist by then because the foreign key names it.
 */
#region

using FluentMigrator;
using FluentMigrator.Runner.Announcers;
using FluentMigrator.Runner.Initialization;

#endregion

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(21)]
    public class V12CompensacionSaldosFavor : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V12CompensacionSaldosFavor").Exists())
            {
                // Each AsDecimal(15, 6) column holds 15 digits with 6 after the point, so its
                // largest magnitude is 999999999.999999. Ano is stored as text of up to 5
                // characters, not as a number.
                Create.Table("V12CompensacionSaldosFavor")
                    .WithColumn("IdCompesacionSaldoFavor")
                    .AsInt32()
                    .NotNullable()
                    .Identity()
                    .PrimaryKey()
                    .WithColumn("SaldoFavor")
                    .AsDecimal(15, 6)
                    .NotNullable()
                    .WithColumn("Ano")
                    .AsString(5)
                    .NotNullable()
                    .WithColumn("RemanenteSaldoFavor")
                    .AsDecimal(15, 6)
                    .NotNullable()
                    .WithColumn("UUID")
                    .AsString(36)
                    .NotNullable()
                    .WithColumn("Procedencia")
                    .AsString(2)
                    .Nullable()
                    .WithColumn("IdGuidOtroPago")
                    .AsString(37)
                    .NotNullable()
                    .ForeignKey("FK_V12CompensacionSaldosFavor_IdGuidOtroPago", "V12OtrosPagos", "IdGuidOtroPago");
            }
        }

        public override void Down()
        {
            Delete.Table("V12CompensacionSaldosFavor");
        }
    }
}
