using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Parametros;
using global::TalleVex.src.Formularios.Notificacion;
using global::TalleVex.src.Impl.Status;
using MySql.Data.MySqlClient;
using Negocio;
using Negocio.src.Servicio.StatusSAT;
using Tests.ConsolaCSReporter;
using Tests.Negocio;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class StatusSATViewModelTests
    {
        private const string Cancelado = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ConsultaResponse xmlns=\"http://tempuri.org/\"><ConsultaResult xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><a:CodigoEstatus>S - Comprobante obtenido satisfactoriamente.</a:CodigoEstatus><a:EsCancelable>Cancelable sin aceptación</a:EsCancelable><a:Estado>Cancelado</a:Estado><a:EstatusCancelacion>Cancelado sin aceptación</a:EstatusCancelacion></ConsultaResult></ConsultaResponse></s:Body></s:Envelope>";

        /// <summary>
        /// The SAT listing's status check of the whole filtered list: each stored CFDI is asked of
        /// the SAT status service, the answer is saved in the listing and invoice tables and the
        /// summary counts the CFDIs that became cancelled.
        /// </summary>
        [Fact]
        public void ChecksTheListingAndSavesTheNewStatus()
        {
            string mensaje;
            using (var conexion = Verificar("estatus_listado_sat", ProcesarAutomaticoTests.Cfdi40, out mensaje))
            {
                Assert.Equal("CANCELADO|CANCELADO", Leer(conexion, "SELECT CONCAT(s.Status, '|', c.Status) FROM cfdi_sat s JOIN Comprobantes c ON c.UUID = s.UUID WHERE s.UUID = @uuid"));
            }
            Assert.Contains("Nuevos comprobantes cancelados: 1", mensaje);
        }

        /// <summary>
        /// An invoice paid in instalments (PPD) is followed on the payments reception screen: when
        /// the check cancels it, its payments row is cancelled too and is not set back to the
        /// status read before the check.
        /// </summary>
        [Fact]
        public void ACancelledPpdInvoiceIsCancelledInThePayments()
        {
            string ppd = ProcesarAutomaticoTests.Cfdi40.Replace("FormaPago=\"03\"", "FormaPago=\"99\"").Replace("MetodoPago=\"PUE\"", "MetodoPago=\"PPD\"");
            string mensaje;
            using (var conexion = Verificar("estatus_listado_ppd", ppd, out mensaje))
            {
                Assert.Equal("CANCELADO", Leer(conexion, "SELECT Status FROM ComprobantesPagos WHERE UUID = @uuid"));
            }
        }

        /// <summary>
        /// The same check in its asynchronous form (the screen's verificarAsync), on a PPD invoice
        /// whose payments row has no status yet, as the local import leaves it: the payments row
        /// is cancelled and not set to the SAT listing's status read before the check.
        /// </summary>
        [Fact]
        public void TheAsyncCheckCancelsAPpdInvoiceInThePayments()
        {
            const string baseDatos = "estatus_listado_ppd_async";
            string ppd = ProcesarAutomaticoTests.Cfdi40.Replace("FormaPago=\"03\"", "FormaPago=\"99\"").Replace("MetodoPago=\"PUE\"", "MetodoPago=\"PPD\"");
            using (var conexion = ProcesarAutomaticoTests.Importar(baseDatos, ProcesarAutomaticoTests.Uuid, ppd))
            using (SatListener sat = new SatListener((accion, cuerpo) => Cancelado))
            {
                Leer(conexion, "UPDATE ComprobantesPagos SET Status = '' WHERE UUID = @uuid");
                System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    var startup = new Startup(Path.Combine(Path.GetTempPath(), baseDatos, "Config"));
                    startup.init();
                    var servicio = new StatusSATService();
                    var parametros = new ParametrosConsultaModel { rfcEmisor = "EKU9003173C9", rfcReceptor = "XAXX010101000", uuid = ProcesarAutomaticoTests.Uuid, total = "1160.00" };
                    bool isStatus = servicio.findAsync(parametros).Result;
                    servicio.saveSATAsync(startup.getConnection(), ProcesarAutomaticoTests.Uuid, isStatus, Startup.Configuracion, servicio.getMetadataEstatusdAsync(parametros).Result).Wait();
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }
                Assert.Equal("CANCELADO", Leer(conexion, "SELECT Status FROM ComprobantesPagos WHERE UUID = @uuid"));
            }
        }

        /// <summary>
        /// Imports the CFDI as VIGENTE, then runs the SAT listing's check of every listed CFDI
        /// with the SAT status service answering Cancelado; the summary dialog is read and closed
        /// as a user would.
        /// </summary>
        private static MySqlConnection Verificar(string baseDatos, string xml, out string mensaje)
        {
            string leido = null;
            var conexion = ProcesarAutomaticoTests.Importar(baseDatos, ProcesarAutomaticoTests.Uuid, xml);
            using (SatListener sat = new SatListener((accion, cuerpo) => Cancelado))
            using (var cierre = new Timer { Interval = 200 })
            {
                cierre.Tick += (s, e) =>
                {
                    foreach (FormNotificacionConsulta dialogo in Application.OpenForms.OfType<FormNotificacionConsulta>().ToList())
                    {
                        leido = dialogo.Controls.Find("lbMensaje", true).Single().Text;
                        dialogo.Close();
                    }
                };
                cierre.Start();
                System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    var startup = new Startup(Path.Combine(Path.GetTempPath(), baseDatos, "Config"));
                    startup.init();
                    new StatusSATViewModel(new ParametrosEstatus(), startup.getConnection(), new ParametrosBusquedaSQL { RFCEmpresa = "EKU9003173C9" })
                        .checkTipoBusquedaStatus(TipoBusquedaStatusView.Todos);
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }
            }
            mensaje = leido;
            return conexion;
        }

        private static string Leer(MySqlConnection conexion, string sql)
        {
            using (var comando = conexion.CreateCommand())
            {
                comando.CommandText = sql;
                comando.Parameters.AddWithValue("@uuid", ProcesarAutomaticoTests.Uuid);
                return System.Convert.ToString(comando.ExecuteScalar());
            }
        }
    }
}
