/*
 * Migration 9 creates the parte_informacionaduanera table on every provider when it is missing,
 * and removes it on rollback.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
  [Migration(9)]
  public class Parte_Informacionaduanera : Migration
  {
    public override void Up()
    {
      if (!this.Schema.Table("parte_informacionaduanera").Exists())
      {
        // The key is an auto-incremented integer, while IdGuidParte is a 37-character string tied
        // by foreign key to the IdGuidParte column of Parte, which must already exist.
        Create.Table("parte_informacionaduanera")
          .WithColumn("IdParte_InformacionAduanera").AsInt32().NotNullable().Identity().PrimaryKey()
          .WithColumn("Numero").AsString(21).NotNullable()
          .WithColumn("Fecha").AsDateTime().NotNullable()
          .WithColumn("Aduana").AsString(5).Nullable()
          .WithColumn("UUID").AsString(36).NotNullable()
          .WithColumn("Procedencia").AsString(2).Nullable()
          .WithColumn("IdGuidParte").AsString(37).NotNullable()
          .ForeignKey("Parte", "IdGuidParte");
      }
    }

    public override void Down()
    {
      Delete.Table("parte_informacionaduanera");
    }
  }
}
