/*
 * Creates the Comprobantes table as migration version 1, so higher-numbered migrations such as the
 * Exportacion column can alter it. Up builds the table only when it is absent. It then separately
 * adds four nullable IVA total columns and one index on UUID and Procedencia. Each of these steps
 * sits behind an existence check, so Up can run against a database where some of them already
 * exist. The index SQL is written per provider, and only the statement for the active database
 * runs. Down drops the whole table with every column and index.
 */
#region Usings

using System;


using FluentMigrator;

#endregion
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes
{
    [Migration(1)]
    public class Comprobantes : Migration
    {        
        public override void Up()
        {
            // Comprobantes
            if (!Schema.Table("Comprobantes").Exists())
            {
                // The primary key is the 36-character IdGuidComprobante, which fits a hyphenated
                // GUID string. AsDecimal(15, 6) columns hold 15 digits with 6 after the point, so
                // the largest total is 999999999.999999.
                Create.Table("Comprobantes")
                .WithColumn("IdGuidComprobante").AsString(36).NotNullable().PrimaryKey()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Version").AsString(3).NotNullable()
                .WithColumn("Fecha").AsDateTime().Nullable()
                .WithColumn("Sello").AsString(int.MaxValue).NotNullable()
                .WithColumn("NumeroCertificado").AsString(20).NotNullable()
                .WithColumn("Certificado").AsString(int.MaxValue).NotNullable()
                .WithColumn("SubTotal").AsDecimal(15, 6).NotNullable()
                .WithColumn("TotalRetenidoIVA").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidoIEPS").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidoISR").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidos").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladadoIVA").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladadoIEPS").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladado").AsDecimal(15, 6).Nullable()
                .WithColumn("Total").AsDecimal(15, 6).NotNullable()
                .WithColumn("TipoComprobante").AsString(15).NotNullable()
                .WithColumn("Serie").AsString(25).Nullable()
                .WithColumn("Folio").AsString(40).Nullable()
                .WithColumn("FormaPago").AsString(100).Nullable()
                .WithColumn("CondicionesPago").AsString(1000).Nullable()
                .WithColumn("Descuento").AsDecimal(15, 6).Nullable()
                .WithColumn("MotivoDescuento").AsString(255).Nullable()
                .WithColumn("TipoCambio").AsString(50).Nullable()
                .WithColumn("Moneda").AsString(50).Nullable()
                .WithColumn("MetodoPago").AsString(500).Nullable()
                .WithColumn("LugarExpedicion").AsString(int.MaxValue).Nullable()
                .WithColumn("NumeroCuentaPago").AsString(500).Nullable()
                .WithColumn("FolioFiscalOriginal").AsString(100).Nullable()
                .WithColumn("SerieFolioFiscalOriginal").AsString(100).Nullable()
                .WithColumn("FechaFolioFiscalOrig").AsDateTime().Nullable()
                .WithColumn("MontoFolioFiscalOrig").AsDecimal(15, 6).Nullable()
                .WithColumn("Confirmacion").AsString(50).Nullable()
                .WithColumn("Status").AsString(30).Nullable()
                .WithColumn("PacCertificador").AsString(13).Nullable()
                .WithColumn("PathFull").AsString(500).Nullable()
                .WithColumn("Descripcion").AsString(int.MaxValue).Nullable()
                .WithColumn("Movimiento").AsString(50).Nullable()
                .WithColumn("FechaCancelacion").AsDateTime().Nullable()
                .WithColumn("FechaProcesado").AsDateTime().Nullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                ;
            }
            // These checks sit outside the creation block, so an existing Comprobantes table that
            // lacks any of these columns still receives it, and a table created just above gets
            // all four here.
            if (!Schema.Table("Comprobantes").Column("TotalTrasladadoIVADieciseis").Exists()) {
                Alter.Table("Comprobantes")
                    .AddColumn("TotalTrasladadoIVADieciseis").AsDecimal(15, 6).Nullable();
            }
            if (!Schema.Table("Comprobantes").Column("TotalTrasladadoIVAExento").Exists()) {
                Alter.Table("Comprobantes")
                    .AddColumn("TotalTrasladadoIVAExento").AsDecimal(15, 6).Nullable();
            }
            if (!Schema.Table("Comprobantes").Column("TotalTrasladadoIVACero").Exists()) {
                Alter.Table("Comprobantes")
                    .AddColumn("TotalTrasladadoIVACero").AsDecimal(15, 6).Nullable();
            }
            if (!Schema.Table("Comprobantes").Column("TotalTrasladadoIVAOcho").Exists()) {
                Alter.Table("Comprobantes")
                    .AddColumn("TotalTrasladadoIVAOcho").AsDecimal(15, 6).Nullable();
            }
            // Each provider has its own index name, and each existence check tests the name used
            // by that provider's statement. IfDatabase limits the SQL to the matching provider, so
            // on SQL Server only this first block creates anything, even if the other checks pass.
            if (!Schema.Table("Comprobantes").Index("index_comprobante").Exists())
            {
                IfDatabase("SqlServer").Execute.Sql("CREATE INDEX index_comprobante ON Comprobantes(UUID,Procedencia)");
            }
            if (!Schema.Table("Comprobantes").Index("index_comprobantes").Exists())
            {
                IfDatabase("Mysql").Execute.Sql("ALTER TABLE `Comprobantes` ADD INDEX `index_comprobantes`(UUID,Procedencia)");
            }
            if (!Schema.Table("Comprobantes").Index("idx_comprobante").Exists())
            {
                // SQLite names the table and columns in single quotes, while the MySQL form above
                // uses backticks.
                IfDatabase("Sqlite").Execute.Sql("CREATE INDEX idx_comprobante ON 'Comprobantes' ('UUID','Procedencia')");
            }
        }

        public override void Down()
        {
            // Drops the table unconditionally and loses all stored rows. In a full rollback
            // FluentMigrator reverses migration 109 first, because it has the higher version.
            Delete.Table("Comprobantes"); 
        }
    }
}
