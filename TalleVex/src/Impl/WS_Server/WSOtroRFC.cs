/*
 * Runs an RFC-based web-service download. It runs once with the parameters as given, or once per
 * entry of BusquedaRFCs, writing each entry into BusquedaRFC first. Each run goes through query,
 * progress polling, decompression and processing of the extracted XML paths, all sharing one
 * WSConsultaRFCService instance. After each run, that run's ProcesarImpl counts are added into a
 * ResumenDescargaTotal kept for the object's lifetime, and _procesarImpl is cleared. Failures
 * inside a run are logged and swallowed, so one bad RFC does not stop the others. init and
 * initAsync follow the same steps, blocking or awaited.
 */
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using TalleVex.src.Impl.WS_Server;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.WS_CS;
using Negocio.src.Servicio.WS_CS.Consulta;
using System;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl.WS_Server
{
    public class WSOtroRFC : ITipoConsultaWS
    {
        private DoWorkerFormInfoCarga doWorker;
        /// <summary>
        /// Accumulates over every run and every init call on this instance.
        /// </summary>
        private ResumenDescargaTotal _resumenDescargaTotal;
        private IWSConsultarService _consultaService;
        private string _uuid;
        /// <summary>
        /// Assigned only when a run reaches the processing step, and set back to null by
        /// addResumentTotal after each run.
        /// </summary>
        private IProcesarImpl _procesarImpl;

        public WSOtroRFC()
        {
            doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            _consultaService = new WSConsultaRFCService();
            _resumenDescargaTotal = new ResumenDescargaTotal();
        }

        /// <summary>
        /// Only the null checks throw to the caller. Per-run errors are caught inside busqueda.
        /// </summary>
        public void init(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS == null)
            {
                throw new ArgumentNullException("Los parametos de consulta no están declarados.");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("La conexión a la base de datos no esta establecida");
            }

            LoggerService.LogInfo("Consulta por RFC WS-CS", tipoLog: TipoLog.LOG_INFO);

            // A non-null list, even an empty one, takes this path. With zero entries no query runs
            // and the totals stay unchanged.
            if (consultaParametrosCS.BusquedaRFCs != null)
            {
                int total = consultaParametrosCS.BusquedaRFCs.Count;

                LoggerService.LogInfo("Se inicio la búsqueda por rfcs", tipoLog: TipoLog.LOG_INFO);
                LoggerService.LogInfo(string.Format("Total rfcs a buscar: {0}", total), tipoLog: TipoLog.LOG_INFO);

                int count = 1;

                foreach (string rfc in consultaParametrosCS.BusquedaRFCs)
                {
                    // For the second of three RFCs the message reads "RFC: <rfc> | N°: 2 de 3". It
                    // is logged and also passed to the query and progress steps.
                    string mensaje = "RFC: " + rfc + " | N°: " + count.ToString() + " de " + total.ToString();
                    LoggerService.LogInfo(mensaje, tipoLog: TipoLog.LOG_INFO);

                    // Overwrites BusquedaRFC on the caller's parameters object, so after the loop
                    // it holds the last RFC in the list.
                    consultaParametrosCS.BusquedaRFC = rfc;
                    busqueda(consultaParametrosCS, connection, mensaje);

                    addResumentTotal();
                    // count advances whether or not the run succeeded, because busqueda swallows
                    // its own errors.
                    count++;
                }
            }
            else
            {
                // Without a list, the parameters run once as supplied, with no progress message.
                busqueda(consultaParametrosCS, connection);
                addResumentTotal();
            }
        }

        /// <summary>
        /// Same branching as init with each run awaited. RFCs are processed one after another.
        /// </summary>
        public async Task initAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS == null)
            {
                throw new ArgumentNullException("Los parametos de consulta no están declarados.");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("La conexión a la base de datos no esta establecida");
            }

            LoggerService.LogInfo("Consulta por RFC WS-CS", tipoLog: TipoLog.LOG_INFO);

            if (consultaParametrosCS.BusquedaRFCs != null)
            {
                int total = consultaParametrosCS.BusquedaRFCs.Count;

                LoggerService.LogInfo("Se inicio la búsqueda por rfcs", tipoLog: TipoLog.LOG_INFO);
                LoggerService.LogInfo(string.Format("Total rfcs a buscar: {0}", total), tipoLog: TipoLog.LOG_INFO);

                int count = 1;

                foreach (string rfc in consultaParametrosCS.BusquedaRFCs)
                {
                    string mensaje = "RFC: " + rfc + " | N°: " + count.ToString() + " de " + total.ToString();
                    LoggerService.LogInfo(mensaje, tipoLog: TipoLog.LOG_INFO);

                    consultaParametrosCS.BusquedaRFC = rfc;
                    await busquedaAsync(consultaParametrosCS, connection, mensaje);

                    addResumentTotal();
                    count++;
                }
            }
            else
            {
                await busquedaAsync(consultaParametrosCS, connection);
                addResumentTotal();
            }
        }

        /// <summary>
        /// Pipeline for one RFC. mensaje goes to both ConsultarImpl and ProgresoImpl. Any exception
        /// is logged at info level with the current RFC and swallowed. If the failure happens
        /// before ProcesarImpl is built, _procesarImpl stays null and addResumentTotal adds
        /// nothing.
        /// </summary>
        private void busqueda(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection, string mensaje = null)
        {
            try
            {
                IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje);
                consultaImpl.consultar();

                // Read from the shared service right after the query and passed to procesar as the
                // query identifier.
                string uuid = _consultaService.getFolio();
                LoggerService.LogInfo("UUID consulta: " + uuid);

                IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, mensaje);
                progresoImpl.progreso();

                IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
                descomprimirImpl.descomprimir();


                _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Privado);

                _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(),
                              consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos);
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo("Error en procesar el RFC: " + consultaParametrosCS.BusquedaRFC);
                LoggerService.LogInfo("Suceso: " + ex.Message);
            }
        }

        /// <summary>
        /// Awaited form of busqueda, with the same steps and the same handling of errors.
        /// </summary>
        private async Task busquedaAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection, string mensaje = null)
        {
            try
            {
                IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje);
                await consultaImpl.consultarAsync();

                string uuid = _consultaService.getFolio();
                LoggerService.LogInfo("UUID consulta: " + uuid);

                IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, mensaje);
                await progresoImpl.progresoAsync();

                IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
                await descomprimirImpl.descomprimirAsync();

                _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Privado);

                await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(),
                              consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos);
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo("Error en procesar el RFC: " + consultaParametrosCS.BusquedaRFC);
                LoggerService.LogInfo("Suceso: " + ex.Message);
            }
        }

        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            return _resumenDescargaTotal;
        }

        /// <summary>
        /// Always returns an empty string. This mode does not keep a query identifier.
        /// </summary>
        public string getUUIDConsulta()
        {
            return "";
        }

        /// <summary>
        /// The null check matters because a run that failed early leaves _procesarImpl null.
        /// Clearing it afterwards keeps one run's summary from being added a second time after a
        /// later run fails.
        /// </summary>
        private void addResumentTotal()
        {
            if (_procesarImpl != null && _procesarImpl.getResumenDesgarTotal() != null)
            {
                _resumenDescargaTotal.addCountCancelado(_procesarImpl.getResumenDesgarTotal().Cancelados);
                _resumenDescargaTotal.addCountIngreso(_procesarImpl.getResumenDesgarTotal().Ingresos);
                _resumenDescargaTotal.addCountEgreso(_procesarImpl.getResumenDesgarTotal().Egresos);
                _resumenDescargaTotal.addCountPago(_procesarImpl.getResumenDesgarTotal().Pagos);
                _resumenDescargaTotal.addCountNomina(_procesarImpl.getResumenDesgarTotal().Nominas);
                _resumenDescargaTotal.addCountTraslado(_procesarImpl.getResumenDesgarTotal().Traslados);
            }

            _procesarImpl = null;
        }
    }
}
