/*
 * Migration 120 adds two columns to Comprobantes: a nullable 500-character Motivo and a nullable
 * 40-character UUIDSutitucion. Down drops both.
 */
using System;
using FluentMigrator;
using FluentMigrator.Runner;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes
{
    [Migration(120)]
    public class AddColumnaMotivoUUIDSustitucion : Migration
    {
        public override void Up()
        {
            // The add runs only when neither column exists yet. If just one is present, nothing is
            // added.
            if (!Schema.Table("Comprobantes").Column("Motivo").Exists() && !Schema.Table("Comprobantes").Column("UUIDSutitucion").Exists())
            {
                Alter.Table("Comprobantes").AddColumn("Motivo").AsString(500).Nullable().AddColumn("UUIDSutitucion").AsString(40).Nullable();
            }

        }

        /// <summary>
        /// Down drops the two columns added in Up from the Comprobantes table.
        /// </summary>
        public override void Down()
        {
            // The columns are dropped without checking that they exist.
            Delete.Column("Motivo").Column("UUIDSutitucion").FromTable("Comprobantes");
        }


    }
}
