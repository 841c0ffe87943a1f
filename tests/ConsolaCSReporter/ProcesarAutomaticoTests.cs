/*
 * Drives the automatic import end to end against MariaDB. Importacion.Importar loads inline CFDI
 * 4.0 XML for given companies into a named database. The tests then query cfdi_sat, Comprobantes,
 * Conceptos and the v12 payroll tables through a scalar helper. One case checks a plain invoice,
 * one a payroll 1.2 receipt, and one the amounts check on two invoices whose totals differ.
 * Importar, Uuid and Cfdi40 are internal, so other test classes in the assembly can use them.
 */
using Tests.Support;
using Xunit;

namespace Tests.ConsolaCSReporter
{
    public class ProcesarAutomaticoTests
    {
        /// <summary>
        /// UUID of the sample invoice; it is spliced into the stamp of Cfdi40 and used as the key
        /// in each lookup of the first test.
        /// </summary>
        internal const string Uuid = "5FB2822E-396D-4725-8521-CDC4BDD20CCF";

        /// <summary>
        /// A stamped CFDI 4.0 income invoice with one concept. SubTotal 1000.00 plus the 16%
        /// transfer of 160.00 gives Total 1160.00, the figure the Comprobantes assert and the
        /// amounts check rely on.
        /// </summary>
        internal const string Cfdi40 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""4.0"" Serie=""A"" Folio=""123"" Fecha=""2024-01-05T10:15:00"" FormaPago=""03"" NoCertificado=""30001000000500003416""
  Sello=""c2VsbG8="" Certificado=""MIIB"" SubTotal=""1000.00"" Moneda=""MXN"" Total=""1160.00""
  TipoDeComprobante=""I"" Exportacion=""01"" MetodoPago=""PUE"" LugarExpedicion=""06000"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XAXX010101000"" Nombre=""PUBLICO EN GENERAL"" DomicilioFiscalReceptor=""06000"" RegimenFiscalReceptor=""616"" UsoCFDI=""S01""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111506"" Cantidad=""1"" ClaveUnidad=""E48"" Unidad=""Servicio"" Descripcion=""Servicio de consultoria"" ValorUnitario=""1000.00"" Importe=""1000.00"" ObjetoImp=""02"">
      <cfdi:Impuestos>
        <cfdi:Traslados>
          <cfdi:Traslado Base=""1000.00"" Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.160000"" Importe=""160.00""/>
        </cfdi:Traslados>
      </cfdi:Impuestos>
    </cfdi:Concepto>
  </cfdi:Conceptos>
  <cfdi:Impuestos TotalImpuestosTrasladados=""160.00"">
    <cfdi:Traslados>
      <cfdi:Traslado Base=""1000.00"" Impuesto=""002"" TipoFactor=""Tasa"" TasaOCuota=""0.160000"" Importe=""160.00""/>
    </cfdi:Traslados>
  </cfdi:Impuestos>
  <cfdi:Complemento>
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""" + Uuid + @""" FechaTimbrado=""2024-01-05T10:16:00"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""30001000000500003456"" SelloSAT=""c2F0""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";


        /// <summary>
        /// Payroll UUID. Nomina12 writes the same value literally in its stamp, so the two must
        /// change together.
        /// </summary>
        private const string UuidNomina = "11111111-2222-4333-8444-555555555555";

        /// <summary>
        /// A payroll 1.2 receipt: SubTotal 10000.00 less Descuento 1500.00 gives Total 8500.00. The
        /// 1500.00 is the sum of its two deductions, 1000.00 and 500.00, which the test expects as
        /// two rows.
        /// </summary>
        private const string Nomina12 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/4"" xmlns:nomina12=""http://www.sat.gob.mx/nomina12"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""4.0"" Serie=""N"" Folio=""7"" Fecha=""2024-06-15T12:00:00"" NoCertificado=""30001000000500003416"" Sello=""c2VsbG8="" Certificado=""MIIB""
  SubTotal=""10000.00"" Descuento=""1500.00"" Moneda=""MXN"" Total=""8500.00"" TipoDeComprobante=""N"" Exportacion=""01"" MetodoPago=""PUE"" LugarExpedicion=""06000"">
  <cfdi:Emisor Rfc=""AAA010101AAA"" Nombre=""EMPRESA DE EJEMPLO"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XOJI740919U48"" Nombre=""INGRID XODAR JIMENEZ"" DomicilioFiscalReceptor=""76028"" RegimenFiscalReceptor=""605"" UsoCFDI=""CN01""/>
  <cfdi:Conceptos>
    <cfdi:Concepto ClaveProdServ=""84111505"" Cantidad=""1"" ClaveUnidad=""ACT"" Descripcion=""Pago de nómina"" ValorUnitario=""10000.00"" Importe=""10000.00"" Descuento=""1500.00"" ObjetoImp=""01""/>
  </cfdi:Conceptos>
  <cfdi:Complemento>
    <nomina12:Nomina Version=""1.2"" TipoNomina=""O"" FechaPago=""2024-06-15"" FechaInicialPago=""2024-06-01"" FechaFinalPago=""2024-06-15"" NumDiasPagados=""15"" TotalPercepciones=""10000.00"" TotalDeducciones=""1500.00"">
      <nomina12:Emisor RegistroPatronal=""B5510768108""/>
      <nomina12:Receptor Curp=""XOJI740919MDFDMN04"" NumSeguridadSocial=""10107412345"" FechaInicioRelLaboral=""2020-01-01"" Antigüedad=""P231W"" TipoContrato=""01"" TipoRegimen=""02"" NumEmpleado=""120"" Departamento=""Sistemas"" Puesto=""Analista"" RiesgoPuesto=""1"" PeriodicidadPago=""04"" SalarioBaseCotApor=""600.00"" SalarioDiarioIntegrado=""650.00"" ClaveEntFed=""JAL""/>
      <nomina12:Percepciones TotalSueldos=""10000.00"" TotalGravado=""10000.00"" TotalExento=""0.00"">
        <nomina12:Percepcion TipoPercepcion=""001"" Clave=""001"" Concepto=""Sueldo"" ImporteGravado=""10000.00"" ImporteExento=""0.00""/>
      </nomina12:Percepciones>
      <nomina12:Deducciones TotalOtrasDeducciones=""500.00"" TotalImpuestosRetenidos=""1000.00"">
        <nomina12:Deduccion TipoDeduccion=""002"" Clave=""002"" Concepto=""ISR"" Importe=""1000.00""/>
        <nomina12:Deduccion TipoDeduccion=""001"" Clave=""001"" Concepto=""IMSS"" Importe=""500.00""/>
      </nomina12:Deducciones>
    </nomina12:Nomina>
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""11111111-2222-4333-8444-555555555555"" FechaTimbrado=""2024-06-15T12:01:00"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""30001000000500003456"" SelloSAT=""c2F0""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";

        /// <summary>
        /// Console 016's job as Program joins it: Startup connects (settings file, schema), then
        /// ProcesarAtomaticoService imports the CFDI 4.0 XML of the folder named by the JSON
        /// argument into the SAT listing and the invoice tables.
        /// </summary>
        [Fact]
        public void ImportsTheXmlsOfTheFolderIntoTheDatabase()
        {
            // Importar lists EKU9003173C9, the emitter of Cfdi40, among the companies, and the
            // listing row is expected as an emitted invoice.
            using (var conexion = Importar("nimport_016", Uuid, Cfdi40))
            {
                // CONCAT packs three columns into one scalar, so a single assert checks movement,
                // status and origin.
                Assert.Equal("EMITIDA|VIGENTE|2", Leer(conexion, "SELECT CONCAT(Movimiento, '|', Status, '|', Origen) FROM cfdi_sat WHERE UUID = @uuid", Uuid));
                // Total is cast to two decimals so the text reads 1160.00 whatever scale the
                // column stores.
                Assert.Equal("1160.00|VIGENTE", Leer(conexion, "SELECT CONCAT(CAST(Total AS DECIMAL(12,2)), '|', Status) FROM Comprobantes WHERE UUID = @uuid", Uuid));
                // The XML has one concept, so one Conceptos row is expected.
                Assert.Equal("1", Leer(conexion, "SELECT COUNT(*) FROM Conceptos WHERE UUID = @uuid", Uuid));
            }
        }

        /// <summary>
        /// A payroll 1.2 receipt goes through the payroll loaders: the payroll row is tied to its
        /// invoice and the perceptions and deductions are stored under it.
        /// </summary>
        [Fact]
        public void ImportsThePayrollOfAPayrollReceipt()
        {
            using (var conexion = Importar("nimport_016_nomina", UuidNomina, Nomina12))
            {
                // The join checks that the payroll row is tied to its invoice through
                // IdGuidComprobante and keeps TipoNomina O from the XML.
                Assert.Equal("1", Leer(conexion, "SELECT COUNT(*) FROM v12nominas n JOIN Comprobantes c ON c.IdGuidComprobante = n.IdGuidComprobante WHERE n.UUID = @uuid AND n.TipoNomina = 'O'", UuidNomina));
                Assert.Equal("1", Leer(conexion, "SELECT COUNT(*) FROM v12percepcion WHERE UUID = @uuid", UuidNomina));
                // Two Deduccion elements give two rows, just as the single Percepcion gives one.
                Assert.Equal("2", Leer(conexion, "SELECT COUNT(*) FROM v12deduccion WHERE UUID = @uuid", UuidNomina));
            }
        }

        /// <summary>
        /// The import checks the amounts of each invoice against its concepts: one that adds up is
        /// stored VALIDO, one whose total is not the sum of its parts is stored with an observation.
        /// </summary>
        [Fact]
        public void StoresTheAmountsCheckOfEachInvoice()
        {
            // A second UUID lets both invoices live in the same database and be told apart.
            const string uuidMal = "6A0C9E1B-2D3F-4A5B-8C7D-9E0F1A2B3C4D";
            // Only the total changes: 1200.00 against 1000.00 plus 160.00, so this copy no longer
            // adds up.
            string totalMal = Cfdi40.Replace(Uuid, uuidMal).Replace("Total=\"1160.00\"", "Total=\"1200.00\"");
            Importacion.Importar("nimport_016_importes", new[] { "EKU9003173C9" }, (Uuid, Cfdi40), (uuidMal, totalMal));
            // Importar takes a single XML, so this two-invoice import and its connection are done
            // inline.
            using (var conexion = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database=nimport_016_importes;Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
            {
                conexion.Open();
                Assert.Equal("VALIDO", Leer(conexion, "SELECT TipoValidez FROM cfdi_sat WHERE UUID = @uuid", Uuid));
                Assert.Equal("OBSERVACIÓN", Leer(conexion, "SELECT TipoValidez FROM cfdi_sat WHERE UUID = @uuid", uuidMal));
            }
        }

        /// <summary>
        /// Imports the XML for both companies and opens a connection to the database.
        /// </summary>
        internal static MySql.Data.MySqlClient.MySqlConnection Importar(string baseDatos, string uuid, string xml)
        {
            // Both RFCs are listed so the same helper serves the invoice, emitted by the first,
            // and the payroll receipt, emitted by the second.
            Importacion.Importar(baseDatos, new[] { "EKU9003173C9", "AAA010101AAA" }, (uuid, xml));
            // SslMode=None turns TLS off for the test server; the database name must be the one
            // just imported into.
            var conexion = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database={baseDatos};Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None");
            // The connection is returned open and the caller disposes it, as the using blocks
            // above do.
            conexion.Open();
            return conexion;
        }

        private static string Leer(MySql.Data.MySqlClient.MySqlConnection conexion, string sql, string uuid)
        {
            using (var comando = conexion.CreateCommand())
            {
                comando.CommandText = sql;
                comando.Parameters.AddWithValue("@uuid", uuid);
                // Convert.ToString gives an empty string for both null and DBNull, so a missing
                // row shows as an empty value in the assert rather than as an exception.
                return System.Convert.ToString(comando.ExecuteScalar());
            }
        }
    }
}
