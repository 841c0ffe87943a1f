/*
 * Adds a nullable decimal(15,6) Base column to ImpuestosRetenidos when the column is missing, and
 * drops that column on rollback.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Impuestos
{
    [Migration(131)]
    public class AddColumnaBaseRetenidos : Migration
    {
        public override void Up()
        {

            // The existence check lets Up run on a schema that already has Base without failing.
            if (!Schema.Table("ImpuestosRetenidos").Column("Base").Exists())
            {
                Alter.Table("ImpuestosRetenidos")
                    .AddColumn("Base").AsDecimal(15, 6).Nullable();

            }

        }

        public override void Down()
        {
            Delete.Column("Base").FromTable("ImpuestosRetenidos");
        }
    }
}
