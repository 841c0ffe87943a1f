/*
 * Creates V11Incapacidades as version 32. Each row holds days, type and a discount amount, linked
 * to a V11Nominas row.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina11
{
    [Migration(32)]
    public class V11Incapacidades : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V11Incapacidades").Exists())
            {
                // Unlike the other payroll child tables here, IdGuidNomina is nullable. A row may
                // therefore exist without a parent, and the foreign key is only checked when a
                // value is given. The key is an identity that the database assigns.
                Create.Table("V11Incapacidades")
                      .WithColumn("IdIncapacidad").AsInt32().NotNullable().Identity().PrimaryKey()
                      .WithColumn("DiasIncapacidad").AsString(5).Nullable()
                      .WithColumn("TipoIncapacidad").AsString(5).Nullable()
                      .WithColumn("Descuento").AsDecimal(15, 6).Nullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidNomina").AsString(37).Nullable().ForeignKey("V11Nominas", "IdGuidNomina");

            }
        }

        public override void Down()
        {
            // Simplemente agrega el método de borrar la migración
            Delete.Table("V11Incapacidades");
        }
    }
}
