/*
 * Creates ImpuestosRetenidos with an auto-increment integer key and a required link to a parent
 * Impuestos row, skipping creation when the table already exists; Down drops it.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Impuestos
{
    [Migration(39)]
    public class ImpuestosRetenidos : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("ImpuestosRetenidos").Exists())
            {
                // IdGuidImpuesto is 37 characters to match the key of Impuestos, which migration
                // 38 creates before this one (39) runs.
                Create.Table("ImpuestosRetenidos").WithColumn("IdImpuestoRetenido").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("Impuesto").AsString(5).NotNullable()
                .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidImpuesto").AsString(37).NotNullable().ForeignKey("Impuestos", "IdGuidImpuesto");
            }
        }

        public override void Down()
        {
            Delete.Table("ImpuestosRetenidos");
        }
    }
}
