/*
 * Adds seven nullable columns to the existing Retencion table in one Alter, and Down removes the
 * same seven.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    [Migration(140, TransactionBehavior.Default)]
    public class AddColumnasCveRetDescRetCurpRetencion :Migration
    {
        public override void Up()
        {
            // The columns are added only when none of the five checked names exists yet; if any
            // one of them is present, Up does nothing.
            if (!Schema.Table("Retencion").Column("CveRetenc").Exists() && !Schema.Table("Retencion").Column("DescRetenc").Exists() && !Schema.Table("Retencion").Column("NoCertificado").Exists() && !Schema.Table("Retencion").Column("Certificado").Exists() && !Schema.Table("Retencion").Column("Sello").Exists())
            {
                // All the columns are nullable, so existing Retencion rows stay valid without a
                // default value.
                Alter.Table("Retencion")
                   .AddColumn("CveRetenc").AsString(10).Nullable()
                   .AddColumn("NoCertificado").AsString(50).Nullable()
                   .AddColumn("Certificado").AsString(int.MaxValue).Nullable()
                   .AddColumn("Sello").AsString(int.MaxValue).Nullable()
                   .AddColumn("DescRetenc").AsString(10).Nullable()
                   .AddColumn("Nacionalidad").AsString(30).Nullable()
                   .AddColumn("Curp").AsString(30).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Column("CveRetenc").Column("NoCertificado").Column("Certificado").Column("Sello")
                .Column("DescRetenc").Column("Nacionalidad").Column("Curp").FromTable("Retencion");
        }
    }
}
