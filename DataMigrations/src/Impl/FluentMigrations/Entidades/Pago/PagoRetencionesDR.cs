/*
 * Creates the PagoRetencionesDR table as migration version 117 and drops it on rollback. Up builds
 * the same eight-column table separately for each supported database engine, chosen through
 * IfDatabase, and only when the table is missing.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    [Migration(117)]
    public class PagoRetencionesDR : Migration
    {
        #region Up 
        public override void Up()
        {
            // Skipping an existing table keeps Up from failing, but the columns of that table are
            // neither checked nor changed.
            if (!Schema.Table("PagoRetencionesDR").Exists())
            {
                // IfDatabase runs the chained expressions only when the runner targets the named
                // engine, so on any other engine no table is created. No primary or foreign key is
                // declared.
                IfDatabase("Sqlite").Create.Table("PagoRetencionesDR")
                        .WithColumn("BaseDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("TipoFactorDR").AsString(5).NotNullable()
                        .WithColumn("ImpuestoDR").AsString(5).NotNullable()
                        .WithColumn("TasaOCuotaDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("ImporteDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable()
                        .WithColumn("Procedencia").AsString(2).Nullable()
                        .WithColumn("IdGuidDR").AsString(37).Nullable();

                // This block repeats the SQLite definition, so a column change must be made in all
                // three blocks to keep the engines alike.
                IfDatabase("Mysql").Create.Table("PagoRetencionesDR")
                        .WithColumn("BaseDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("TipoFactorDR").AsString(5).NotNullable()
                        .WithColumn("ImpuestoDR").AsString(5).NotNullable()
                        .WithColumn("TasaOCuotaDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("ImporteDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable()
                        .WithColumn("Procedencia").AsString(2).Nullable()
                        .WithColumn("IdGuidDR").AsString(37).Nullable();

                IfDatabase("SqlServer").Create.Table("PagoRetencionesDR")
                        .WithColumn("BaseDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("TipoFactorDR").AsString(5).NotNullable()
                        .WithColumn("ImpuestoDR").AsString(5).NotNullable()
                        .WithColumn("TasaOCuotaDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("ImporteDR").AsDecimal(15, 6).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable()
                        .WithColumn("Procedencia").AsString(2).Nullable()
                        .WithColumn("IdGuidDR").AsString(37).Nullable();
            }
        }
        #endregion


        #region Down
        public override void Down()
        {
            // Unlike Up, this drops the table without first checking that it exists.
            Delete.Table("PagoRetencionesDR");
        }
        #endregion
    }
}
