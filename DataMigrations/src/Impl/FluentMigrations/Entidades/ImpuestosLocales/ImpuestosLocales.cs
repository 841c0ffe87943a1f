/*
 * Migration version 41 creates ImpuestosLocales, keyed by a 36-character GUID string rather than
 * an identity column, so every insert must supply the key itself. A named foreign key links each
 * row to Comprobantes through IdGuidComprobante, and rollback drops the table.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.ImpuestosLocales
{
    [Migration(41)]
    public class ImpuestosLocales : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("ImpuestosLocales").Exists())
            {
                Create.Table("ImpuestosLocales")
                   .WithColumn("IdGuidImpuestoLocal").AsString(36).NotNullable().PrimaryKey() //ok
                   .WithColumn("Version").AsString(4).Nullable() //ok
                   .WithColumn("TotalImpuestosTrasladados").AsDecimal(15, 6).Nullable() //ok
                   .WithColumn("TotalImmpuestosRetenidos").AsDecimal(15, 6).Nullable() //ok
                   .WithColumn("UUID").AsString(36).NotNullable() //ok
                   .WithColumn("Procedencia").AsString(2).Nullable()
                   .WithColumn("IdGuidComprobante").AsString(36).NotNullable() 
                   .ForeignKey("FK_ImpuestosLocales_IdGuidComprobante", "Comprobantes", "IdGuidComprobante");
            }
        }

        public override void Down()
        {
            // Versions 42 and 43 reference this table. In a rollback their Down methods run first,
            // in reverse version order, and remove those tables before this drop.
            Delete.Table("ImpuestosLocales");
        }
    }
}
