/*
 * Creates the Dividendos table of nullable dividend amounts and classification strings, with each
 * row tied to a Retencion row through UUID, and drops it on rollback; version 147 runs it before
 * the migrations numbered 153, 159 and 172.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [Migration(147)]
    public class Dividendos : Migration
    {
        public override void Up()
        {
            // When Dividendos already exists, nothing is created or altered.
            if (!Schema.Table("Dividendos").Exists())
            {
                Create.Table("Dividendos")
                    .WithColumn("Version").AsString(5).Nullable()
                    .WithColumn("CveTipDivOUtil").AsString(50).Nullable()
                    .WithColumn("MontISRAcredRetMexico").AsDecimal(15, 6).Nullable()
                    .WithColumn("MontISRAcredRetExtranjero").AsDecimal(15, 6).Nullable()
                    .WithColumn("MontRetExtDivExt").AsDecimal(15, 6).Nullable()
                    .WithColumn("TipoSocDistrDiv").AsString(200).Nullable()
                    .WithColumn("MontISRAcredNal").AsDecimal(15, 6).Nullable()
                    .WithColumn("MontDivAcumNal").AsDecimal(15, 6).Nullable()
                    .WithColumn("MontDivAcumExt").AsDecimal(15, 6).Nullable()
                    .WithColumn("ProporcionRem").AsDecimal(15, 6).Nullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            Delete.Table("Dividendos");
        }
    }
}
