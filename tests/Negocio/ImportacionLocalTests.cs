/*
 * Imports one CFDI 4.0 XML file as a local, issued document through WSProcesarService and then
 * queries MySQL directly to confirm the stored rows. The test writes the file and a configuration
 * file into a temp folder, starts Startup on that folder, and fills ParametrosManagerCSReporter
 * through its add calls. The final query joins the local listing table to Comprobantes, so it
 * passes only if both tables got a row for the UUID.
 */
using System.IO;
using Common.src.Enum;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Builder;
using Negocio.src.Servicio.WS_CS;
using Tests.ConsolaCSReporter;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class ImportacionLocalTests
    {
        /// <summary>
        /// A local XML file handed to the processing service under the local listing: the service
        /// parses it and CSReporterManager routes it (TipoProcedenciaFactory, local loaders) to
        /// LoadLocalManager, which stores the cfdi_local row and the invoice tables.
        /// </summary>
        [Fact]
        public void StoresALocalXmlInTheLocalListingAndTheInvoiceTables()
        {
            const string baseDatos = "implocal_importar";
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), baseDatos);
            Directory.CreateDirectory(raiz);
            string xml = Path.Combine(raiz, ProcesarAutomaticoTests.Uuid + ".xml");
            File.WriteAllText(xml, ProcesarAutomaticoTests.Cfdi40);
            // Unlike the export test, this configuration has no Storage section; the test only
            // needs the database settings.
            File.WriteAllText(Path.Combine(raiz, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n");
            var startup = new Startup(raiz);
            startup.init();

            // The parameters are filled one by one; connection and configuration come from the
            // Startup that was just started.
            var parametros = new ParametrosManagerCSReporter();
            parametros.addConnection(startup.getConnection());
            parametros.addPathXML(xml);
            parametros.addIsTipoListado("4");
            parametros.addTipoProcedencia(TipoProcedencia.LISTADO_LOCAL);
            parametros.addTipoOrigenInformacion(TipoDatoInformacion.XML);
            parametros.addConfiguracion(Startup.Configuracion);
            // The movement given here is stored with the row and expected back as EMITIDA in the
            // query below.
            parametros.addMovimiendo("EMITIDA");
            Assert.True(new WSProcesarService().procesar(parametros));

            // A separate connection built from the same test settings reads the rows directly,
            // without going through the application's code.
            using (var conexion = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database={baseDatos};Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
            using (var comando = conexion.CreateCommand())
            {
                conexion.Open();
                // Joins on UUID and concatenates three values so that one ExecuteScalar checks
                // them together. The cast to DECIMAL(12,2) makes the total read as 1160.00 with
                // two decimals.
                comando.CommandText = "SELECT CONCAT(l.RFC_Emisor, '|', l.Movimiento, '|', CAST(c.Total AS DECIMAL(12,2))) FROM cfdi_local l JOIN Comprobantes c ON c.UUID = l.UUID WHERE l.UUID = @uuid";
                comando.Parameters.AddWithValue("@uuid", ProcesarAutomaticoTests.Uuid);
                // If no row is found, ExecuteScalar returns null, which Convert.ToString turns
                // into an empty string, so the test fails on equality instead of throwing.
                Assert.Equal("EKU9003173C9|EMITIDA|1160.00", System.Convert.ToString(comando.ExecuteScalar()));
            }
        }
    }
}
