/*
 * Runs a single web-service download pass for the query identifier given in UUIDConsulta: query,
 * progress polling, decompression, then processing of the extracted XML paths. Unlike the folio
 * and RFC variants it catches nothing, so any failure in the pipeline reaches the caller. The
 * summary is read directly from the last ProcesarImpl instead of being accumulated.
 * getUUIDConsulta returns the identifier taken from the parameters.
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
    public class WSOtroUUIDConsulta : ITipoConsultaWS
    {
        private DoWorkerFormInfoCarga doWorker;
        private IWSConsultarService _consultaService;
        /// <summary>
        /// Holds UUIDConsulta from the most recent init or initAsync call, and is returned by
        /// getUUIDConsulta.
        /// </summary>
        private string _uuid;
        private IProcesarImpl _procesarImpl;

        public WSOtroUUIDConsulta()
        {
            doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            _consultaService = new WSConsultarUUIDConsultaService();
        }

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

            // Only null is rejected here; an empty string passes this check.
            if (consultaParametrosCS.UUIDConsulta == null)
            {
                throw new ArgumentNullException("UUID de consulta no declarado");
            }

            _uuid = consultaParametrosCS.UUIDConsulta;
            LoggerService.LogInfo("Consulta por UUID deconsulta WS-" + consultaParametrosCS.UriRequest.wsHost);

            // The identifier goes in ConsultarImpl's third argument, the position where the RFC
            // variant passes its progress message.
            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, _uuid);
            consultaImpl.consultar();

            // Read from the service after the query, separately from _uuid, and this is the value
            // passed to procesar.
            string uuid = _consultaService.getFolio();
            LoggerService.LogInfo("UUID consulta: " + uuid);

            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS);
            progresoImpl.progreso();

            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
            descomprimirImpl.descomprimir();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Privado);

            _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(),
                          consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos);
        }

        /// <summary>
        /// Same steps and checks as init, with each pipeline step awaited.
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

            if (consultaParametrosCS.UUIDConsulta == null)
            {
                throw new ArgumentNullException("UUID de consulta no declarado");
            }

            _uuid = consultaParametrosCS.UUIDConsulta;
            LoggerService.LogInfo("Consulta por UUID deconsulta WS-" + consultaParametrosCS.UriRequest.wsHost);

            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, _uuid);
            await consultaImpl.consultarAsync();

            string uuid = _consultaService.getFolio();
            LoggerService.LogInfo("UUID consulta: " + uuid);

            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS);
            await progresoImpl.progresoAsync();

            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
            await descomprimirImpl.descomprimirAsync();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Privado);

            await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(),
                          consultaParametrosCS.IsExportacionMasiva, uuid, false, consultaParametrosCS.Logos);
        }

        /// <summary>
        /// Call only after init or initAsync has assigned _procesarImpl. Before that the field is
        /// null.
        /// </summary>
        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            return _procesarImpl.getResumenDesgarTotal();
        }

        public string getUUIDConsulta()
        {
            return _uuid;
        }
    }
}
