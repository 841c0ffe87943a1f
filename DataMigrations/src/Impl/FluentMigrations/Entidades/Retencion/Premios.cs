/*
 * Creates the Premios table for migration 173, giving it nullable version, state, amount and
 * origin columns plus a required 36-character UUID that references Retencion. Up creates nothing
 * when the table already exists, and Down drops it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [FluentMigrator.Migration(173)]
    public class Premios : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Guarded like the others, so a table created elsewhere keeps its own shape.
            if (!Schema.Table("Premios").Exists())
            {
                Create.Table("Premios")
                .WithColumn("Version").AsString(5).Nullable()
                .WithColumn("EntidadFederativa").AsString(50).Nullable()
                .WithColumn("MontTotPago").AsDecimal(15, 6).Nullable()
                .WithColumn("MontTotPagoGrav").AsDecimal(15, 6).Nullable()
                .WithColumn("MontTotPagoExent").AsDecimal(15, 6).Nullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            Delete.Table("Premios");
        }
    }
}
