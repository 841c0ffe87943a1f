/*
 * Defines FluentMigrator version 155, which creates the Arrendamientoenfideicomiso table when it
 * is missing and drops it on rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [Migration(155)]
    public class ArrendamientoEnFideicomiso : Migration
    {
        public override void Up()
        {
            // When the table already exists Up does nothing, yet the runner still records version
            // 155 as applied.
            if (!Schema.Table("Arrendamientoenfideicomiso").Exists())
            {
                // Decimal(15, 6) holds 9 digits before the point and 6 after, up to
                // 999999999.999999; UUID fits 36 characters, the length of a hyphenated GUID. The
                // foreign key needs a Retencion table with a UUID column to exist first, from a
                // lower-numbered migration or created beforehand.
                Create.Table("Arrendamientoenfideicomiso")
                     .WithColumn("Version").AsString(5).Nullable()
                     .WithColumn("PagProvEfecPorFiduc").AsDecimal(15, 6).Nullable()
                     .WithColumn("RendimFideicom").AsDecimal(15, 6).Nullable()
                     .WithColumn("DeduccCorresp").AsDecimal(15, 6).Nullable()
                     .WithColumn("MontTotRet").AsDecimal(15, 6).Nullable()
                     .WithColumn("MontResFiscDistFibras").AsDecimal(15, 6).Nullable()
                     .WithColumn("MontOtrosConceptDistr").AsDecimal(15, 6).Nullable()
                     .WithColumn("DescrMontOtrosConceptDistr").AsString(300).Nullable()
                     .WithColumn("Procedencia").AsString(2).Nullable()
                     .WithColumn("UUID").AsString(36).NotNullable().ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            // Unlike Up, this drops the table without checking that it exists.
            Delete.Table("Arrendamientoenfideicomiso");
        }
    }
}
