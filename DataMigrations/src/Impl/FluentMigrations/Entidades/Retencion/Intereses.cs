/*
 * Creates the Intereses table of nullable interest flags and amounts keyed to a Retencion row by
 * UUID, and drops it on rollback.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [Migration(153)]
    public class Intereses : Migration
    {
        public override void Up()
        {
            // Skipping creation when Intereses exists lets Up run against a database that already
            // has the table.
            if (!Schema.Table("Intereses").Exists())
            {
                Create.Table("Intereses")
                    .WithColumn("Version").AsString(5).Nullable()
                    .WithColumn("SistFinanciero").AsString(10).Nullable()
                    .WithColumn("RetiroAORESRetInt").AsString(10).Nullable()
                    .WithColumn("OperFinancDerivad").AsString(10).Nullable()
                    .WithColumn("MontIntNominal").AsDecimal(15, 6).Nullable()
                    .WithColumn("MontIntReal").AsDecimal(15, 6).Nullable()
                    .WithColumn("Perdida").AsDecimal(15, 6).Nullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            // Rollback removes the table together with all its rows.
            Delete.Table("Intereses");
        }
    }
}
