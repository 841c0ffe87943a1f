/*
 * Runs the status-checking console's private parallel routine by reflection over CFDIs imported
 * into a test database. An environment variable points the SAT status client at a local listener
 * that answers every request with a Cancelado envelope. Each test first puts the connection and
 * configuration into the program's static fields, because the routine reads them from there
 * instead of taking them as arguments, then waits on the Task it returns. One test checks that
 * both stored statuses change; the other checks that a second company's CFDI is never sent to the
 * service.
 */
using Common.src.Model.Parametros;
using Negocio;
using System.Reflection;
using System.Threading.Tasks;
using Tests.ConsolaCSReporter;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.ConsolaVerificarEstatus
{
    public class VerificarEstatusAutomaticoTests
    {
        /// <summary>
        /// The fields and the method are looked up as non-public statics. If any of them became
        /// public or an instance member, GetField or GetMethod would return null and the test would
        /// fail with a NullReferenceException.
        /// </summary>
        private const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Static;

        /// <summary>
        /// The type is loaded by assembly-qualified name with throwOnError set, so a missing
        /// console assembly fails when this class is first used instead of giving null.
        /// </summary>
        private static readonly System.Type Programa = System.Type.GetType("ConsolaVerificarEstatus.Program, ConsolaVerificarEstatus", true);

        /// <summary>
        /// The envelope's Estado is Cancelado, which is the value the stored statuses must take
        /// after the run.
        /// </summary>
        private const string Cancelado = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ConsultaResponse xmlns=\"http://tempuri.org/\"><ConsultaResult xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><a:CodigoEstatus>S - Comprobante obtenido satisfactoriamente.</a:CodigoEstatus><a:EsCancelable>Cancelable sin aceptación</a:EsCancelable><a:Estado>Cancelado</a:Estado><a:EstatusCancelacion>Cancelado sin aceptación</a:EstatusCancelacion></ConsultaResult></ConsultaResponse></s:Body></s:Envelope>";

        /// <summary>
        /// Console 010's job as Program joins it, on a CFDI console 016 imported as VIGENTE: Startup
        /// connects again and Program's run takes the JSON search criteria (the run picked by
        /// TipoProcedenciaString, the configured number of workers); the SAT status service now
        /// answers Cancelado and the stored status follows.
        /// </summary>
        [Fact]
        public void UpdatesTheStoredStatusFromTheSatAnswer()
        {
            using (var conexion = ProcesarAutomaticoTests.Importar("estatus_010", ProcesarAutomaticoTests.Uuid, ProcesarAutomaticoTests.Cfdi40))
            using (SatListener sat = new SatListener((accion, cuerpo) => Cancelado))
            {
                // Points the status client at the listener. The finally block clears the setting
                // so later tests never reach this listener after it is disposed.
                System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    var startup = new Startup(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "estatus_010", "Config"));
                    startup.init();
                    var parametros = Newtonsoft.Json.JsonConvert.DeserializeObject<ParametrosBusquedaSQL>("{\"RFCEmpresa\":\"EKU9003173C9\"}");
                    // These must be set before the Invoke because the routine reads them. Static
                    // fields keep their values across tests in the same process, so each test sets
                    // them again.
                    Programa.GetField("_conexion", Privado).SetValue(null, startup.getConnection());
                    Programa.GetField("configuracion", Privado).SetValue(null, Startup.Configuracion);
                    ((Task)Programa.GetMethod("MainVerificarEstatusParallelo", Privado).Invoke(null, new object[] { parametros })).Wait();
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }

                using (var comando = conexion.CreateCommand())
                {
                    // Reads the SAT listing status and the voucher status as one value.
                    // CANCELADO|CANCELADO shows that both tables were updated, upper-cased from
                    // the service's Cancelado.
                    comando.CommandText = "SELECT CONCAT(s.Status, '|', c.Status) FROM cfdi_sat s JOIN Comprobantes c ON c.UUID = s.UUID WHERE s.UUID = @uuid";
                    comando.Parameters.AddWithValue("@uuid", ProcesarAutomaticoTests.Uuid);
                    Assert.Equal("CANCELADO|CANCELADO", System.Convert.ToString(comando.ExecuteScalar()));
                }
                // One imported CFDI means exactly one request to the service.
                Assert.Single(sat.Recibidos);
            }
        }

        /// <summary>
        /// Console 010 with RFCEmpresa, on the CFDIs of two companies (the default run over every
        /// origin): only the CFDIs that company issued or received are asked for.
        /// </summary>
        [Fact]
        public void RFCEmpresaLimitaLaVerificacionALosCFDIDeEsaEmpresa()
        {
            const string uuidOtra = "6C1A0000-0005-4000-8000-00000000C005";
            // The second company's CFDI is the first one with its UUID changed and every Rfc
            // attribute equal to EKU9003173C9 swapped, so only those attributes tell the two
            // apart.
            string otraEmpresa = ProcesarAutomaticoTests.Cfdi40.Replace(ProcesarAutomaticoTests.Uuid, uuidOtra).Replace(@"Rfc=""EKU9003173C9""", @"Rfc=""CCC030303CCC""");
            var startup = Importacion.Importar("seguimiento_010_empresa", new[] { "EKU9003173C9", "CCC030303CCC" },
                (ProcesarAutomaticoTests.Uuid, ProcesarAutomaticoTests.Cfdi40), (uuidOtra, otraEmpresa));
            using (SatListener sat = new SatListener((accion, cuerpo) => Cancelado))
            {
                System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    Programa.GetField("_conexion", Privado).SetValue(null, startup.getConnection());
                    Programa.GetField("configuracion", Privado).SetValue(null, Startup.Configuracion);
                    var parametros = Newtonsoft.Json.JsonConvert.DeserializeObject<ParametrosBusquedaSQL>("{\"RFCEmpresa\":\"EKU9003173C9\"}");
                    ((Task)Programa.GetMethod("MainVerificarEstatusParallelo", Privado).Invoke(null, new object[] { parametros })).Wait();
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }
                // Assert.Single fails if the other company's CFDI was also queried, and the one
                // request must carry the first company's UUID.
                Assert.Contains(ProcesarAutomaticoTests.Uuid, Assert.Single(sat.Recibidos).cuerpo);
            }
        }
    }
}
