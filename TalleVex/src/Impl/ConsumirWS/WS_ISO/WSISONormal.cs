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
    /// Clase para validar y procesar la busqueda por Normal del WS_ISO.
    /// </summary> 
    public class WSISONormal : ITipoConsultaWS
    {
        private Utilerias.Worker.DoWorkerFormInfoCarga _doWorker;
        private Negocio.src.Servicio.WS_CS.IWSConsultarService _consultaService;
        /// <summary>
        /// Request ID assigned by the service during the last init. Empty until a query has run.
        /// </summary>
        private string _uuid;
        private IProcesarImpl _procesarImpl;
        /// <summary>
        /// Constructor de la clase que inicializa las instancias a utilizar.
        /// </summary> 
        public WSISONormal()
        {
            _doWorker = new Utilerias.Worker.DoWorkerFormInfoCarga();
            _consultaService = new Negocio.src.Servicio.WS_CS.WSConsultarNormalService();
        }
        /// <summary>
        /// Función que regresa el resumen de la carga procesada.
        /// </summary> 
        /// <returns name="Common.src.Model.ResumenDescargaTotal">Modelo Resumen de descarga</returns>
        public Common.src.Model.ResumenDescargaTotal getResumenDesgarTotal()
        {
            // Valid only after init has reached procesar; before that _procesarImpl is null. This
            // is the summary of the single run, not an accumulated total.
            return _procesarImpl.getResumenDesgarTotal();
        }
        /// <summary>
        /// Función que regresa el UUID de la consulta.
        /// </summary>
        /// <returns name="string"></returns>
        public string getUUIDConsulta() => _uuid;
        /// <summary>
        /// Función para inicializar el flujo del metodo de WS_ISO en la consulta normal.
        /// </summary>
        /// <param name="consultaParametrosCS">Parámetros necesarios para la consulta.</param>
        /// <param name="connection">Conexión a la Base de datos.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="Exception"></exception>
        public void init(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS == null) throw new ArgumentNullException($"Los parametos de consulta no están declarados.");
            if (connection == null) throw new ArgumentNullException($"La conexión a la base de datos no esta establecida");

            // UriRequest may be null; the host is used only in the log line.
            string host = consultaParametrosCS.UriRequest != null ? consultaParametrosCS.UriRequest.wsHost : "";
            Common.Loggin.LoggerService.LogInfo("Consulta ISO WS - " + host, TipoLog.LOG_INFO);

            // Starts the query with an empty token, so a value left on the shared parameter object
            // by an earlier run is not sent with this request.
            consultaParametrosCS.TOKEN = "";
            IConsultarImpl consulta = new ConsultarImpl(_consultaService, consultaParametrosCS, null);
            consulta.consultar();
         
            // Read after the query so that procesar stores the files under this request's ID
            // through getUUIDConsulta.
            _uuid = _consultaService.getFolio();
            Common.Loggin.LoggerService.LogInfo("UUID consulta: " + _uuid, TipoLog.LOG_INFO);

            IProgresoImpl progreso = new ProgresoImpl(_consultaService, consultaParametrosCS, null);
            progreso.progreso();

            // Al volver a realizar la consulta de Descarga ISO se deberá generar un nuevo Token, 
            // Se obtienen del JSON del endpoint de estatus - Respuesta
            consultaParametrosCS.TOKEN = "";
            consultaParametrosCS.TOKEN = Common.src.Utilerias.Bearer.BearerTokenUtil.createTokenISOBearer(consultaParametrosCS.DataID, consultaParametrosCS.DataKey);

            IDescomprimirImpl descomprimir = new DescomprimirImpl(_consultaService, consultaParametrosCS, null);
            descomprimir.descomprimir();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_ISO);
            // Unlike the folio query, this passes the caller's IsMetadata flag through.
            _procesarImpl.procesar(connection, descomprimir.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, getUUIDConsulta(), consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos);
        }
        /// <summary>
        /// Función para inicializar el flujo del metodo de WS_ISO en la consulta normal.
        /// </summary>
        /// <param name="consultaParametrosCS">Parámetros necesarios para la consulta.</param>
        /// <param name="connection">Conexión a la Base de datos.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="Exception"></exception>
        public async Task initAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            // Same sequence as init. Keep both in the same order when changing either.
            if (consultaParametrosCS == null) throw new ArgumentNullException($"Los parametos de consulta no están declarados.");
            if (connection == null) throw new ArgumentNullException($"La conexión a la base de datos no esta establecida");

            string host = consultaParametrosCS.UriRequest != null ? consultaParametrosCS.UriRequest.wsHost : "";
            Common.Loggin.LoggerService.LogInfo("Consulta ISO WS - " + host, TipoLog.LOG_INFO);

            consultaParametrosCS.TOKEN = "";
            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, null);
            await consultaImpl.consultarAsync();

            _uuid = _consultaService.getFolio();
            Common.Loggin.LoggerService.LogInfo("UUID consulta: " + _uuid, TipoLog.LOG_INFO);

            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, null);
            await progresoImpl.progresoAsync();

            // Al volver a realizar la consulta de Descarga ISO se deberá generar un nuevo Token, 
            // Se obtienen del JSON del endpoint de estatus - Respuesta
            consultaParametrosCS.TOKEN = "";
            consultaParametrosCS.TOKEN = Common.src.Utilerias.Bearer.BearerTokenUtil.createTokenISOBearer(consultaParametrosCS.DataID, consultaParametrosCS.DataKey);

            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS, null);
            await descomprimirImpl.descomprimirAsync();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_ISO);
            await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, getUUIDConsulta(), consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos);
        }
    }
}
