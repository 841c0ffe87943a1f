using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Parametros;
using global::TalleVex.src.Formularios.Notificacion;
using global::TalleVex.src.Impl.Status;
using Negocio;
using Tests.Consola016;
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
            string mensaje = null;
            using (var conexion = ProcesarAutomaticoTests.Importar("estatus_listado_sat", ProcesarAutomaticoTests.Uuid, ProcesarAutomaticoTests.Cfdi40))
            using (SatListener sat = new SatListener((accion, cuerpo) => Cancelado))
            using (var cierre = new Timer { Interval = 200 })
            {
                // The summary is a modal dialog: read it and close it as a user would.
                cierre.Tick += (s, e) =>
                {
                    foreach (FormNotificacionConsulta dialogo in Application.OpenForms.OfType<FormNotificacionConsulta>().ToList())
                    {
                        mensaje = dialogo.Controls.Find("lbMensaje", true).Single().Text;
                        dialogo.Close();
                    }
                };
                cierre.Start();
                System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    var startup = new Startup(Path.Combine(Path.GetTempPath(), "estatus_listado_sat", "Config"));
                    startup.init();
                    new StatusSATViewModel(new ParametrosEstatus(), startup.getConnection(), new ParametrosBusquedaSQL { RFCEmpresa = "EKU9003173C9" })
                        .checkTipoBusquedaStatus(TipoBusquedaStatusView.Todos);
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }

                using (var comando = conexion.CreateCommand())
                {
                    comando.CommandText = "SELECT CONCAT(s.Status, '|', c.Status) FROM cfdi_sat s JOIN Comprobantes c ON c.UUID = s.UUID WHERE s.UUID = @uuid";
                    comando.Parameters.AddWithValue("@uuid", ProcesarAutomaticoTests.Uuid);
                    Assert.Equal("CANCELADO|CANCELADO", System.Convert.ToString(comando.ExecuteScalar()));
                }
            }
            Assert.Contains("Nuevos comprobantes cancelados: 1", mensaje);
        }
    }
}
