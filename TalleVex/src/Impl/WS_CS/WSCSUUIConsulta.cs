/*
 * Runs one download pass for a query ID taken from the parameters. One query service instance,
 * created in the constructor, is shared by the query, progress, unzip and processing steps, which
 * run in that order. Status and total are read from that service after progress, and a record of
 * the query is stored before unzipping. The ID is kept in a field, so processing and
 * getUUIDConsulta both use the value given to the latest init. The sync and async entry points
 * make the same checks and run the same steps.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Certificados;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Contratos;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Servicio.WS_CS;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Model.Certificados;

namespace TalleVex.src.Impl.WS_CS
{
    /// <summary>
    /// Reads an earlier query again by its ID. There is one query, no batching and no billing send.
    /// No step catches exceptions, so any failure reaches the caller.
    /// </summary>
    public class WSCSUUIConsulta : ITipoConsultaWS
    {
        private DoWorkerFormInfoCarga doWorker;
        /// <summary>
        /// Shared by every step of every run on this instance. Later steps and the status and total
        /// reads see whatever earlier calls left on it.
        /// </summary>
        private IWSConsultarService _consultaService;
        /// <summary>
        /// Null until the first init gets past its checks. After that it holds the last ID given
        /// and is not cleared between runs.
        /// </summary>
        private string _uuid;
        /// <summary>
        /// Replaced on each run, so the totals getter only ever reports the latest run.
        /// </summary>
        private IProcesarImpl _procesarImpl;

        public WSCSUUIConsulta()
        {
            doWorker = new DoWorkerFormInfoCarga(TipoLog.LOG_INFO);
            // The service is fixed here, so this class always queries through the query-ID
            // service, whatever the parameters say.
            _consultaService = new WSConsultarUUIDConsultaService();
        }

        /// <summary>
        /// The three null checks run before any logging or remote call, so a rejected call leaves
        /// _uuid and _procesarImpl as they were.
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

            // Only null is rejected. An empty ID still goes on to the query.
            if (consultaParametrosCS.UUIDConsulta == null)
            {
                throw new ArgumentNullException("UUID de consulta no declarado");
            }

            // Taken once, so the query, the stored record and processing all use the same ID, even
            // if the parameter object is changed later.
            _uuid = consultaParametrosCS.UUIDConsulta;

            LoggerService.LogInfo("Consulta por UUID deconsulta WS-CS", TipoLog.LOG_INFO);
            // The ID is passed by name here, while the folio and RFC searches pass a progress
            // message instead.
            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, uuid: _uuid);
            consultaImpl.consultar();
            // Only logged. The record and processing use _uuid, not the value the service reports.
            LoggerService.LogInfo($"UUID consulta: {_consultaService.getFolio()}", TipoLog.LOG_INFO);

            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS);
            progresoImpl.progreso();

            // Read only after progress has run, in the same order as the folio and RFC searches.
            string statusConsulta = _consultaService.getStatus();
            int totalEncontrado = _consultaService.getTotalResultados();

            // RFCSolicitante stays empty here, unlike the folio and RFC searches.
            ConsultaWSSATModel consultaDatos = new()
            {
                RFCSolicitante = "",
                FechaInicio = DateTime.Now,
                FechaFinal = DateTime.Now,
                FechaProcesado = DateTime.Now,
                TipoSolicitud = consultaParametrosCS.Tipo.ToString(),
                EstadoComprobante = consultaParametrosCS.Status.ToString(),
                TipoConsulta = TipoCredencial.CIEC.ToString(),
                TotalCFDIS = totalEncontrado,
                Tipo = consultaParametrosCS.TipoDatoConsulta,
                Estatus = statusConsulta,
                UUID = _uuid,
                Descripcion = "Búsqueda por UUUID de Consulta"
            };
            // A new record service is built on each run from the caller's connection and
            // configuration.
            ConsultasWSSATService _consultaServiceCIEC = new(connection, consultaParametrosCS.Configuracion);
            // Stored before unzipping, so the record stays even if unzipping or processing throws.
            _consultaServiceCIEC.add(consultaDatos);

            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
            descomprimirImpl.descomprimir();

            // This must follow unzipping. The flag comes from the unzip step and is written back
            // into the caller's parameters before processing uses it.
            consultaParametrosCS.IsMetadata = descomprimirImpl.isMetadata();

            // A new processor on each run. Totals from an earlier run on this instance are not
            // added to it.
            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Gateway_CS);
            // Processing is tagged with the query ID given to init.
            _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, getUUIDConsulta(), consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos, consultaParametrosCS);
        }

        /// <summary>
        /// Same steps as init, with each call awaited. Keep both in step.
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

            // Same rule as in init: only null is rejected, so an empty ID still reaches the query.
            if (consultaParametrosCS.UUIDConsulta == null)
            {
                throw new ArgumentNullException("UUID de consulta no declarado");
            }

            _uuid = consultaParametrosCS.UUIDConsulta;

            LoggerService.LogInfo("Consulta por UUID deconsulta WS-CS", TipoLog.LOG_INFO);
            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS, uuid: _uuid);
            await consultaImpl.consultarAsync();
            LoggerService.LogInfo($"UUID consulta: {_consultaService.getFolio()}", TipoLog.LOG_INFO);

            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS);
            await progresoImpl.progresoAsync();

            string statusConsulta = _consultaService.getStatus();
            int totalEncontrado = _consultaService.getTotalResultados();

            ConsultaWSSATModel consultaDatos = new()
            {
                RFCSolicitante = "",
                FechaInicio = DateTime.Now,
                FechaFinal = DateTime.Now,
                FechaProcesado = DateTime.Now,
                TipoSolicitud = consultaParametrosCS.Tipo.ToString(),
                EstadoComprobante = consultaParametrosCS.Status.ToString(),
                TipoConsulta = TipoCredencial.CIEC.ToString(),
                TotalCFDIS = totalEncontrado,
                Tipo = consultaParametrosCS.TipoDatoConsulta,
                Estatus = statusConsulta,
                UUID = _uuid,
                Descripcion = "Búsqueda por UUID de Consulta"
            };
            ConsultasWSSATService _consultaServiceCIEC = new(connection, consultaParametrosCS.Configuracion);
            _consultaServiceCIEC.add(consultaDatos);

            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
            await descomprimirImpl.descomprimirAsync();

            // Must come after the awaited unzip, because it reads the flag that step sets, and it
            // must run before processing reads IsMetadata.
            consultaParametrosCS.IsMetadata = descomprimirImpl.isMetadata();

            _procesarImpl = new ProcesarImpl(_consultaService, TipoDescargaWS.WS_Gateway_CS);
            // getUUIDConsulta returns the _uuid set earlier in this call, so processing is tagged
            // with the given ID.
            await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, getUUIDConsulta(), consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos, consultaParametrosCS);
        }

        /// <summary>
        /// Returns the processor's own totals. _procesarImpl is null until init reaches processing,
        /// so calling this earlier throws NullReferenceException.
        /// </summary>
        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            // Not a running sum: a second init replaces the processor, so only its counts are
            // returned.
            return _procesarImpl.getResumenDesgarTotal();
        }

        /// <summary>
        /// Returns the ID passed to init, or null before init runs.
        /// </summary>
        public string getUUIDConsulta()
        {
            return _uuid;
        }
    }
}
