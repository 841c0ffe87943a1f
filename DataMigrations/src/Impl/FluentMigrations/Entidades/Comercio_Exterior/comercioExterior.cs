/*
 * Creates, as migration version 52, the top-level foreign trade table, keyed by a 36-character
 * string and linked to a row of Comprobantes. FluentMigrator applies versions in ascending order,
 * so this table exists before versions 55 and 57 create the tables that reference it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    /// <summary>
    /// PADRE 
    /// </summary>
    [Migration(52)]
    public class comercioExterior : Migration
    {
        public override void Up()
        {
            //PADRE
            if (!Schema.Table("comercioExterior").Exists())
            {
                // Skipped when the table already exists, so an existing table is never altered.
                // Decimal(15, 6) leaves nine digits before the point, so 999999999.999999 is the
                // largest amount.
                Create.Table("comercioExterior")
                    .WithColumn("idGuidComercioExterior").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("version").AsString(13).NotNullable()
                    .WithColumn("motivoTraslado").AsString(10).NotNullable()//enum
                    .WithColumn("tipoOperacion").AsString(3).NotNullable()//enum
                    .WithColumn("claveDePedimento").AsString(10).Nullable()//nullable
                    .WithColumn("certificadoOrigen").AsString(2).Nullable()//enum(nullable)
                    .WithColumn("numeroCertificadoOrigen").AsString(50).Nullable()//(nullable),
                    .WithColumn("numeroExportadorConfiable").AsString(60).Nullable()//(nullable)
                    .WithColumn("incoterm").AsString(36).Nullable()//(nullable)
                    .WithColumn("subdivision").AsString(2).Nullable()//enum(nullable)
                    .WithColumn("observaciones").AsString(500).Nullable()//(nullable)
                    .WithColumn("tipoCambioUSD").AsDecimal(15, 6).Nullable()//(nullable)
                    .WithColumn("totalUSD").AsDecimal(15, 6).Nullable()//(nullable)
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                    .ForeignKey("FK_comercioExterior_IdGuidComprobante", "Comprobantes", "IdGuidComprobante");
            }
        }

        public override void Down()
        {
            // Rollback runs in descending version order, so the tables of versions 55 and 57 are
            // dropped before this one.
            Delete.Table("comercioExterior");
        }
    }
}
