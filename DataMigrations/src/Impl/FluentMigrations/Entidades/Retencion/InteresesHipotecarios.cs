/*
 * Creates the InteresHipotecario table, with optional text and decimal(15,6) columns plus a
 * required UUID tied to a Retencion record, and drops the table on rollback.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [Migration(160)]
    public class InteresesHipotecarios : FluentMigrator.Migration
    {
        public override void Up()
        {
            // The existence check turns Up into a no-op when the table is already there, but Down
            // drops it without any such check.
            if (!Schema.Table("InteresHipotecario").Exists())
            {
                Create.Table("InteresHipotecario")
                .WithColumn("Version").AsString(5).Nullable()
                .WithColumn("CreditoDeInstFinanc").AsString(5).Nullable()
                .WithColumn("SaldoInsoluto").AsDecimal(15, 6).Nullable()
                .WithColumn("PropDeducDelCredit").AsDecimal(15, 6).Nullable()
                .WithColumn("MontTotIntNominalesDev").AsDecimal(15, 6).Nullable()
                .WithColumn("MontTotIntNominalesDevYPag").AsDecimal(15, 6).Nullable()
                .WithColumn("MontTotIntRealPagDeduc").AsDecimal(15, 6).Nullable()
                .WithColumn("NumContrato").AsString(50).Nullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            Delete.Table("InteresHipotecario");
        }
    }
}
