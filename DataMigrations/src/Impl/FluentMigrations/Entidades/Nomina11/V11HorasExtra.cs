/*
 * Creates V11HorasExtra as version 34. Each row holds day, type and amount values for a V11Nominas
 * row, linked through IdGuidNomina.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina11
{
    [Migration(34)]
    public class V11HorasExtra : Migration
    {
        public override void Up()
        {
            // If the table already exists nothing is created, so column edits here never reach
            // databases that ran this before. Down drops the table unconditionally.
            if (!Schema.Table("V11HorasExtra").Exists())
            {
                // Dias and HoraExtra are stored as strings rather than numbers. ImportePagado
                // keeps six decimals, and the foreign key is given an explicit constraint name.
                Create.Table("V11HorasExtra")
                      .WithColumn("IdHoraExtra").AsInt32().NotNullable().Identity().PrimaryKey()
                      .WithColumn("Dias").AsString(5).Nullable()
                      .WithColumn("TipoHoras").AsString(50).Nullable()
                      .WithColumn("HoraExtra").AsString(50).Nullable()
                      .WithColumn("ImportePagado").AsDecimal(15, 6).Nullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidNomina").AsString(37).NotNullable().ForeignKey("FK_V11HorasExtra_IdGuidNomina", "V11Nominas", "IdGuidNomina");
            }
        }

        public override void Down()
        {
            // Simplemente agrega el método de borrar la migración
            Delete.Table("V11HorasExtra");
        }
    }
}
