/*
 * Migration version 100 creates the PorCuentaTercerosTrasladados table on SQL Server if it is
 * absent, linking each row to PorCuentaTerceros by foreign key, and Down drops it.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos;

/// <summary>
/// FluentMigrator orders migrations by this number and records it once applied.
/// </summary>
[Migration(100)]
public class ModificarColumnaPorCuentaTercerosTrasladados : Migration
{
    public override void Up()
    {
        // Checking first lets Up finish without error when the table already exists.
        if (!Schema.Table("PorCuentaTercerosTrasladados").Exists())
        {
            // The foreign key needs PorCuentaTerceros and its IdPorCuentaTercero column to exist
            // already.
            IfDatabase("SqlServer")
               .Create.Table("PorCuentaTercerosTrasladados")
                .WithColumn("Id").AsString(37).NotNullable().PrimaryKey()
                .WithColumn("Impuesto").AsString(10).NotNullable()
                .WithColumn("TasaCouta").AsString(100).NotNullable()
                .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdPorCuentaTercero").AsString(37).NotNullable()
                .ForeignKey("PorCuentaTerceros_IdPorCuentaTercero_Trasladados", "PorCuentaTerceros", "IdPorCuentaTercero");
        }
    }

    public override void Down()
    {
        // Down drops the table only on SQL Server, the only provider where Up creates it.
        IfDatabase("SqlServer").Delete.Table("PorCuentaTercerosTrasladados");
    }
}
