using Common.Enum;
using Common.src.Enum;
using Common.Utilerias;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using Negocio.src.Models.Builders;
using System;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl.ConsumirWS.WS_ISO
{
    /// <summary>
    /// Clase para validar y procesar la busqueda por UUID del WS_ISO.
    /// </summary> 
    public class WSISOUUIDConsulta : ITipoConsultaWS
    {
        private Utilerias.Worker.DoWorkerFormInfoCarga doWorker;
        private Negocio.src.Servicio.WS_CS.IWSConsultarService _consultaService;
        /// <summary>
        /// Holds the caller's earlier request ID, not the folio the service reports.
        /// </summary>
        private string _uuid;
        private IProcesarImpl _procesarImpl;
        /// <summary>
        /// Constructor de la clase que inicializa las instancias a utilizar.
        /// </summary> 
        public WSISOUUIDConsulta()
        {
            doWorker = new Utilerias.Worker.DoWorkerFormInfoCarga();
            _consultaService = new Negocio.src.Servicio.WS_CS.WSConsultarUUIDConsultaService();
        }
        /// <summary>
        /// Función para inicializar el flujo del metodo de WS_ISO en la consulta por UUID.
        /// </summary>
        /// <param name="consultaParametrosCS">Parámetros necesarios para la consulta.</param>
        /// <param name="connection">Conexión a la Base de datos.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="Exception"></exception>
        public void init(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS == null) throw new ArgumentNullException($"Los parametos de consulta no están declarados.");
            if (connection == null) throw new ArgumentNullException($"La conexión a la base de datos no esta establecida");
            // Only null is rejected here; an empty string passes on to the service.
            if (consultaParametrosCS.UUIDConsulta == null) throw new ArgumentNullException($"UUID de consulta no declarado");

            // The query starts without a token left over from an earlier run of the shared
            // parameter object.
            consultaParametrosCS.TOKEN = "";
            _uuid = consultaParametrosCS.UUIDConsulta;
            Common.Loggin.LoggerService.LogInfo("Consulta por UUID ISO WS",TipoLog.LOG_INFO);

            // The earlier request ID is passed to ConsultarImpl. The log below shows the folio the
            // service reports after the query.
            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, _uuid);
            consultaImpl.consultar();
            Common.Loggin.LoggerService.LogInfo("UUID consulta: " + _consultaService.getFolio(), TipoLog.LOG_INFO);

            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, null);
            progresoImpl.progreso();

            // Al volver a realizar la consulta de Descarga ISO se deberá generar un nuevo Token, 
            // Se obtienen del JSON del endpoint de estatus - Respuesta
            consultaParametrosCS.TOKEN = Common.src.Utilerias.Bearer.BearerTokenUtil.createTokenISOBearer(consultaParametrosCS.DataID, consultaParametrosCS.DataKey);
            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS, null);
            descomprimirImpl.descomprimir();
            // Replaces the caller's IsMetadata with the value reported by the unpacking step.
            // procesar receives this replaced value.
            consultaParametrosCS.IsMetadata = descomprimirImpl.isMetadata();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_ISO);
            // Only this query type passes the whole parameter object to procesar. The UUID stored
            // is the caller's request ID.
            _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, getUUIDConsulta(), consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos, consultaParametrosCS);
        }
        /// <summary>
        /// Función para inicializar el flujo del metodo de WS_ISO en la consulta por UUID.
        /// </summary>
        /// <param name="consultaParametrosCS">Parámetros necesarios para la consulta.</param>
        /// <param name="connection">Conexión a la Base de datos.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="Exception"></exception>
        public async Task initAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            // Same sequence as init, including the IsMetadata replacement after unpacking.
            if (consultaParametrosCS == null) throw new ArgumentNullException($"Los parametos de consulta no están declarados.");
            if (connection == null) throw new ArgumentNullException($"La conexión a la base de datos no esta establecida");
            if (consultaParametrosCS.UUIDConsulta == null) throw new ArgumentNullException($"UUID de consulta no declarado");

            consultaParametrosCS.TOKEN = "";
            _uuid = consultaParametrosCS.UUIDConsulta;
            Common.Loggin.LoggerService.LogInfo("Consulta por UUID ISO WS", TipoLog.LOG_INFO);

            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, _uuid);
            await consultaImpl.consultarAsync();
            Common.Loggin.LoggerService.LogInfo("UUID consulta: " + _consultaService.getFolio(), TipoLog.LOG_INFO);

            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS, null);
            await progresoImpl.progresoAsync();
            
            // The token is rebuilt after progress and before unpacking, as in init.
            consultaParametrosCS.TOKEN = Common.src.Utilerias.Bearer.BearerTokenUtil.createTokenISOBearer(consultaParametrosCS.DataID, consultaParametrosCS.DataKey);
            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS, null);
            await descomprimirImpl.descomprimirAsync();
            consultaParametrosCS.IsMetadata = descomprimirImpl.isMetadata();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_ISO);
            await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, getUUIDConsulta(), consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos, consultaParametrosCS);
        }
        /// <summary>
        /// Función que regresa el resumen de la carga procesada.
        /// </summary> 
        /// <returns name="Common.src.Model.ResumenDescargaTotal">Modelo Resumen de descarga</returns>
        public Common.src.Model.ResumenDescargaTotal getResumenDesgarTotal() => _procesarImpl.getResumenDesgarTotal();
        /// <summary>
        /// Función que regresa el UUID de la consulta.
        /// </summary>
        /// <returns name="string"></returns>
        public string getUUIDConsulta() => _uuid;
    }
}
