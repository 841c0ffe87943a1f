using System.IO;
using Common.src.Model.ParametrosAutomatico;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Servicio.ProcesarAutomatico;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.Consola016
{
    public class ProcesarAutomaticoTests
    {
        private const string Uuid = "5FB2822E-396D-4725-8521-CDC4BDD20CCF";

        private const string Cfdi40 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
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

        private const string Vigente = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ConsultaResponse xmlns=\"http://tempuri.org/\"><ConsultaResult xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><a:CodigoEstatus>S - Comprobante obtenido satisfactoriamente.</a:CodigoEstatus><a:EsCancelable>Cancelable sin aceptación</a:EsCancelable><a:Estado>Vigente</a:Estado><a:EstatusCancelacion></a:EstatusCancelacion></ConsultaResult></ConsultaResponse></s:Body></s:Envelope>";

        /// <summary>
        /// Console 016's job as Program joins it: Startup connects (settings file, schema), then
        /// ProcesarAtomaticoService imports the CFDI 4.0 XML of the folder named by the JSON
        /// argument into the SAT listing and the invoice tables.
        /// </summary>
        [Fact]
        public void ImportsTheXmlsOfTheFolderIntoTheDatabase()
        {
            TestDatabase.Fresh("nimport_016");
            string raiz = Path.Combine(Path.GetTempPath(), "nimport_016");
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            string carpetaConfig = Path.Combine(raiz, "Config");
            string carpetaXML = Path.Combine(raiz, "XML");
            Directory.CreateDirectory(carpetaConfig);
            Directory.CreateDirectory(carpetaXML);
            File.WriteAllText(Path.Combine(carpetaXML, Uuid + ".xml"), Cfdi40);
            File.WriteAllText(Path.Combine(carpetaConfig, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n" +
                "  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n" +
                "  Port: \"3306\"\n" +
                "  Database: nimport_016\n" +
                $"  User: {TestDatabase.User}\n" +
                $"  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n");

            using (SatListener sat = new SatListener((accion, cuerpo) => Vigente))
            {
                System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    var startup = new Startup(carpetaConfig);
                    startup.init();
                    var parametros = Newtonsoft.Json.JsonConvert.DeserializeObject<ParametrosAutomatico>(
                        "{\"rutaCarpeta\":" + Newtonsoft.Json.JsonConvert.ToString(carpetaXML) + ",\"ListaEmpresa\":[\"EKU9003173C9\"],\"isNuevaVersion\":\"false\"}");

                    new ProcesarAtomaticoService(startup.getConnection(), Startup.Configuracion, parametros).procesarAsync().Wait();
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }
            }

            using (var conexion = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database=nimport_016;Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
            {
                conexion.Open();
                Assert.Equal("EMITIDA|VIGENTE|2", Leer(conexion, "SELECT CONCAT(Movimiento, '|', Status, '|', Origen) FROM cfdi_sat WHERE UUID = @uuid"));
                Assert.Equal("1160.00", Leer(conexion, "SELECT CAST(Total AS DECIMAL(12,2)) FROM Comprobantes WHERE UUID = @uuid"));
                Assert.Equal("1", Leer(conexion, "SELECT COUNT(*) FROM Conceptos WHERE UUID = @uuid"));
            }
        }

        private static string Leer(MySql.Data.MySqlClient.MySqlConnection conexion, string sql)
        {
            using (var comando = conexion.CreateCommand())
            {
                comando.CommandText = sql;
                comando.Parameters.AddWithValue("@uuid", Uuid);
                return System.Convert.ToString(comando.ExecuteScalar());
            }
        }
    }
}
