/*
 * Creates the Impuestos table, keyed by a 37-character string and linked to Comprobantes through
 * IdGuidComprobante, only if the table does not exist yet; Down drops it.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Impuestos
{
    [Migration(38)]
    public class Impuestos : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("Impuestos").Exists())
            {
                // The foreign key needs Comprobantes with an IdGuidComprobante column to exist
                // already, since FluentMigrator applies migrations in ascending version order and
                // this one is 38.
                Create.Table("Impuestos").WithColumn("IdGuidImpuesto").AsString(37).NotNullable().PrimaryKey()
                .WithColumn("TotalImpuestosRetenidos").AsDecimal(15, 6).NotNullable()
                .WithColumn("TotalImpuestosTrasladados").AsDecimal(15, 6).NotNullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                .ForeignKey("Comprobantes", "IdGuidComprobante");
            }
        }

        public override void Down()
        {
            Delete.Table("Impuestos");
        }
    }
}
