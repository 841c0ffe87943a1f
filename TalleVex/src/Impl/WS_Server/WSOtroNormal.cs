/*
 * Runs one normal-type query against the WS-CS service and carries it through four stages in
 * order: query, progress, decompress and process. Every stage gets the same service instance, so
 * getFolio read after the query step returns that query's ID, and the XML paths from the
 * decompress stage feed processing. init and initAsync do the same steps, blocking or awaited, and
 * one of them must finish before getResumenDesgarTotal reads the processing stage's summary.
 */
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using TalleVex.src.Impl.WS_Server;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.WS_CS;
using System;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl.WS_Server
{
    /// <summary>
    /// Single normal query through the full pipeline. There is no try block, so any exception
    /// reaches the caller.
    /// </summary>
    public class WSOtroNormal : ITipoConsultaWS
    {
        private DoWorkerFormInfoCarga doWorker;
        /// <summary>
        /// One service instance per object, shared by every stage of each call and reused if init
        /// runs again.
        /// </summary>
        private IWSConsultarService _consultaService;
        /// <summary>
        /// Stays null until init gets past the query step.
        /// </summary>
        private string _uuid;
        /// <summary>
        /// Replaced on each init call, so it holds the processing stage of the latest call that
        /// reached it.
        /// </summary>
        private IProcesarImpl _procesarImpl;

        public WSOtroNormal()
        {
            doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            // The query type is fixed here; the parameters passed to init do not choose the
            // service.
            _consultaService = new WSConsultarNormalService();
        }

        public void init(ConsultaParametrosCS consultaParametros, IDbConnection connection)
        {
            // Only the two arguments are checked; fields read later from consultaParametros, such
            // as Logos, are not.
            if (consultaParametros == null)
            {
                throw new ArgumentNullException("Los parametos de consulta no están declarados.");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("La conexión a la base de datos no esta establecida");
            }

            LoggerService.LogInfo("Consulta Normal WS-Otro");

            // No message argument is passed here, unlike the folio and RFC queries.
            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametros);
            consultaImpl.consultar();

            // Kept so that getUUIDConsulta can return it, both to the caller and to procesar
            // below.
            _uuid = _consultaService.getFolio();
            LoggerService.LogInfo("UUID consulta: " + _uuid);

            // If any stage throws, the later stages do not run, and _procesarImpl keeps whatever
            // an earlier call left in it, or null.
            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametros);
            progresoImpl.progreso();

            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametros);
            descomprimirImpl.descomprimir();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Privado);

            // Unlike the other query types, this one passes IsMetadata instead of false.
            _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(),
                          consultaParametros.IsExportacionMasiva, getUUIDConsulta(),
                          consultaParametros.IsMetadata, consultaParametros.Logos);
        }

        /// <summary>
        /// Async counterpart of init, with the same steps and the same lack of exception handling.
        /// </summary>
        public async Task initAsync(ConsultaParametrosCS consultaParametros, IDbConnection connection)
        {
            if (consultaParametros == null)
            {
                throw new ArgumentNullException("Los parametos de consulta no están declarados.");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("La conexión a la base de datos no esta establecida");
            }

            LoggerService.LogInfo("Consulta Normal WS-Otro");

            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametros);
            await consultaImpl.consultarAsync();

            // Set before processing, so getUUIDConsulta in the procesarAsync call returns this
            // query's ID.
            _uuid = _consultaService.getFolio();
            LoggerService.LogInfo("UUID consulta: " + _uuid);

            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametros);
            await progresoImpl.progresoAsync();

            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametros);
            await descomprimirImpl.descomprimirAsync();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Privado);

            await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(),
                          consultaParametros.IsExportacionMasiva, getUUIDConsulta(),
                          consultaParametros.IsMetadata, consultaParametros.Logos);
        }

        /// <summary>
        /// Valid only after init has reached processing. Before that, _procesarImpl is null.
        /// </summary>
        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            return _procesarImpl.getResumenDesgarTotal();
        }

        public string getUUIDConsulta()
        {
            // Null before the query step has run; after it, whatever getFolio returned.
            return _uuid;
        }
    }
}
