/*
 * Migration 83 brings the cfdi_local table to one fixed shape on MySQL, SQL Server or SQLite. Each
 * step first checks the live schema, so it can run against a database that has none, some or all
 * of the table already. Up creates the table with a column set for each provider, then adds six
 * columns an older table may lack, then builds the indexes for each provider. Down drops the whole
 * table.
 */
using FluentMigrator;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Expressions;
using FluentMigrator.Model;
using FluentMigrator.Runner.Initialization;
using System;
using System.Linq;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    /// <summary>
    /// The runner applies migrations in order of this version number and records 83 as applied once
    /// Up succeeds.
    /// </summary>
    [Migration(83)]
    public class cfdi_local : Migration
    {
        public override void Up()
        {
            // Creation is skipped whenever a table of this name exists, even if its columns
            // differ. The column checks below are what bring such an older table up to date.
            if (!Schema.Table("cfdi_local").Exists())
            {
				// On MySQL the four long free-text columns use mediumtext. UUID, a 36-character
				// string, is the primary key, and IsBlackList is a required single character.
				// Decimal(15, 6) holds up to nine digits before the point and six after, for
				// example 123456789.123456.
				IfDatabase("Mysql").Create.Table("cfdi_local").WithColumn("UUID").AsString(36).NotNullable().PrimaryKey().WithColumn("Version").AsString(3).NotNullable().WithColumn("Procedencia").AsString(2).Nullable().WithColumn("Movimiento").AsString(50).Nullable().WithColumn("RFC_Emisor").AsString(13).Nullable().WithColumn("RazonSocialEmisor").AsString(5000).Nullable().WithColumn("RFC_Receptor").AsString(13).Nullable().WithColumn("RazonSocialReceptor").AsString(5000).Nullable().WithColumn("Fecha").AsDateTime().Nullable().WithColumn("TipoComprobante").AsString(45).Nullable().WithColumn("Serie").AsString(25).Nullable().WithColumn("Folio").AsString(40).Nullable().WithColumn("Status").AsString(30).Nullable().WithColumn("MetodoPago").AsString(500).Nullable().WithColumn("FormaPago").AsString(100).Nullable().WithColumn("CondicionesPago").AsString(1000).Nullable().WithColumn("Descripcion").AsCustom("mediumtext").Nullable().WithColumn("Moneda").AsString(45).Nullable().WithColumn("TipoCambio").AsString(50).Nullable().WithColumn("LugarExpedicion").AsCustom("mediumtext").Nullable().WithColumn("Subtotal").AsDecimal(15, 6).Nullable().WithColumn("Descuento").AsDecimal(15, 6).Nullable().WithColumn("Total").AsDecimal(15, 6).Nullable().WithColumn("TotalRetenidoIVA").AsDecimal(15, 6).Nullable().WithColumn("TotalRetenidoIEPS").AsDecimal(15, 6).Nullable().WithColumn("TotalRetenidoISR").AsDecimal(15, 6).Nullable().WithColumn("TotalRetenidos").AsDecimal(15, 6).Nullable().WithColumn("TotalTrasladadoIVA").AsDecimal(15, 6).Nullable().WithColumn("TotalTrasladadoIEPS").AsDecimal(15, 6).Nullable().WithColumn("TotalTrasladado").AsDecimal(15, 6).Nullable().WithColumn("TipoValidez").AsString(50).Nullable().WithColumn("IndexImagen").AsString(2).Nullable().WithColumn("DescripcionValidez").AsCustom("mediumtext").Nullable().WithColumn("FechaCancelacion").AsDateTime().Nullable().WithColumn("IsCFDI_Relacionado").AsAnsiString().Nullable().WithColumn("NumeroCFDI_Relacionados").AsString(3).Nullable().WithColumn("IsPagos").AsAnsiString().Nullable().WithColumn("NumeroPagoRelacionado").AsString(3).Nullable().WithColumn("NumeroDocumentoRelacionado").AsString(3).Nullable().WithColumn("PathFull").AsString(500).Nullable().WithColumn("FechaProcesado").AsDateTime().Nullable().WithColumn("IsBlackList").AsString(1).NotNullable();
				// SQL Server and SQLite get the same columns, but the mediumtext columns become
				// 5000-length strings and the two RazonSocial columns use a custom Varchar(5000).
				// Any column change must be made in both lists to keep the providers alike.
				IfDatabase("SqlServer", "Sqlite").Create.Table("cfdi_local").WithColumn("UUID").AsString(36).NotNullable().PrimaryKey().WithColumn("Version").AsString(3).NotNullable().WithColumn("Procedencia").AsString(2).Nullable().WithColumn("Movimiento").AsString(50).Nullable().WithColumn("RFC_Emisor").AsString(13).Nullable().WithColumn("RazonSocialEmisor").AsCustom("Varchar(5000)").Nullable().WithColumn("RFC_Receptor").AsString(13).Nullable().WithColumn("RazonSocialReceptor").AsCustom("Varchar(5000)").Nullable().WithColumn("Fecha").AsDateTime().Nullable().WithColumn("TipoComprobante").AsString(45).Nullable().WithColumn("Serie").AsString(25).Nullable().WithColumn("Folio").AsString(40).Nullable().WithColumn("Status").AsString(30).Nullable().WithColumn("MetodoPago").AsString(500).Nullable().WithColumn("FormaPago").AsString(100).Nullable().WithColumn("CondicionesPago").AsString(1000).Nullable().WithColumn("Descripcion").AsString(5000).Nullable().WithColumn("Moneda").AsString(45).Nullable().WithColumn("TipoCambio").AsString(50).Nullable().WithColumn("LugarExpedicion").AsString(5000).Nullable().WithColumn("Subtotal").AsDecimal(15, 6).Nullable().WithColumn("Descuento").AsDecimal(15, 6).Nullable().WithColumn("Total").AsDecimal(15, 6).Nullable().WithColumn("TotalRetenidoIVA").AsDecimal(15, 6).Nullable().WithColumn("TotalRetenidoIEPS").AsDecimal(15, 6).Nullable().WithColumn("TotalRetenidoISR").AsDecimal(15, 6).Nullable().WithColumn("TotalRetenidos").AsDecimal(15, 6).Nullable().WithColumn("TotalTrasladadoIVA").AsDecimal(15, 6).Nullable().WithColumn("TotalTrasladadoIEPS").AsDecimal(15, 6).Nullable().WithColumn("TotalTrasladado").AsDecimal(15, 6).Nullable().WithColumn("TipoValidez").AsString(50).Nullable().WithColumn("IndexImagen").AsString(2).Nullable().WithColumn("DescripcionValidez").AsString(5000).Nullable().WithColumn("FechaCancelacion").AsDateTime().Nullable().WithColumn("IsCFDI_Relacionado").AsAnsiString().Nullable().WithColumn("NumeroCFDI_Relacionados").AsString(3).Nullable().WithColumn("IsPagos").AsAnsiString().Nullable().WithColumn("NumeroPagoRelacionado").AsString(3).Nullable().WithColumn("NumeroDocumentoRelacionado").AsString(3).Nullable().WithColumn("PathFull").AsString(500).Nullable().WithColumn("FechaProcesado").AsDateTime().Nullable().WithColumn("IsBlackList").AsString(1).NotNullable();
			}

            // Every added column is nullable, so rows already in the table receive NULL and need
            // no default.
            if (!Schema.Table("cfdi_local").Column("PacCertificador").Exists())
            {
                Alter.Table("cfdi_local").AddColumn("PacCertificador").AsString(13).Nullable();
            }

            if (!Schema.Table("cfdi_local").Column("FechaCertificacion").Exists())
            {
                Alter.Table("cfdi_local").AddColumn("FechaCertificacion").AsDateTime().Nullable();
            }

			// The four IVA columns added here share the Decimal(15, 6) precision of the other
			// totals.
			if (!Schema.Table("cfdi_local").Column("TotalTrasladadoIVADieciseis").Exists())
			{
				Alter.Table("cfdi_local").AddColumn("TotalTrasladadoIVADieciseis").AsDecimal(15, 6).Nullable();
			}

			if (!Schema.Table("cfdi_local").Column("TotalTrasladadoIVAExento").Exists())
			{
				Alter.Table("cfdi_local").AddColumn("TotalTrasladadoIVAExento").AsDecimal(15, 6).Nullable();
			}

			if (!Schema.Table("cfdi_local").Column("TotalTrasladadoIVACero").Exists())
			{
				Alter.Table("cfdi_local").AddColumn("TotalTrasladadoIVACero").AsDecimal(15, 6).Nullable();
			}

			if (!Schema.Table("cfdi_local").Column("TotalTrasladadoIVAOcho").Exists())
			{
				Alter.Table("cfdi_local").AddColumn("TotalTrasladadoIVAOcho").AsDecimal(15, 6).Nullable();
			}

			// Only MySQL runs anything here. On the other providers the check may pass, but no
			// index is created.
			if (!Schema.Table("cfdi_local").Index("index_local_UUID").Exists())
			{
				IfDatabase("Mysql").Execute.Sql("ALTER TABLE `cfdi_local` ADD INDEX `index_local_UUID`(UUID,Fecha)");
			}

			if (!Schema.Table("cfdi_local").Index("index_local").Exists())
			{
				// A MySQL FULLTEXT index covers only the text columns and serves MATCH ... AGAINST
				// searches. It does not serve ordinary equality lookups.
				IfDatabase("Mysql").Execute.Sql("ALTER TABLE `cfdi_local` ADD FULLTEXT INDEX `index_local`(Version,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,TipoComprobante,Serie,Folio,Status,Movimiento)");
				// SQL Server gets no separate UUID index, so this single composite index leads
				// with UUID and Fecha, followed by the searched text columns.
				IfDatabase("SqlServer").Execute.Sql("CREATE INDEX  index_local ON cfdi_local(UUID,Fecha,Version,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,TipoComprobante,Serie,Folio,Status,Movimiento)");
			}

			if (!Schema.Table("cfdi_local").Index("idx_local").Exists())
			{
				// The SQLite index has a different name, so the index_local check above never
				// matches it, and it is guarded separately.
				IfDatabase("Sqlite").Execute.Sql("CREATE INDEX  idx_local ON 'cfdi_local'('UUID','Fecha','Version','RFC_Emisor','RazonSocialEmisor','RFC_Receptor','RazonSocialReceptor','TipoComprobante','Serie','Folio','Status','Movimiento')");
			}
		}
        /// <summary>
        /// Dropping the table removes its indexes and every row, including data that existed before
        /// this migration ran.
        /// </summary>
        public override void Down()
        {
            Delete.Table("cfdi_local");
        }
    }
}
