/*
 * Creates the TotalesRetencion table of retention totals when it does not already exist, keyed by
 * a 36-character string and linked to Retencion by UUID. The definition is written twice with
 * identical columns, once for SQLite and once for SQL Server and MySQL, and IfDatabase lets only
 * the block matching the running database take effect.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [Migration(150)]
    public class ModificarColumnaTotalesRetencion : Migration
    {
        public override void Up()
        {
            // Up skips creation when the table exists, but Down drops it unconditionally.
            if (!Schema.Table("TotalesRetencion").Exists())
            {
                // Each amount is decimal(15,6): 15 digits with 6 after the point, leaving 9 before
                // it, so the largest value is 999999999.999999. All amounts are nullable, while
                // the key and UUID are required.
                IfDatabase("Sqlite").Create
                    .Table("TotalesRetencion")

                    .WithColumn("IdGuidTotalesRetencion")
                    .AsString(36)
                    .NotNullable()
                    .PrimaryKey()

                    .WithColumn("MontoTotOperacion")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("MontoTotGrav")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("MontoTotExent")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("MontoTotRet")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("UtilidadBimestral")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("ISRCorrespondiente")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("Procedencia")
                    .AsString(2)
                    .Nullable()

                    .WithColumn("UUID")
                    .AsString(36)
                    .NotNullable()
                    .ForeignKey("Retencion", "UUID");

                // Keep this block identical to the SQLite one; a column changed in only one block
                // would give the databases different schemas.
                IfDatabase("SqlServer", "Mysql").Create
                    .Table("TotalesRetencion")

                    .WithColumn("IdGuidTotalesRetencion")
                    .AsString(36)
                    .NotNullable()
                    .PrimaryKey()

                    .WithColumn("MontoTotOperacion")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("MontoTotGrav")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("MontoTotExent")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("MontoTotRet")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("UtilidadBimestral")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("ISRCorrespondiente")
                    .AsDecimal(15, 6)
                    .Nullable()

                    .WithColumn("Procedencia")
                    .AsString(2)
                    .Nullable()

                    .WithColumn("UUID")
                    .AsString(36)
                    .NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }

        }

        public override void Down()
        {

            // Rollback removes the table on every database, and dropping it also drops its foreign
            // key to Retencion.
            Delete.Table("TotalesRetencion");
        }
    }
}
