/*
 * Creates the Periodo table, in which every row gets its own auto-numbered key and refers to a
 * Retencion record by UUID; rollback drops the table.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Retencion
{
    [Migration(141)]
    public class Periodo : FluentMigrator.Migration
    {
        public override void Up()
        {
            if (!Schema.Table("Periodo").Exists())
            {
                Create.Table("Periodo")
                .WithColumn("IdPeriodo").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("MesIni").AsString(13).Nullable()
                .WithColumn("MesFin").AsString(10).Nullable()
                .WithColumn("Ejercicio").AsString(5).Nullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                    .ForeignKey("Retencion", "UUID");
            }
        }
        public override void Down()
        {
            Delete.Table("Periodo");
        }
    }
}
