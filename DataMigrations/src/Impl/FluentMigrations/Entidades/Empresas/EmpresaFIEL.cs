/*
 * Schema version 76 creates the EmpresaFIEL table of RFC, name, password, optional certificate
 * number, cer, key and pxf paths and processed date, and it runs before Empresas at version 77.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Empresas
{
    [Migration(76)]
    public class EmpresaFIEL : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("EmpresaFIEL").Exists())
            {
                Create.Table("EmpresaFIEL")
                    .WithColumn("IdEmpresaFIEL").AsString(50).NotNullable().PrimaryKey()
                    .WithColumn("Password").AsString(500).NotNullable()
                    .WithColumn("NumeroCertificado").AsString(Int32.MaxValue).Nullable()
                    .WithColumn("RFC").AsString(13).NotNullable()
                    .WithColumn("RazonSocial").AsString(500).NotNullable()
                    .WithColumn("PathCerFull").AsString(1000).Nullable()
                    .WithColumn("PathKeyFull").AsString(1000).Nullable()
                    .WithColumn("PathPxfFull").AsString(1000).Nullable()
                    .WithColumn("FechaProcesado").AsDateTime().Nullable();
            }
        }

        public override void Down()
        {
            Delete.Table("EmpresaFIEL");
        }
    }
}
