/*
 * Creates the V11Percepciones table as migration 30. Each row is keyed by a string
 * IdGuidPercepciones, holds the gravado and exento totals, and points to a V11Nominas parent
 * through IdGuidNomina, which migration 29 creates first. Up is skipped when the table exists, and
 * Down drops it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina11
{
    [Migration(30)]
    public class V11Percepciones : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V11Percepciones").Exists())
            { 
                // The foreign key is given an explicit name, so its constraint name does not
                // depend on FluentMigrator's default naming.
                Create.Table("V11Percepciones")
                    .WithColumn("IdGuidPercepciones").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("TotalGravado").AsDecimal(15, 6).Nullable()
                    .WithColumn("TotalExento").AsDecimal(15, 6).Nullable()
                    //(UUID) COMPROBANTE TABLE
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    //END (UUID) COMPROBANTE TABLE
                    //(IdGuidNomina) NOMINA TABLE
                    .WithColumn("IdGuidNomina").AsString(37).NotNullable()
                    .ForeignKey("FK_V11Percepciones_IdGuidNomina", "V11Nominas", "IdGuidNomina");
               

            }
        }

        public override void Down()
        {
            Delete.Table("V11Percepciones");
        }
    }
}
