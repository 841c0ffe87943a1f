/*
 * Migration 101 creates the PorCuentaTercerosRetenidos table on SQL Server only, skipping it when
 * the table already exists, and drops it on rollback; version 93 below builds the same table for
 * SQLite and MySQL.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
  [Migration(101)]
  public class ModificarColumnaPorCuentaTercerosRetenidos : Migration
  {
    public override void Up()
    {
      if (!this.Schema.Table("PorCuentaTercerosRetenidos").Exists())
      {
        // The foreign key needs PorCuentaTerceros, with its IdPorCuentaTercero column, to exist
        // before this runs.
        IfDatabase("SqlServer")
          .Create.Table("PorCuentaTercerosRetenidos")
          .WithColumn("Id").AsString(37).NotNullable().PrimaryKey()
          .WithColumn("Impuesto").AsString(10).NotNullable()
          .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
          .WithColumn("UUID").AsString(36).NotNullable()
          .WithColumn("Procedencia").AsString(2).Nullable()
          .WithColumn("IdPorCuentaTercero").AsString(37).NotNullable()
          .ForeignKey("PorCuentaTerceros_IdPorCuentaTercero_Retenidos", "PorCuentaTerceros", "IdPorCuentaTercero");
      }
    }
    public override void Down()
    {
      IfDatabase("SqlServer")
        .Delete.Table("PorCuentaTercerosRetenidos");
    }
  }
}
