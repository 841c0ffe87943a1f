/*
 * Migration 106 adds a nullable UsoCFDI text column of up to 50 characters to cfdi_sat and drops
 * it on downgrade.
 */
using System;
using FluentMigrator;
using Common;
using FluentMigrator.Builders.Create.Table;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    [Migration(106)]
    public class AddColumnaUsoCFDISAT : Migration
    {
        public override void Up()
        {
            // The existence check lets Up run against a table that already has the column without
            // trying to add it again.
            if (Schema.Table("cfdi_sat").Column("UsoCFDI").Exists() == false)
            {
                Alter.Table("cfdi_sat").AddColumn("UsoCFDI").AsString(50).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Column("UsoCFDI").FromTable("cfdi_sat");
        }
    }
}
