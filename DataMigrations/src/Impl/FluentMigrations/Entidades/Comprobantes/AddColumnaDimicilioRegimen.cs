/*
 * Adds two nullable string columns to Receptores as migration 110: DomicilioFiscalReceptor (5
 * characters) and RegimenFiscalReceptor (10).
 */
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes;
using FluentMigrator;

[Migration(110)]
public class AddColumnaDimicilioRegimen : Migration
{
    public override void Up()
    {
        // Both columns must be absent for the add to run, so if only one of them exists, Up does
        // nothing and neither column is added.
        if (!Schema.Table("Receptores").Column("DomicilioFiscalReceptor").Exists()
            && !Schema.Table("Receptores").Column("RegimenFiscalReceptor").Exists())
        {

            Alter.Table("Receptores")
                .AddColumn("DomicilioFiscalReceptor").AsString(5).Nullable()
                .AddColumn("RegimenFiscalReceptor").AsString(10).Nullable();
        }

    }

    /// <summary>
    /// Down drops the two columns that Up added.
    /// </summary>
    public override void Down() => Delete.Column("DomicilioFiscalReceptor").Column("RegimenFiscalReceptor").FromTable("Receptores");
}
