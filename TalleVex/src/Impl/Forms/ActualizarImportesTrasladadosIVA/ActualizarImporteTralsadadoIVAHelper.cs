/*
 * Updates the transferred IVA amounts of stored comprobantes, with an awaited variant and a
 * blocking variant that follow the same steps. Each variant loads the comprobantes returned by
 * ComprobanteService.findAllVersionFullAsync for the version string "3.2". It then passes them one
 * at a time to ActualizarDesgloceImpuestosTrasladados.actualizarImportesTrasladados, while a
 * DoWorkerFormInfoCarga progress window shows a running count. The service and the updater are
 * built per call from the connection and configuration stored by the constructor. Any exception
 * stops the progress window and is logged at info level without being rethrown, so the caller sees
 * failure only through the log.
 */
using Common.Loggin;
using Common.src.Enum;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Utilerias.Worker;
using Negocio.Servicio;
using Negocio.src.Servicio.Helpers;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using static Negocio.src.Servicio.Helpers.ActualizarDesgloceImpuestosTrasladados;

namespace TalleVex.src.Impl.Forms.ActualizarImportesTrasladadosIVA
{
    public class ActualizarImporteTralsadadoIVAHelper : IActualizarImporteTralsadadoIVAHelper
    {
        /// <summary>
        /// Stored as given, with no null check, and passed to both services that each update call
        /// creates.
        /// </summary>
        private readonly IDbConnection connection;
        private readonly Common.src.Model.Configuraciones.Configuracion configuracion;

        public ActualizarImporteTralsadadoIVAHelper(IDbConnection connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            this.connection = connection;
            this.configuracion = configuracion;
        }

        public async Task actualizarAsync()
        {
            // Created before the try so the catch can call stopThread on it. Its thread is started
            // only once there is at least one comprobante.
            DoWorkerFormInfoCarga doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);

            try
            {
                ComprobanteService comprobanteService = new ComprobanteService(
                   connection, configuracion);

                IActualizarDesgloceImpuestosTrasladados actualizar = 
                    new ActualizarDesgloceImpuestosTrasladados(connection, configuracion);

                // The resulting sequence is enumerated twice, once by Count() and once by the
                // foreach.
                var comprobantes = await comprobanteService.findAllVersionFullAsync("3.2");
                var total = comprobantes.Count();

                // With zero comprobantes nothing is shown: no progress window and no confirmation.
                if (total > 0)
                {
                    doWorker.startThread();
                    doWorker.Mensaje = "Se actualizarán los importes trasladados IVA a Exento, 0, 8% y 16% de la versión 3.3 y 4.0";
                    // count starts at 1 and is written after each update, so with 3 comprobantes
                    // the messages read "1 - 3", "2 - 3", "3 - 3".
                    int count = 1;

                    foreach (var comprobante in comprobantes)
                    {
                        // Updates run one at a time in order. The first failure skips the
                        // remaining comprobantes and the confirmation, and goes to the catch.
                        await actualizar.actualizarImportesTrasladados(comprobante);
                        doWorker.Mensaje = $"Actualizando {count} - {total}";
                        count++;
                    }

                    doWorker.stopThread();
                    FormNotificacionConsulta.confirmacionForm(
                        "Se actualizarón los importes trasladados IVA de la versión 3.3 y 4.0");
                }
            }
            catch (Exception)
            {
                // Also reached when the query itself failed, before startThread was ever called.
                doWorker.stopThread();
                LoggerService.LogInfo("Error en actualizar los importes trasladados IVA 3.3 y 4.0");
            }
        }

        /// <summary>
        /// Blocking twin of actualizarAsync. .Result and .Wait() hold the calling thread until each
        /// task finishes. A failure arrives wrapped in an AggregateException, which the catch
        /// handles in the same way.
        /// </summary>
        public void actualizar()
        {
            DoWorkerFormInfoCarga doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);

            try
            {
                ComprobanteService comprobanteService = new ComprobanteService(
                   connection, configuracion);

                IActualizarDesgloceImpuestosTrasladados actualizar =
                    new ActualizarDesgloceImpuestosTrasladados(connection, configuracion);

                var comprobantes = comprobanteService.findAllVersionFullAsync("3.2").Result;
                var total = comprobantes.Count();

                if (total > 0)
                {
                    doWorker.startThread();
                    doWorker.Mensaje = "Se actualizarán los importes trasladados IVA a Exento, 0, 8% y 16% de la versión 3.3 y 4.0";
                    int count = 1;

                    foreach (var comprobante in comprobantes)
                    {
                        actualizar.actualizarImportesTrasladados(comprobante).Wait();
                        doWorker.Mensaje = $"Actualizando {count} - {total}";
                        count++;
                    }

                    doWorker.stopThread();
                    FormNotificacionConsulta.confirmacionForm(
                        "Se actualizarón los importes trasladados IVA de la versión 3.3 y 4.0");
                }
            }
            catch (Exception)
            {
                doWorker.stopThread();
                LoggerService.LogInfo("Error en actualizar los importes trasladados IVA 3.3 y 4.0");
            }
        }
    }
}
