/*
 * Creates the FirmaCer table as schema version 71 when it is missing, and drops it on rollback.
 */
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Certificados
{
    [FluentMigrator.Migration(71)]
    public class FirmaCer : FluentMigrator.Migration
    {
        public override void Up()
        {
            if (!Schema.Table("FirmaCer").Exists())
            {
                // Apart from the identity key IdCer, only NumeroCertificado is required, and
                // Folio's length is given as int.MaxValue.
                Create.Table("FirmaCer")
                   .WithColumn("IdCer").AsInt32().NotNullable().Identity().PrimaryKey()
                   .WithColumn("FechaInicio").AsDateTime().Nullable()
                   .WithColumn("FechaFinal").AsDateTime().Nullable()
                   .WithColumn("Folio").AsString(int.MaxValue).Nullable()
                   .WithColumn("RFC").AsString(13).Nullable()
                   .WithColumn("NumeroCertificado").AsString(100).NotNullable()
                   .WithColumn("FechaProcesado").AsDateTime().Nullable()
                   .WithColumn("IdFirma").AsString(50).Nullable();
            }
        }

        public override void Down()
        {
            // Drops the table unconditionally, even where Up skipped creating it.
            Delete.Table("FirmaCer");
        }
    }
}
