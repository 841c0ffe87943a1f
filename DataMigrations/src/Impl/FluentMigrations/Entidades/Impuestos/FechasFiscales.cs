/*
 * Two migrations build the ImpuestosTrasladados table. Version 40 creates it with a foreign key to
 * Impuestos, and version 130 adds a nullable Base column. The runner applies migrations in
 * ascending version order, so version 130 runs after the table has been created or found by
 * version 40.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Impuestos
{
    [Migration(40)]
    public class ImpuestosTrasladados : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("ImpuestosTrasladados").Exists())
            {
                // The foreign key needs an Impuestos table with an IdGuidImpuesto column to exist
                // when version 40 runs. This overload leaves the constraint name to
                // FluentMigrator.
                Create.Table("ImpuestosTrasladados")
                   .WithColumn("IdImpuestoTrasladado").AsInt32().NotNullable().Identity().PrimaryKey() //ok
                   .WithColumn("Impuesto").AsString(5).NotNullable() //ok
                   .WithColumn("TipoFactor").AsString(100).NotNullable() //ok
                   .WithColumn("TasaCouta").AsString(100).NotNullable() //ok
                   .WithColumn("Importe").AsDecimal(15, 6).NotNullable() //ok
                   .WithColumn("UUID").AsString(36).NotNullable() //ok
                   .WithColumn("Procedencia").AsString(2).Nullable()
                   .WithColumn("IdGuidImpuesto").AsString(37).NotNullable()//ok
                   .ForeignKey("Impuestos", "IdGuidImpuesto");
            }
        }

        public override void Down()
        {
            Delete.Table("ImpuestosTrasladados");
        }
    }

    //Esta migracion es para la version 3.3
    [Migration(130)]
    public class AddColumnaBaseTraslados : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("ImpuestosTrasladados").Column("Base").Exists())
            {
                // The column is nullable, so rows already in the table get NULL and no default
                // value is needed.
                Alter.Table("ImpuestosTrasladados").AddColumn("Base").AsDecimal(15, 6).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Column("Base").FromTable("ImpuestosTrasladados");
        }
    }
}
