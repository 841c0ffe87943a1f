/*
 * Migration 156 creates the Operacionesconderivados table, with two optional decimal(15,6)
 * amounts, text columns and a required UUID linking each row to Retencion, and Down drops it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [Migration(156)]
    public class OperacionesConDerivado : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Creation is skipped when the table exists, so Up can rerun against an already built
            // schema.
            if (!Schema.Table("Operacionesconderivados").Exists())
            {
                Create.Table("Operacionesconderivados")
                .WithColumn("Version").AsString(5).Nullable()
                .WithColumn("MontGanAcum").AsDecimal(15, 6).Nullable()
                .WithColumn("MontPerdDed").AsDecimal(15, 6).Nullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }
        public override void Down()
        {
            Delete.Table("Operacionesconderivados");
        }
    }
}
