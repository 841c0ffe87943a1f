/*
 * Migration version 6 creates the ConceptoImpuestosTrasladados table and Down drops it. Its
 * columns match those of the retained-tax table, and each row links to Conceptos by
 * IdGuidConcepto. FluentMigrator applies versions in ascending order, so this runs before version
 * 7, and Conceptos must already exist by then.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    [Migration(6)]
    public class ConceptoImpuestosTrasladados : Migration
    {
        public override void Up()
        {
            // Skipped when the table already exists, so running Up again on such a database
            // changes nothing.
            if (!Schema.Table("ConceptoImpuestosTrasladados").Exists())
                Create.Table("ConceptoImpuestosTrasladados")
                      .WithColumn("IdConceptoImpuestoTrasladado").AsInt32().NotNullable().Identity().PrimaryKey()
                      .WithColumn("Base").AsDecimal(15, 6).NotNullable()
                      .WithColumn("Impuesto").AsString(5).NotNullable()
                      .WithColumn("TipoFactor").AsString(100).NotNullable()
                      .WithColumn("TasaCouta").AsString(100).NotNullable()
                      .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidConcepto").AsString(37).NotNullable().ForeignKey("FK_Trasladados_IdGuidConcepto", "Conceptos", "IdGuidConcepto");
        }

        /// <summary>
        /// Rollbacks run in descending version order, so this Down runs after version 7's Down when
        /// both are undone.
        /// </summary>
        public override void Down()
        {
            // No existence check here, unlike in Up.
            Delete.Table("ConceptoImpuestosTrasladados");
        }
    }
}
