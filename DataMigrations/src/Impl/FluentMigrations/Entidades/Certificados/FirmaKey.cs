/*
 * Schema version 73 creates the FirmaKey table, which holds a required Pem text, an optional
 * Folio, Password and NumeroCertificado, a processing date and an IdFirma string, and Down drops
 * it.
 */
using FluentMigrator;
using System;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Certificados
{
  [Migration(73)]
  public class FirmaKey : Migration
  {
    public override void Up()
    {
      if(!Schema.Table("FirmaKey").Exists())
        Create.Table("FirmaKey")
        .WithColumn("IdKey").AsInt32().NotNullable().Identity().PrimaryKey()
        .WithColumn("Pem").AsString(Int32.MaxValue).NotNullable()
        .WithColumn("Folio").AsString(Int32.MaxValue).Nullable()
        .WithColumn("Password").AsString(500).Nullable()
        .WithColumn("NumeroCertificado").AsString(20).Nullable()
        .WithColumn("FechaProcesado").AsDateTime().Nullable()
        .WithColumn("IdFirma").AsString(50).Nullable();
    }
    public override void Down()
    {
      Delete.Table("FirmaKey");
    }

  }
}
