/*
 * Migration 125 adds two nullable 150-character text columns, Cancelable and EstatusCancelacion,
 * to Comprobantes, and Down removes them.
 */
using System;
using FluentMigrator;
using FluentMigrator.Runner;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes
{
    [Migration(125)]
    public class AddColumnaCancelableEstatusCancelacion : Migration
    {
        public override void Up()
        {
            // The columns are added only as a pair: if either one already exists, neither is
            // added.
            if (!Schema.Table("Comprobantes").Column("Cancelable").Exists() && !Schema.Table("Comprobantes").Column("EstatusCancelacion").Exists())
            {
                Alter.Table("Comprobantes").AddColumn("Cancelable").AsString(150).Nullable().AddColumn("EstatusCancelacion").AsString(150).Nullable();
            }

        }

        /// <summary>
        /// Down drops the two columns added in Up from the Comprobantes table.
        /// </summary>
        public override void Down()
        {
            // Both columns are dropped without checking first, so each must be present.
            Delete.Column("Cancelable").Column("EstatusCancelacion").FromTable("Comprobantes");
        }


    }
}
