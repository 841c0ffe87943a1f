/*
 * Migration version 7 creates the ConceptoImpuestosRetenidos table, where each row points to a
 * Conceptos row through IdGuidConcepto, and Down drops it. Because of that foreign key, the
 * Conceptos table with an IdGuidConcepto column must already exist when Up runs.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    [Migration(7)]
    public class ConceptoImpuestosRetenidos : Migration
    {
        public override void Up()
        {
            // The existence check turns Up into a no-op when the table is already there, so its
            // current columns are left as they are.
            if (!Schema.Table("ConceptoImpuestosRetenidos").Exists())
                Create.Table("ConceptoImpuestosRetenidos")
                      .WithColumn("IdConceptoImpuestoRetenido").AsInt32().NotNullable().Identity().PrimaryKey()
                      .WithColumn("Base").AsDecimal(15, 6).NotNullable()
                      .WithColumn("Impuesto").AsString(5).NotNullable()
                      .WithColumn("TipoFactor").AsString(100).NotNullable()
                      .WithColumn("TasaCouta").AsString(100).NotNullable()
                      .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidConcepto").AsString(37).NotNullable().ForeignKey("FK_Retenidos_IdGuidConcepto", "Conceptos", "IdGuidConcepto");
        }

        public override void Down()
        {
            // Unlike Up, this has no existence check.
            Delete.Table("ConceptoImpuestosRetenidos");
        }
    }
}
