/*
 * Creates PorCuentaTercerosTrasladados on Sqlite and MySQL only, where each row points to one
 * PorCuentaTerceros record through IdPorCuentaTercero. Rollback drops it on those same engines, so
 * SQL Server is untouched in both directions.
 */
#region

using FluentMigrator;

#endregion

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    /// <summary>
    /// Version 92 follows migration 91, so the referenced PorCuentaTerceros table exists when this
    /// runs.
    /// </summary>
    [Migration(92)]
    public class PorCuentaTercerosTrasladados : Migration
    {
        public override void Up()
        {
            {
                if (!Schema.Table("PorCuentaTercerosTrasladados")
                                     .Exists())
                {
                    // Importe as decimal(15, 6) holds up to 9 integer digits and 6 decimals, e.g.
                    // 123456789.123456. The foreign key gets an explicit constraint name.
                    IfDatabase("Sqlite")
                        .Create.Table("PorCuentaTercerosTrasladados")
                        .WithColumn("Id").AsString(37).NotNullable().PrimaryKey()
                        .WithColumn("Impuesto").AsString(10).NotNullable()
                        .WithColumn("TasaCouta").AsString(100).NotNullable()
                        .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable().WithColumn("Procedencia").AsString(2)
                        .Nullable()
                        .WithColumn("IdPorCuentaTercero").AsString(37).NotNullable()
                        .ForeignKey("PorCuentaTerceros_IdPorCuentaTercero_Trasladados", "PorCuentaTerceros",
                                    "IdPorCuentaTercero");
                    // Identical to the Sqlite branch, so the two must change together.
                    IfDatabase("Mysql")
                        .Create.Table("PorCuentaTercerosTrasladados")
                        .WithColumn("Id").AsString(37).NotNullable().PrimaryKey()
                        .WithColumn("Impuesto").AsString(10).NotNullable()
                        .WithColumn("TasaCouta").AsString(100).NotNullable()
                        .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable().WithColumn("Procedencia").AsString(2)
                        .Nullable()
                        .WithColumn("IdPorCuentaTercero").AsString(37).NotNullable()
                        .ForeignKey("PorCuentaTerceros_IdPorCuentaTercero_Trasladados", "PorCuentaTerceros",
                                    "IdPorCuentaTercero");
                }
            }
        }

        public override void Down()
        {
            // The engine list matches Up's branches, so on SQL Server, where Up creates nothing,
            // rollback does nothing too.
            IfDatabase("Sqlite", "Mysql").Delete.Table("PorCuentaTercerosTrasladados");
        }
    }
}
