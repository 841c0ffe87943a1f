/*
 * Creates V11Deducciones as version 31, the parent that V11Deduccion rows point to. Each row is
 * tied to a V11Nominas row through IdGuidNomina.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina11
{
    [Migration(31)]
    public class V11Deducciones : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V11Deducciones").Exists())
            {
                // The key is a 37-character string with no identity, so inserts must supply it.
                // V11Deduccion references it with a column of the same length. This foreign key
                // has no explicit name, so FluentMigrator chooses one.
                Create.Table("V11Deducciones")
                      .WithColumn("IdGuidDeducciones").AsString(37).NotNullable().PrimaryKey()
                      .WithColumn("TotalGravado").AsDecimal(15, 6).Nullable()
                      .WithColumn("TotalExento").AsDecimal(15, 6).Nullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidNomina").AsString(37).NotNullable().ForeignKey("V11Nominas", "IdGuidNomina");

            }
        }

        public override void Down()
        {
            // Simplemente agrega el método de borrar la migración
            Delete.Table("V11Deducciones");
        }
    }
}
