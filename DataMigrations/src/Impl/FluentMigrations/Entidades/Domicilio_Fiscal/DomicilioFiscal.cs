/*
 * Schema version 80 creates the domiciliofiscal table of address rows, keyed by a
 * database-generated integer, and Down drops it with all its rows.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Domicilio_Fiscal
{
    [Migration(80)]
    public class DomicilioFiscal : Migration
    {
        public override void Up()
        {
            // If the table already exists, nothing is created or altered, so an existing layout
            // that differs from the one below stays in place.
            if (!Schema.Table("domiciliofiscal").Exists())
            {
                Create.Table("domiciliofiscal")
                    .WithColumn("IdDomicilioFiscal").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("Calle").AsString(60).NotNullable()
                    .WithColumn("NoExterior").AsString(10).NotNullable()
                    .WithColumn("NoInterior").AsString(10).NotNullable()
                    .WithColumn("Colonia").AsString(30).NotNullable()
                    .WithColumn("Localidad").AsString(50).NotNullable()
                    .WithColumn("Referencia").AsString(60).Nullable()
                    .WithColumn("Municipio").AsString(30).NotNullable()
                    .WithColumn("Estado").AsString(40).NotNullable()
                    .WithColumn("Pais").AsString(30).NotNullable()
                    .WithColumn("CodigoPostal").AsString(6).NotNullable()
                    .WithColumn("TipoUbicacion").AsString(2).NotNullable()
                    .WithColumn("IdGuid").AsString(37).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Table("domiciliofiscal");
        }
    }
}
