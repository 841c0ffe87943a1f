/*
 * Schema version 68, which FluentMigrator applies in ascending version order, creates the Clientes
 * table with an identity integer key, a required RFC and RazonSocial, invoice date columns and two
 * short optional text flags, and Down drops it.
 */
using FluentMigrator;
using System;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Catalogos
{
  [Migration(68)]
  public class Clientes : Migration
  {
    public override void Up()
    {
      // When the table already exists, Up creates nothing and leaves its columns as they are.
      if(!Schema.Table("Clientes").Exists())
        Create.Table("Clientes")
        .WithColumn("IdCliente").AsInt32().NotNullable().Identity().PrimaryKey()
        .WithColumn("RFC").AsString(13).NotNullable()
        .WithColumn("RazonSocial").AsString(150).NotNullable()
        .WithColumn("FechaPrimeraFactura").AsDateTime().Nullable()
        .WithColumn("FechaUltimaFactura").AsDateTime().NotNullable()
        .WithColumn("IsBlackList").AsString(5).Nullable()
        .WithColumn("OrigenProcedencia").AsString(10).Nullable();
    }
    public override void Down()
    {
      Delete.Table("Clientes");
    }

  }
}
