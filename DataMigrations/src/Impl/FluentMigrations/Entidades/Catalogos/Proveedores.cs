/*
 * Schema version 70 builds the Proveedores table with the same columns as Clientes and Empleados:
 * an identity key, a required RFC of up to 13 characters and RazonSocial, a required
 * FechaUltimaFactura and optional FechaPrimeraFactura.
 */
using FluentMigrator;
using System;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Catalogos
{
  [Migration(70)]
  public class Proveedores : Migration
  {
    public override void Up()
    {
      if(!Schema.Table("Proveedores").Exists())
        Create.Table("Proveedores")
        .WithColumn("IdProveedor").AsInt32().NotNullable().Identity().PrimaryKey()
        .WithColumn("RFC").AsString(13).NotNullable()
        .WithColumn("RazonSocial").AsString(150).NotNullable()
        .WithColumn("FechaPrimeraFactura").AsDateTime().Nullable()
        .WithColumn("FechaUltimaFactura").AsDateTime().NotNullable()
        .WithColumn("IsBlackList").AsString(5).Nullable()
        .WithColumn("OrigenProcedencia").AsString(10).Nullable();
    }
    /// <summary>
    /// Down runs when rolling back below version 70 and drops Proveedores unconditionally.
    /// </summary>
    public override void Down()
    {
      Delete.Table("Proveedores");
    }

  }
}
