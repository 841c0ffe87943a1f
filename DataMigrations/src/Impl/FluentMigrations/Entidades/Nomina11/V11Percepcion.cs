/*
 * Creates the V11Percepcion table as migration 35. Each row is keyed by a database-generated
 * integer and tied to a V11Percepciones parent through IdGuidPercepciones. Up skips creation when
 * the table exists, and Down drops it. The higher version number makes it run after migration 30
 * creates that parent table.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina11
{
    [Migration(35)]
    public class V11Percepcion : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V11Percepcion").Exists())
            { 
                Create.Table("V11Percepcion")
                    .WithColumn("IdPercepcion").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("TipoPercepcion").AsString(15).Nullable()
                    .WithColumn("Clave").AsString(18).Nullable()
                    .WithColumn("Concepto").AsString(int.MaxValue).Nullable()
                    .WithColumn("ImporteGravado").AsDecimal(15, 6).Nullable()
                    .WithColumn("ImporteExento").AsDecimal(15, 6).Nullable()
                    // (UUID) COMPROBANTE TABLE
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    // (IdGuidPercepciones) PERCEPCIONES TABLE
                    .WithColumn("IdGuidPercepciones").AsString(37).NotNullable()
                    .ForeignKey("FK_V11Percepcion_IdGuidPercepciones", "V11Percepciones", "IdGuidPercepciones");

            }
        }

        public override void Down()
        {
            Delete.Table("V11Percepcion");
        }
    }
}
