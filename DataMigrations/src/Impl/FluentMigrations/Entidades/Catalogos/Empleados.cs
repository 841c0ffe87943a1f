/*
 * Schema version 69 creates the Empleados table with the same column set as Clientes, keyed by an
 * identity IdEmpleado, but only when the table is missing.
 */
using FluentMigrator;
using System;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Catalogos
{
  [Migration(69)]
  public class Empleados : Migration
  {
    public override void Up()
    {
      if(!Schema.Table("Empleados").Exists())
        Create.Table("Empleados")
        .WithColumn("IdEmpleado").AsInt32().NotNullable().Identity().PrimaryKey()
        .WithColumn("RFC").AsString(13).NotNullable()
        .WithColumn("RazonSocial").AsString(150).NotNullable()
        .WithColumn("FechaPrimeraFactura").AsDateTime().Nullable()
        .WithColumn("FechaUltimaFactura").AsDateTime().NotNullable()
        .WithColumn("IsBlackList").AsString(5).Nullable()
        .WithColumn("OrigenProcedencia").AsString(10).Nullable();

    }
    /// <summary>
    /// Down drops the table without checking for it, so it also removes a table that Up found
    /// already present.
    /// </summary>
    public override void Down()
    {
      Delete.Table("Empleados");
    }

  }
}
