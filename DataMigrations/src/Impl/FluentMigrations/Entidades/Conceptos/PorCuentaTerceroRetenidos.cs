/*
 * Migration 93 creates PorCuentaTercerosRetenidos for SQLite and MySQL, with the same columns on
 * each, and only when the table is absent; on SQL Server the table comes from version 101 instead,
 * so Up does nothing there.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
  [Migration(93)]
  public class PorCuentaTerceroRetenidos : Migration
  {
    public override void Up()
    {
      // One existence check covers both provider blocks, so an existing table is left untouched.
      if (!this.Schema.Table("PorCuentaTercerosRetenidos").Exists())
      {
        IfDatabase("Sqlite")
          .Create.Table("PorCuentaTercerosRetenidos")
          .WithColumn("Id").AsString(37).NotNullable().PrimaryKey()
          .WithColumn("Impuesto").AsString(10).NotNullable()
          .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
          .WithColumn("UUID").AsString(36).NotNullable()
          .WithColumn("Procedencia").AsString(2).Nullable()
          .WithColumn("IdPorCuentaTercero").AsString(37).NotNullable()
          .ForeignKey("PorCuentaTerceros_IdPorCuentaTercero_Retenidos", "PorCuentaTerceros", "IdPorCuentaTercero");

        // This block repeats the SQLite definition exactly, so a column change has to be made in
        // both blocks, and in version 101, to keep the providers in step.
        IfDatabase("Mysql")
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
      // Down drops the table only on the providers where this version creates it; on SQL Server
      // version 101 drops it.
      IfDatabase("Sqlite", "Mysql").Delete.Table("PorCuentaTercerosRetenidos");
    }
  }
}
