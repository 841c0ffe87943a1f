/*
 * Runs the WS_ISO query by RFC, once per entry in BusquedaRFCs, or once with the BusquedaRFC
 * already set when that list is null. Each search goes through query, progress wait, token
 * renewal, unpacking and processing into the database, using one shared consulta service that
 * carries the query folio between steps. A failing search is logged and skipped instead of thrown,
 * so the loop moves on to the next RFC. After each search, the counts of its processor, if one was
 * created, are added into a running summary the instance keeps.
 */
using Common.Enum;
using Common.src.Enum;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using Negocio.src.Models.Builders;
using System;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl.ConsumirWS.WS_ISO
{
    /// <summary>
    /// Clase para validar y procesar la busqueda por RFC del WS_ISO.
    /// </summary> 
    public class WSISORFC : ITipoConsultaWS
    {
        private Utilerias.Worker.DoWorkerFormInfoCarga doWorker;
        /// <summary>
        /// Shared by every step object and every RFC; the query step leaves the folio in it for
        /// getFolio to read.
        /// </summary>
        private Negocio.src.Servicio.WS_CS.IWSConsultarService _consultaService;
        /// <summary>
        /// Set to null at the start of each search and assigned only when processing begins, so
        /// addResumentTotal can tell whether the last search reached that step.
        /// </summary>
        private IProcesarImpl _procesarImpl;
        /// <summary>
        /// Created once and never reset, so it accumulates across all RFCs and across repeated init
        /// or initAsync calls on the same instance.
        /// </summary>
        private Common.src.Model.ResumenDescargaTotal _resumenDescargaTotal;
        private IContabilizar _contabilizar;
        /// <summary>
        /// Constructor de la clase que inicializa las instancias a utilizar.
        /// </summary> 
        public WSISORFC()
        {
            doWorker = new Utilerias.Worker.DoWorkerFormInfoCarga();
            _consultaService = new Negocio.src.Servicio.WS_CS.Consulta.WSConsultaRFCService();
            _resumenDescargaTotal = new Common.src.Model.ResumenDescargaTotal();
        }
        /// <summary>
        /// Función para inicializar el flujo del metodo de WS_ISO en la consulta por RFC.
        /// </summary>
        /// <param name="consultaParametrosCS">Parámetros necesarios para la consulta.</param>
        /// <param name="connection">Conexión a la Base de datos.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="Exception"></exception> 
        public void init(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            // Both checks run before any logging or remote call.
            if (consultaParametrosCS == null) throw new ArgumentNullException($"Los parametos de consulta no están declarados.");
            if (connection == null) throw new ArgumentNullException($"La conexión a la base de datos no esta establecida");
            Common.Loggin.LoggerService.LogInfo("Consulta por RFC ISO WS",TipoLog.LOG_INFO);

            // Any non-null list takes the loop; an empty list only logs the start messages and a
            // total of 0, leaving the summary unchanged.
            if(consultaParametrosCS.BusquedaRFCs != null)
            {
                int total = consultaParametrosCS.BusquedaRFCs.Count;
                Common.Loggin.LoggerService.LogInfo("Se inicio la búsqueda por rfcs", TipoLog.LOG_INFO);
                Common.Loggin.LoggerService.LogInfo(String.Format("Total rfcs a buscar: {0}", total), TipoLog.LOG_INFO);
                int count = 1;
                foreach (var rfc in consultaParametrosCS.BusquedaRFCs)
                {
                    // For the second of three RFCs this gives "RFC: R | N°: 2 de 3"; the text is
                    // passed on to the query and progress steps.
                    string mensaje = "RFC: " + rfc + " | N°: " + count.ToString() + " de " + total.ToString();
                    Common.Loggin.LoggerService.LogInfo(mensaje, TipoLog.LOG_INFO);
                    // Overwrites the caller's BusquedaRFC so busqueda queries this RFC and its
                    // error log names it; after the loop the caller's object holds the last RFC.
                    consultaParametrosCS.BusquedaRFC = rfc;
                    busqueda(consultaParametrosCS, connection, mensaje); 
                    // Runs even when the search failed, because busqueda catches its own errors;
                    // the null check in addResumentTotal keeps a search that failed before
                    // processing from adding anything.
                    addResumentTotal();
                    // Advances whether or not the search succeeded, so the numbering follows list
                    // position.
                    count++;
                }
            }
            else
            {
                // Single search on the BusquedaRFC the caller already set, with no progress text.
                busqueda(consultaParametrosCS, connection);
                addResumentTotal();
            }
        }
        /// <summary>
        /// Función para inicializar el flujo del metodo de WS_ISO en la consulta por RFC.
        /// </summary>
        /// <param name="consultaParametrosCS">Parámetros necesarios para la consulta.</param>
        /// <param name="connection">Conexión a la Base de datos.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="Exception"></exception>
        public async Task initAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS == null) throw new ArgumentNullException($"Los parametos de consulta no están declarados.");
            if (connection == null) throw new ArgumentNullException($"La conexión a la base de datos no esta establecida");
            Common.Loggin.LoggerService.LogInfo("Consulta por RFC ISO WS", TipoLog.LOG_INFO);

            if (consultaParametrosCS.BusquedaRFCs != null)
            {
                int total = consultaParametrosCS.BusquedaRFCs.Count;
                Common.Loggin.LoggerService.LogInfo("Se inicio la búsqueda por rfcs", TipoLog.LOG_INFO);
                Common.Loggin.LoggerService.LogInfo(String.Format("Total rfcs a buscar: {0}", total), TipoLog.LOG_INFO);
                int count = 1;
                foreach (var rfc in consultaParametrosCS.BusquedaRFCs)
                {
                    string mensaje = "RFC: " + rfc + " | N°: " + count.ToString() + " de " + total.ToString();
                    Common.Loggin.LoggerService.LogInfo(mensaje, TipoLog.LOG_INFO);
                    consultaParametrosCS.BusquedaRFC = rfc;
                    // Each RFC is awaited before the next one starts, since all of them share the
                    // parameters object and the service.
                    await busquedaAsync(consultaParametrosCS, connection, mensaje);
                    addResumentTotal();
                    count++;
                }
            }else
            {
                // Same single-RFC path as in init, awaited.
                await busquedaAsync(consultaParametrosCS, connection);
                addResumentTotal();
            }
        }

        private void busqueda(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection, string mensaje = null)
        {
            // Cleared first so a failure before processing leaves it null; otherwise
            // addResumentTotal would add the previous RFC's counts a second time. If processing
            // itself throws, the processor is already assigned and its summary is still added.
            _procesarImpl = null;
            try
            {
                // The query must run before getFolio, which reads the folio the query left in the
                // shared service.
                IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje);
                consultaImpl.consultar();
                string folio = _consultaService.getFolio();
                Common.Loggin.LoggerService.LogInfo("UUID consulta: " + folio, TipoLog.LOG_INFO);

                IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, mensaje);
                progresoImpl.progreso();

                // Al volver a realizar la consulta de Descarga ISO se deberá generar un nuevo Token, 
                // Se obtienen del JSON del endpoint de estatus - Respuesta
                consultaParametrosCS.TOKEN = "";
                // The token is rebuilt from DataID and DataKey for each RFC before unpacking;
                // blanking it first leaves it empty if the builder throws.
                consultaParametrosCS.TOKEN = Common.src.Utilerias.Bearer.BearerTokenUtil.createTokenISOBearer(consultaParametrosCS.DataID, consultaParametrosCS.DataKey);

                // The progress text goes to the query and progress steps only; unpacking receives
                // null.
                IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS, null);
                descomprimirImpl.descomprimir();

                _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_ISO);
                // folio ties the processed XML files to this RFC's query.
                _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, folio, consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos);
            }
            catch (Exception ex)
            {
                // Every exception is caught here and logged with the RFC and message, so neither
                // init nor initAsync sees failures of individual RFCs.
                Common.Loggin.LoggerService.LogInfo("Error en procesar el RFC: " + consultaParametrosCS.BusquedaRFC, TipoLog.LOG_INFO);
                Common.Loggin.LoggerService.LogInfo("Suceso: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Busqueda atraves de las utilerias del consumo del WS-ISO
        /// </summary>
        /// <param name="consultaParametrosCS"></param>
        private async Task busquedaAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection, string mensaje = null)
        {
            // Same reset as in busqueda, for the same reason.
            _procesarImpl = null;
            try
            {
                IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, mensaje);
                await consultaImpl.consultarAsync();
                string folio = _consultaService.getFolio();
                Common.Loggin.LoggerService.LogInfo("UUID consulta: " + folio, TipoLog.LOG_INFO);

                IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, mensaje);
                await progresoImpl.progresoAsync();

                // Al volver a realizar la consulta de Descarga ISO se deberá generar un nuevo Token, 
                // Se obtienen del JSON del endpoint de estatus - Respuesta
                consultaParametrosCS.TOKEN = "";
                consultaParametrosCS.TOKEN = Common.src.Utilerias.Bearer.BearerTokenUtil.createTokenISOBearer(consultaParametrosCS.DataID, consultaParametrosCS.DataKey);
                
                IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS, null);
                await descomprimirImpl.descomprimirAsync();

                _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_ISO);
                // Processing is awaited, so the summary is complete before initAsync adds it to
                // the total.
                await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, folio, consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos);
            }
            catch (Exception ex)
            {
                // As in busqueda, the error is logged and the caller continues with the next RFC.
                Common.Loggin.LoggerService.LogInfo("Error en procesar el RFC: " + consultaParametrosCS.BusquedaRFC, TipoLog.LOG_INFO);
                Common.Loggin.LoggerService.LogInfo("Suceso: " + ex.Message, TipoLog.LOG_INFO);
            }
        }


        /// <summary>
        /// Función que regresa el resumen de la carga procesada.
        /// </summary> 
        /// <returns name="Common.src.Model.ResumenDescargaTotal">Modelo Resumen de descarga</returns>
        public Common.src.Model.ResumenDescargaTotal getResumenDesgarTotal() => _resumenDescargaTotal;
        /// <summary>
        /// Función que regresa el UUID de la consulta. ESTA FUNCIONALIDAD NO MUESTRA NADA.
        /// </summary>
        /// <returns name="string"></returns>
        public string getUUIDConsulta()
        {
            // Each RFC has its own query folio, which is only logged and never stored, so this
            // logs that fact and returns an empty string.
            Common.Loggin.LoggerService.LogInfo("No se puede obtener el UUID de consulta en esta funcionalidad.", TipoLog.LOG_INFO);
            return "";
        }

        private void addResumentTotal()
        {
            // Both checks are needed: busqueda may leave _procesarImpl null, and the processor's
            // summary may itself be null.
            if (_procesarImpl != null && _procesarImpl.getResumenDesgarTotal() != null)
            {
                // Each of the six counters is added to the running value; for example, 10
                // cancelados from one RFC and 5 from the next gives 15.
                this._resumenDescargaTotal.addCountCancelado(_procesarImpl.getResumenDesgarTotal().Cancelados);
                this._resumenDescargaTotal.addCountIngreso(_procesarImpl.getResumenDesgarTotal().Ingresos);
                this._resumenDescargaTotal.addCountEgreso(_procesarImpl.getResumenDesgarTotal().Egresos);
                this._resumenDescargaTotal.addCountPago(_procesarImpl.getResumenDesgarTotal().Pagos);
                this._resumenDescargaTotal.addCountNomina(_procesarImpl.getResumenDesgarTotal().Nominas);
                this._resumenDescargaTotal.addCountTraslado(_procesarImpl.getResumenDesgarTotal().Traslados);
            }
        }
    }
}
