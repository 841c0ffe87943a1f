/*
 * Creates the Enajenaciones table holding gain, loss and intermediation-contract values per
 * Retencion UUID, and drops it on rollback.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    /// <summary>
    /// The fully qualified attribute is the same Migration attribute used elsewhere; 172 makes this
    /// the last of these migrations to run.
    /// </summary>
    [FluentMigrator.Migration(172)]
    public class Enajenaciones : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("Enajenaciones").Exists())
            {
                Create.Table("Enajenaciones")
                    .WithColumn("Version").AsString(5).Nullable()
                    .WithColumn("ContratoIntermediacion").AsString(500).Nullable()
                    .WithColumn("Ganancia").AsDecimal(15, 6).Nullable()
                    .WithColumn("Perdida").AsDecimal(15, 6).Nullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }

        public override void Down()
        {
            Delete.Table("Enajenaciones");
        }
    }
}
