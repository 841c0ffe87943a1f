/*
 * Runs the web service query for one or more RFCs. When a list of RFCs is given, each one is
 * placed in the parameters and searched in turn; otherwise a single search runs with the
 * parameters as they stand. A search goes through query, progress polling, saving a record,
 * decompression, XML processing and accounting. All these stages share one IWSConsultarService,
 * which carries the query folio, status and result count between them. After each search, the
 * processing and accounting counts are added into one ResumenDescargaTotal and the per-search
 * objects are cleared. Errors inside a search are logged and swallowed, so the remaining RFCs
 * still run.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Certificados;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Certificados;
using Negocio.src.Contratos;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Servicio.WS_CS;
using Negocio.src.Servicio.WS_CS.Consulta;
using Common.src.Model;
using TalleVex.src.Impl.ConsumirWS.Contabilizar;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using TalleVex.src.Utilerias.Worker;
using System.Windows.Forms;
using Common.src.Utilerias;

namespace TalleVex.src.Impl.WS_CS
{
    /// <summary>
    /// The service and the summary live for the whole instance, while the processing and accounting
    /// objects are set during a search and cleared after its totals are read.
    /// </summary>
    public class WSCSRFC : ITipoConsultaWS
    {
        private DoWorkerFormInfoCarga doWorker;
        /// <summary>
        /// Shared by every stage of a search; the folio, status and result total are read from it
        /// only after the query and progress stages have returned.
        /// </summary>
        private IWSConsultarService _consultaService;
        private IProcesarImpl _procesarImpl;
        /// <summary>
        /// Totals accumulate across every RFC searched and across repeated init calls, because
        /// nothing resets them.
        /// </summary>
        private ResumenDescargaTotal _resumenDescargaTotal;
        private IContabilizar _contabilizar;

        public WSCSRFC()
        {
            doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            _consultaService = new WSConsultaRFCService();
            _resumenDescargaTotal = new ResumenDescargaTotal();
        }

        /// <summary>
        /// A null argument throws before anything is logged. Exceptions raised inside busqueda are
        /// caught there, so one failing RFC does not stop the loop.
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

            LoggerService.LogInfo("Consulta por RFC WS-CS", TipoLog.LOG_INFO);

            // When the list is null, a single search runs using whatever BusquedaRFC the caller
            // already set, and no progress message is passed.
            if (consultaParametrosCS.BusquedaRFCs != null)
            {
                int total = consultaParametrosCS.BusquedaRFCs.Count;
                LoggerService.LogInfo("Se inicio la búsqueda por rfcs", TipoLog.LOG_INFO);
                LoggerService.LogInfo($"Total rfcs a buscar: {total}", TipoLog.LOG_INFO);
                int count = 1;
                foreach (string rfc in consultaParametrosCS.BusquedaRFCs)
                {
                    // Example: the second of five RFCs produces "RFC: <rfc> | N°: 2 de 5". This
                    // text is logged and passed down to the query and progress stages.
                    string mensaje = "RFC: " + rfc + " | N°: " + count.ToString() + " de " + total.ToString();
                    LoggerService.LogInfo(mensaje, TipoLog.LOG_INFO);
                    // The shared parameters are rewritten for each RFC, so after the loop
                    // BusquedaRFC holds the last one.
                    consultaParametrosCS.BusquedaRFC = rfc;
                    busqueda(consultaParametrosCS, connection, mensaje);
                    // Totals are summed after every search, failed or not. The reset inside
                    // addResumentTotal keeps a search that failed before processing from re-adding
                    // the previous RFC's counts.
                    addResumentTotal();
                    count += 1;

                }
            }
            else
            {
                busqueda(consultaParametrosCS, connection);
                addResumentTotal();
            }
        }

        /// <summary>
        /// Async version of init; each RFC's search is awaited before the next one starts, so RFCs
        /// are still handled one at a time.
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

            LoggerService.LogInfo("Consulta por RFC WS-CS", TipoLog.LOG_INFO);

            if (consultaParametrosCS.BusquedaRFCs != null)
            {
                int total = consultaParametrosCS.BusquedaRFCs.Count;
                LoggerService.LogInfo("Se inicio la búsqueda por rfcs", TipoLog.LOG_INFO);
                LoggerService.LogInfo($"Total rfcs a buscar: {total}", TipoLog.LOG_INFO);
                int count = 1;
                foreach (string rfc in consultaParametrosCS.BusquedaRFCs)
                {
                    string mensaje = "RFC: " + rfc + " | N°: " + count.ToString() + " de " + total.ToString();
                    LoggerService.LogInfo(mensaje, TipoLog.LOG_INFO);
                    consultaParametrosCS.BusquedaRFC = rfc;
                    await busquedaAsync(consultaParametrosCS, connection, mensaje);
                    addResumentTotal();
                    count += 1;

                }
            }
            else
            {
                // As in init, without a list a single search runs with the caller's BusquedaRFC
                // and no message.
                await busquedaAsync(consultaParametrosCS, connection);
                addResumentTotal();
            }
        }

        /// <summary>
        /// Runs the full chain of stages for the RFC currently held in consultaParametrosCS. Any
        /// exception is logged at info level with that RFC and its message, and is not rethrown.
        /// </summary>
        private void busqueda(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection, string? mensaje = null)
        {
            try
            {
                IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje);
                consultaImpl.consultar();
                string uuid = _consultaService.getFolio();
                LoggerService.LogInfo($"UUID consulta: {uuid}", TipoLog.LOG_INFO);

                // Unlike the folio flow, the progress stage here also receives the message.
                IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, mensaje);
                progresoImpl.progreso();

                string statusConsulta = _consultaService.getStatus();
                int totalEncontrado = _consultaService.getTotalResultados();

                // All dates take the current time, and the description marks the record as an RFC
                // search.
                ConsultaWSSATModel consultaDatos = new()
                {
                    RFCSolicitante = consultaParametrosCS.SATCredenciales.Usuario.RFC_,
                    FechaInicio = DateTime.Now,
                    FechaFinal = DateTime.Now,
                    FechaProcesado = DateTime.Now,
                    TipoSolicitud = consultaParametrosCS.Tipo.ToString(),
                    EstadoComprobante = consultaParametrosCS.Status.ToString(),
                    TipoConsulta = TipoCredencial.CIEC.ToString(),
                    TotalCFDIS = totalEncontrado,
                    Tipo = consultaParametrosCS.TipoDatoConsulta,
                    Estatus = statusConsulta,
                    UUID = uuid,
                    Descripcion = "Búsqueda por RFC"
                };
                ConsultasWSSATService _consultaServiceCIEC = new(connection, consultaParametrosCS.Configuracion);
                _consultaServiceCIEC.add(consultaDatos);

                IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
                descomprimirImpl.descomprimir();

                // _procesarImpl is assigned before processing runs. If procesar or the accounting
                // call throws, addResumentTotal still sees this instance and adds its counts.
                _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Gateway_CS);
                // In this flow, the metadata flag comes from the parameters' IsMetadata.
                _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, uuid, consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos, consultaParametrosCS);

                // _contabilizar is also assigned before send, so a failed send still leaves an
                // object that addResumentTotal queries.
                _contabilizar = new ContabilizarImpl();
                _contabilizar.send(consultaParametrosCS.TipoDescargaWS, uuid, consultaParametrosCS.CSCredenciales.Usuario.RFC_, consultaParametrosCS.CSCredenciales.Password, consultaImpl.getIdContratacion(), consultaParametrosCS.TOKEN, consultaParametrosCS.Configuracion);
            }
            catch (Exception ex)
            {
                LoggerService.LogInfo($"Error en procesar el RFC: {consultaParametrosCS.BusquedaRFC}", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Suceso: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Async copy of busqueda. The stage order is the same, and each stage is awaited before
        /// the shared service is read.
        /// </summary>
        private async Task busquedaAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection, string? mensaje = null)
        {
            try
            {
                IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje);
                await consultaImpl.consultarAsync();
                string folio = _consultaService.getFolio();
                LoggerService.LogInfo($"UUID consulta: {folio}", TipoLog.LOG_INFO);

                IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, mensaje);
                await progresoImpl.progresoAsync();

                string statusConsulta = _consultaService.getStatus();
                int totalEncontrado = _consultaService.getTotalResultados();

                ConsultaWSSATModel consultaDatos = new()
                {
                    RFCSolicitante = consultaParametrosCS.SATCredenciales.Usuario.RFC_,
                    FechaInicio = DateTime.Now,
                    FechaFinal = DateTime.Now,
                    FechaProcesado = DateTime.Now,
                    TipoSolicitud = consultaParametrosCS.Tipo.ToString(),
                    EstadoComprobante = consultaParametrosCS.Status.ToString(),
                    TipoConsulta = TipoCredencial.CIEC.ToString(),
                    TotalCFDIS = totalEncontrado,
                    Tipo = consultaParametrosCS.TipoDatoConsulta,
                    Estatus = statusConsulta,
                    UUID = folio,
                    Descripcion = "Búsqueda por RFC"
                };
                ConsultasWSSATService _consultaServiceCIEC = new(connection, consultaParametrosCS.Configuracion);
                _consultaServiceCIEC.add(consultaDatos);

                IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
                await descomprimirImpl.descomprimirAsync();

                _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Gateway_CS);
                // As in busqueda, the metadata flag follows IsMetadata and processing starts only
                // after decompression has been awaited.
                await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, folio, consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos, consultaParametrosCS);

                _contabilizar = new ContabilizarImpl();
                await _contabilizar.sendAsync(consultaParametrosCS.TipoDescargaWS, folio, consultaParametrosCS.CSCredenciales.Usuario.RFC_, consultaParametrosCS.CSCredenciales.Password, consultaImpl.getIdContratacion(), consultaParametrosCS.TOKEN, consultaParametrosCS.Configuracion);
            }
            catch (Exception ex)
            {
                // Failures are logged at info level with the RFC and message and are not rethrown,
                // so initAsync continues with the next RFC.
                LoggerService.LogInfo($"Error en procesar el RFC: {consultaParametrosCS.BusquedaRFC}", TipoLog.LOG_INFO);
                LoggerService.LogInfo("Suceso: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Returns an empty string; each search's UUID is only logged and stored in its saved
        /// record.
        /// </summary>
        public string getUUIDConsulta()
        {
            return "";
        }

        /// <summary>
        /// Returns the live totals object, which keeps growing across searches and across repeated
        /// init calls.
        /// </summary>
        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            return _resumenDescargaTotal;
        }

        private void addResumentTotal()
        {
            // _procesarImpl is null if the last search failed before processing, so both
            // checks are needed before reading counts.
            if (_procesarImpl != null && _procesarImpl.getResumenDesgarTotal() != null)
            {
                _resumenDescargaTotal.addCountCancelado(_procesarImpl.getResumenDesgarTotal().Cancelados);
                _resumenDescargaTotal.addCountIngreso(_procesarImpl.getResumenDesgarTotal().Ingresos);
                _resumenDescargaTotal.addCountEgreso(_procesarImpl.getResumenDesgarTotal().Egresos);
                _resumenDescargaTotal.addCountPago(_procesarImpl.getResumenDesgarTotal().Pagos);
                _resumenDescargaTotal.addCountNomina(_procesarImpl.getResumenDesgarTotal().Nominas);
                _resumenDescargaTotal.addCountTraslado(_procesarImpl.getResumenDesgarTotal().Traslados);
                if (_contabilizar != null)
                {
                    int totalContabilizados = 0;
                    totalContabilizados = _contabilizar.getTotalContabilizados();
                    _resumenDescargaTotal.addTransacciones(totalContabilizados);
                }
            }
            // Clearing both fields after each read means that a later search that throws before
            // processing leaves them null, so the previous RFC's counts are not added a second
            // time.
            _procesarImpl = null;
            _contabilizar = null;
        }
    }
}
