/*
 * Schema version 74 creates the ZIPWSSAT table, with one row per required UUID of up to 40
 * characters plus optional ZIP paths, a ZIP identifier and a Total column.
 */
using FluentMigrator;
using System;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Certificados
{
  [Migration(74)]
  public class ZIPWSSAT : Migration
  {
    public override void Up()
    {
      if(!Schema.Table("ZIPWSSAT").Exists())
        Create.Table("ZIPWSSAT")
        .WithColumn("IdZIPWSSAT").AsInt32().NotNullable().Identity().PrimaryKey()
        .WithColumn("UUID").AsString(40).NotNullable()
        .WithColumn("PathZIP").AsString(Int32.MaxValue).Nullable()
        .WithColumn("UUIDZIP").AsString(Int32.MaxValue).Nullable()
        .WithColumn("PathZIPFull").AsString(Int32.MaxValue).Nullable()
        .WithColumn("Total").AsString(40).Nullable();
    }
    public override void Down()
    {
      Delete.Table("ZIPWSSAT");
    }

  }
}
