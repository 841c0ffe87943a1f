/*
 * Migration 112 adds a nullable 10-character FacAtrAdquirente column to Emisores and skips the add
 * if the column already exists. Down drops the column.
 */
using System;
using FluentMigrator;
using FluentMigrator.Runner;


namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes
{
    [Migration(112)]
    public class AddColumnaFacAtrAdquirente : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("Emisores").Column("FacAtrAdquirente").Exists())
            {
                Alter.Table("Emisores").AddColumn("FacAtrAdquirente").AsString(10).Nullable();

            }


        }

        public override void Down()
        {
            // Unlike Up, this drop has no existence check.
            Delete.Column("FacAtrAdquirente").FromTable("Emisores");
        }

    }
}
