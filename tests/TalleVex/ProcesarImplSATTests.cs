/*
 * Checks that ProcesarImplSAT.procesar stores a downloaded CFDI XML in cfdi_sat and Comprobantes
 * with its query id and movement. The test builds a fresh database and a temp folder holding the
 * XML and a configuration file. It starts a local SatListener that answers every status request
 * with one fixed reply, and points the status service at it through an environment variable.
 * Startup then reads the folder, procesar runs on its connection, and a separate MySQL connection
 * reads back the stored row. The variable is set before procesar runs and is cleared in a finally
 * block, even when procesar throws.
 */
using System.Collections.Generic;
using System.IO;
using Common.src.Utilerias.Security;
using global::TalleVex.src.Impl.ConsumirWS.Procesar;
using Negocio;
using Tests.ConsolaCSReporter;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>
    /// xUnit runs tests of one collection one after another, so these tests never overlap while
    /// they change process-wide environment variables and static configuration.
    /// </summary>
    [Collection("Pantalla")]
    public class ProcesarImplSATTests
    {
        /// <summary>
        /// The e.firma bulk download's last step (FormListadoWSSAT): each downloaded XML is stored
        /// in the SAT listing and the invoice tables, as a SAT web-service download of its query,
        /// issued or received as seen from the requesting company.
        /// </summary>
        [Fact]
        public void StoresTheDownloadedXmlsAsASatDownload()
        {
            // One name serves as the database, the temp folder and the Database entry of the
            // configuration.
            const string baseDatos = "desktop_fiel";
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), baseDatos);
            Directory.CreateDirectory(raiz);
            string xml = Path.Combine(raiz, ProcesarAutomaticoTests.Uuid + ".xml");
            File.WriteAllText(xml, ProcesarAutomaticoTests.Cfdi40);
            // The password is written encrypted with EncryptAESHelp. Startup(raiz) reads this file
            // from the same folder.
            File.WriteAllText(Path.Combine(raiz, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n");
            // The listener returns this reply whatever action and body it receives, so every
            // status lookup reports the CFDI as Vigente.
            string vigente = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ConsultaResponse xmlns=\"http://tempuri.org/\"><ConsultaResult xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\"><a:CodigoEstatus>S - Comprobante obtenido satisfactoriamente.</a:CodigoEstatus><a:EsCancelable>Cancelable sin aceptación</a:EsCancelable><a:Estado>Vigente</a:Estado><a:EstatusCancelacion></a:EstatusCancelacion></ConsultaResult></ConsultaResponse></s:Body></s:Envelope>";

            using (SatListener sat = new SatListener((accion, cuerpo) => vigente))
            {
                // This must be set before procesar runs so that status lookups reach the listener.
                System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    var startup = new Startup(raiz);
                    startup.init();
                    // The last argument becomes UUIDConsulta. The assertion below expects
                    // "SOLICITUD-1" there.
                    new ProcesarImplSAT("EKU9003173C9").procesar(startup.getConnection(), new List<string> { xml }, false, "SOLICITUD-1");
                }
                finally
                {
                    // Cleared so that later tests in the collection don't reach the listener after
                    // it is disposed.
                    System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }
            }

            using (var conexion = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database={baseDatos};Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
            using (var comando = conexion.CreateCommand())
            {
                conexion.Open();
                // The statement returns a single string. CAST makes a total of 1160 read
                // "1160.00". IFNULL turns a missing movement into the text NULL, so that case
                // fails with a visible value.
                comando.CommandText = "SELECT CONCAT(s.Origen, '|', s.UUIDConsulta, '|', CAST(c.Total AS DECIMAL(12,2)), '|', IFNULL(s.Movimiento, 'NULL')) FROM cfdi_sat s JOIN Comprobantes c ON c.UUID = s.UUID WHERE s.UUID = @uuid";
                comando.Parameters.AddWithValue("@uuid", ProcesarAutomaticoTests.Uuid);
                // EMITIDA follows from the given RFC being the XML's issuer, as the local import
                // test in ReportesMenuTests shows for the same Cfdi40.
                Assert.Equal("2|SOLICITUD-1|1160.00|EMITIDA", System.Convert.ToString(comando.ExecuteScalar()));
            }
        }
    }
}
