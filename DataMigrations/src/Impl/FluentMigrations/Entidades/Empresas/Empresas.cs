/*
 * Schema version 77 creates the Empresas table, one row per RFC with a password, credential,
 * registration date and optional name.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Empresas
{
    [Migration(77)]
    public class Empresas : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("Empresas").Exists())
            {
                Create.Table("Empresas")
                .WithColumn("RFC").AsString(13).NotNullable().PrimaryKey()
                .WithColumn("Password").AsString(500).NotNullable()
                .WithColumn("RazonSocial").AsString(5000).Nullable()
                .WithColumn("Credencial").AsString(100).NotNullable()
                .WithColumn("FechaRegistro").AsDateTime().NotNullable();
            }
        }

        public override void Down()
        {
            Delete.Table("Empresas");
        }
    }
}
