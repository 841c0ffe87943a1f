/*
 * Creates and extends the cfdi_sat table as a FluentMigrator migration, with separate definitions
 * per database provider. Up first creates the table only when it is absent: MySQL gets mediumtext
 * for some long text columns, while SQL Server and SQLite share one definition with sized strings.
 * It then adds five later columns and the provider-specific indexes, each behind its own existence
 * check, so a table that already exists only receives what it lacks. Down drops the whole table.
 */
using FluentMigrator;
using FluentMigrator.Builders.Create.Table;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    /// <summary>
    /// FluentMigrator orders migrations by this number and records it once applied, so Up runs once
    /// per database unless Down is applied.
    /// </summary>
    [Migration(82)]
    public class cfdi_sat : Migration
    {
        public override void Up()
        {
            // The schema is queried when Up runs. If the table already exists, creation is
            // skipped, but the column and index steps below still run against it.
            if (!Schema.Table("cfdi_sat").Exists())
            {
                // IfDatabase limits this chain to the MySQL processor, and other providers ignore
                // it. The two create chains list the same columns in the same order, so a column
                // changed in one must be changed in the other or the providers' tables drift
                // apart. Here the emitter and receiver names use AsString(5000), and Descripcion,
                // LugarExpedicion and DescripcionValidez use raw mediumtext. The amount columns
                // are decimal(15,6): nine integer digits and six decimals, so the largest value is
                // 999999999.999999. UUID holds 36 characters, which fits the hyphenated 8-4-4-4-12
                // form: 32 hex digits plus 4 hyphens.
                IfDatabase("Mysql").Create.Table("cfdi_sat")
                .WithColumn("UUID").AsString(36).NotNullable().PrimaryKey()
                .WithColumn("Version").AsString(3).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("Movimiento").AsString(50).Nullable()
                .WithColumn("RFC_Emisor").AsString(13).Nullable()
                .WithColumn("RazonSocialEmisor").AsString(5000).Nullable()
                .WithColumn("RFC_Receptor").AsString(13).Nullable()
                .WithColumn("RazonSocialReceptor").AsString(5000).Nullable()
                .WithColumn("PacCertificador").AsString(13).Nullable()
                .WithColumn("Fecha").AsDateTime2().Nullable()
                .WithColumn("TipoComprobante").AsString(45).Nullable()
                .WithColumn("Serie").AsString(25).Nullable()
                .WithColumn("Folio").AsString(40).Nullable()
                .WithColumn("Status").AsString(30).Nullable()
                .WithColumn("MetodoPago").AsString(500).Nullable()
                .WithColumn("FormaPago").AsString(100).Nullable()
                .WithColumn("CondicionesPago").AsString(1000).Nullable()
                .WithColumn("Descripcion").AsCustom("mediumtext").Nullable()
                .WithColumn("Moneda").AsString(45).Nullable()
                .WithColumn("TipoCambio").AsString(50).Nullable()
                .WithColumn("LugarExpedicion").AsCustom("mediumtext").Nullable()
                .WithColumn("FechaCancelacion").AsDateTime().Nullable()
                .WithColumn("Subtotal").AsDecimal(15, 6).Nullable()
                .WithColumn("Descuento").AsDecimal(15, 6).Nullable()
                .WithColumn("Total").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidoIVA").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidoIEPS").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidoISR").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidos").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladadoIVA").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladadoIEPS").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladado").AsDecimal(15, 6).Nullable()
                .WithColumn("TipoValidez").AsString(50).Nullable()
                .WithColumn("IndexImagen").AsString(2).Nullable()
                .WithColumn("DescripcionValidez").AsCustom("mediumtext").Nullable()
                .WithColumn("IsCFDI_Relacionado").AsAnsiString().Nullable()
                .WithColumn("NumeroCFDI_Relacionados").AsString(3).Nullable()
                .WithColumn("IsPagos").AsAnsiString().Nullable()
                .WithColumn("NumeroPagoRelacionado").AsString(3).Nullable()
                .WithColumn("NumeroDocumentoRelacionado").AsString(5).Nullable()
                .WithColumn("PathFull").AsString(500).Nullable()
                .WithColumn("FechaProcesado").AsDateTime().Nullable()
                .WithColumn("Origen").AsString(150).Nullable()
                .WithColumn("TipoDato").AsString(1).Nullable()
                .WithColumn("IsBlackList").AsString(1).Nullable()
                .WithColumn("TipoDescargaWS").AsString(1).Nullable()
                .WithColumn("UUIDConsulta").AsString(36).NotNullable();

                // One expression covers both SQL Server and SQLite. Here RazonSocialEmisor and
                // RazonSocialReceptor use a raw Varchar(5000) type, and the three columns that are
                // mediumtext in MySQL become AsString(5000).
                IfDatabase("SqlServer", "Sqlite").Create.Table("cfdi_sat")
                .WithColumn("UUID").AsString(36).NotNullable().PrimaryKey()
                .WithColumn("Version").AsString(3).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("Movimiento").AsString(50).Nullable()
                .WithColumn("RFC_Emisor").AsString(13).Nullable()
                .WithColumn("RazonSocialEmisor").AsCustom("Varchar(5000)").Nullable()
                .WithColumn("RFC_Receptor").AsString(13).Nullable()
                .WithColumn("RazonSocialReceptor").AsCustom("Varchar(5000)").Nullable()
                .WithColumn("PacCertificador").AsString(13).Nullable()
                .WithColumn("Fecha").AsDateTime2().Nullable()
                .WithColumn("TipoComprobante").AsString(45).Nullable()
                .WithColumn("Serie").AsString(25).Nullable()
                .WithColumn("Folio").AsString(40).Nullable()
                .WithColumn("Status").AsString(30).Nullable()
                .WithColumn("MetodoPago").AsString(500).Nullable()
                .WithColumn("FormaPago").AsString(100).Nullable()
                .WithColumn("CondicionesPago").AsString(1000).Nullable()
                .WithColumn("Descripcion").AsString(5000).Nullable()
                .WithColumn("Moneda").AsString(45).Nullable()
                .WithColumn("TipoCambio").AsString(50).Nullable()
                .WithColumn("LugarExpedicion").AsString(5000).Nullable()
                .WithColumn("FechaCancelacion").AsDateTime().Nullable()
                .WithColumn("Subtotal").AsDecimal(15, 6).Nullable()
                .WithColumn("Descuento").AsDecimal(15, 6).Nullable()
                .WithColumn("Total").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidoIVA").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidoIEPS").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidoISR").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalRetenidos").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladadoIVA").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladadoIEPS").AsDecimal(15, 6).Nullable()
                .WithColumn("TotalTrasladado").AsDecimal(15, 6).Nullable()
                .WithColumn("TipoValidez").AsString(50).Nullable()
                .WithColumn("IndexImagen").AsString(2).Nullable()
                .WithColumn("DescripcionValidez").AsString(5000).Nullable()
                .WithColumn("IsCFDI_Relacionado").AsAnsiString().Nullable()
                .WithColumn("NumeroCFDI_Relacionados").AsString(3).Nullable()
                .WithColumn("IsPagos").AsAnsiString().Nullable()
                .WithColumn("NumeroPagoRelacionado").AsString(3).Nullable()
                .WithColumn("NumeroDocumentoRelacionado").AsString(5).Nullable()
                .WithColumn("PathFull").AsString(500).Nullable()
                .WithColumn("FechaProcesado").AsDateTime().Nullable()
                .WithColumn("Origen").AsString(150).Nullable()
                .WithColumn("TipoDato").AsString(1).Nullable()
                .WithColumn("IsBlackList").AsString(1).Nullable()
                .WithColumn("TipoDescargaWS").AsString(1).Nullable()
                .WithColumn("UUIDConsulta").AsString(36).NotNullable();
            }
            // These five columns are missing from both create chains, so a freshly created table
            // gets them here right after creation. Each has its own check, so a table that already
            // holds some of them gets only the rest. All of them are nullable, so existing rows
            // need no default value.
            if (!Schema.Table("cfdi_sat").Column("FechaCertificacion").Exists())
            {
				Alter.Table("cfdi_sat").AddColumn("FechaCertificacion").AsDateTime().Nullable();
            }
            // The four VAT breakdown columns use the same decimal(15,6) precision as the amount
            // columns in the create chains.
            if (!Schema.Table("cfdi_sat").Column("TotalTrasladadoIVADieciseis").Exists())
            {
                Alter.Table("cfdi_sat").AddColumn("TotalTrasladadoIVADieciseis").AsDecimal(15, 6).Nullable();
            }
            if (!Schema.Table("cfdi_sat").Column("TotalTrasladadoIVAExento").Exists())
            {
                Alter.Table("cfdi_sat").AddColumn("TotalTrasladadoIVAExento").AsDecimal(15, 6).Nullable();
            }
            if (!Schema.Table("cfdi_sat").Column("TotalTrasladadoIVACero").Exists())
            {
                Alter.Table("cfdi_sat").AddColumn("TotalTrasladadoIVACero").AsDecimal(15, 6).Nullable();
            }
            if (!Schema.Table("cfdi_sat").Column("TotalTrasladadoIVAOcho").Exists())
            {
                Alter.Table("cfdi_sat").AddColumn("TotalTrasladadoIVAOcho").AsDecimal(15, 6).Nullable();
            }


            // The name check is not limited to one provider, but only MySQL runs the statement.
            // SQL Server and SQLite never get an index by this name, so on those providers the
            // check just finds nothing and adds nothing.
            if (!Schema.Table("cfdi_sat").Index("index_sat_UUID").Exists())
            {
                IfDatabase("Mysql").Execute.Sql("ALTER TABLE `cfdi_sat` ADD INDEX `index_sat_UUID`(UUID,Fecha)");
           }
            if (!Schema.Table("cfdi_sat").Index("index_sat").Exists())
            {
                // MySQL gets a FULLTEXT index over the listed columns.
                IfDatabase("Mysql").Execute.Sql("ALTER TABLE `cfdi_sat` ADD FULLTEXT INDEX `index_sat`(Version,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,TipoComprobante,Serie,Folio,Status,Movimiento,TipoDato,TipoDescargaWS)");
                // SQL Server gets an ordinary index with the same name and the same column list.
                // SQLite gets neither of these and is handled below.
                IfDatabase("SqlServer").Execute.Sql("CREATE INDEX  index_sat ON cfdi_sat(Version,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,TipoComprobante,Serie,Folio,Status,Movimiento,TipoDato,TipoDescargaWS)");
            }
            if (!Schema.Table("cfdi_sat").Index("idx_sat").Exists())
            {
                // On SQLite, a single index under a different name covers UUID and Fecha first,
                // followed by the same twelve columns used by index_sat.
                IfDatabase("Sqlite").Execute.Sql("CREATE INDEX  idx_sat ON 'cfdi_sat'('UUID','Fecha','Version','RFC_Emisor','RazonSocialEmisor','RFC_Receptor','RazonSocialReceptor','TipoComprobante','Serie','Folio','Status','Movimiento','TipoDato','TipoDescargaWS')");
            }
        }

        /// <summary>
        /// The table is dropped whether Up created it or found it already there. Its rows, the
        /// added columns and the indexes all go with it.
        /// </summary>
        public override void Down()
        {
            Delete.Table("cfdi_sat");
        }
    }
}
