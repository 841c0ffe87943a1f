/*
 * Schema version 133 creates the ConsultaDocumentoSAT table: one row per request, keyed by a
 * database-generated integer, with a required RFC and optional date, status, type, file, folder
 * and path text.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Documento_SAT
{
    [Migration(133)]
    public class ConsultaDocumentoSAT : Migration
    {
        public override void Up()
        {
            // The existence check lets Up run on a database that already has the table, and in
            // that case its current columns are left as they are.
            if (!Schema.Table("ConsultaDocumentoSAT").Exists())
            {
                Create.Table("ConsultaDocumentoSAT")
                .WithColumn("IdConsulta").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("RFC").AsString(13).NotNullable()
                .WithColumn("FechaSolicitud").AsDateTime().Nullable()
                .WithColumn("Estatus").AsString(50).Nullable()
                .WithColumn("TipoDocumento").AsString(10).Nullable()
                .WithColumn("Archivo").AsString(5000).Nullable()
                .WithColumn("Carpeta").AsString(5000).Nullable()
                .WithColumn("Path").AsString(5000).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Table("ConsultaDocumentoSAT");
        }
    }
}
