/*
 * Runs one normal web-service query in fixed stages: submit the query and keep its folio, wait on
 * progress, store a record of the query in the database, unpack the results, process the XML
 * paths, and finally report the consumed count. init and initAsync perform the same stages, one
 * blocking and one awaited. The stages share one WSConsultarNormalService, from which the folio,
 * status and found count are read after the query and progress stages. getResumenDesgarTotal,
 * getUUIDConsulta and getTotalEncontrado read fields that only init or initAsync set.
 */
using AccesoDatos.src.Contratos.Certificados;
using Common.src.Contractos.AccesoDatos;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Certificados;
using TalleVex.src.Impl.ConsumirWS.Contabilizar;
using TalleVex.src.Impl.ConsumirWS.Interfaces;
using TalleVex.src.Utilerias.Worker;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio;
using Negocio.src.Servicio.Certificados;
using Negocio.src.Servicio.WS_CS;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Threading.Tasks;
using Common.src.Utilerias;
using System.Windows.Forms;
using Common.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Servicio.CFDI;

namespace TalleVex.src.Impl
{
    /// <summary>
    /// Instance state is filled by init; a second init replaces the folio, processor and counter.
    /// </summary>
    public class WSCSNormal : ITipoConsultaWS
    {
        private DoWorkerFormInfoCarga _doWorker;
        /// <summary>
        /// Created once for each instance and passed to every stage object built in init.
        /// </summary>
        private IWSConsultarService _consultaService;
        private string _uuid;
        private IProcesarImpl _procesarImpl;
        private IContabilizar _contabilizar;

        public WSCSNormal()
        {
            _doWorker = new DoWorkerFormInfoCarga();
            _consultaService = new WSConsultarNormalService();
        }
        /// <summary>
        /// Adds the contabilizar count, or 0 if no send has run, to the processor's summary, then
        /// asks the processor for its summary again and returns that. Before init has run,
        /// _procesarImpl is null and the first line throws NullReferenceException.
        /// </summary>
        public ResumenDescargaTotal getResumenDesgarTotal()
        {
            ResumenDescargaTotal resumenDescarga = _procesarImpl.getResumenDesgarTotal();
            if (resumenDescarga is not null)
            {
                int totalContabilizados = 0;
                if (_contabilizar != null)
                {
                    totalContabilizados = _contabilizar.getTotalContabilizados();
                }
                resumenDescarga.addTransacciones(totalContabilizados);
            }
            return _procesarImpl.getResumenDesgarTotal();
        }
        public string getUUIDConsulta()
        {
            return _uuid;
        }
        /// <summary>
        /// Needs a completed init; _contabilizar is null before it.
        /// </summary>
        public int getTotalEncontrado()
        {
            return _contabilizar.getTotalContabilizados();
        }
        /// <summary>
        /// Validates both arguments, then runs the stages in order. The folio is read only after
        /// consultar, and the status and found count only after progreso. A failure at any stage
        /// propagates, and earlier effects such as the stored query record stay in place.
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
            // Used only for logging; a missing UriRequest logs an empty host.
            string wsHost = consultaParametrosCS?.UriRequest?.wsHost ?? "";
            Common.Loggin.LoggerService.LogInfo($"Consulta Normal WS - {wsHost}");
            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS);
            consultaImpl.consultar();
            _uuid = _consultaService.getFolio();
            Common.Loggin.LoggerService.LogInfo($"UUID consulta: {_uuid}");
            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS);
            progresoImpl.progreso();
            string statusConsulta = _consultaService.getStatus();
            int totalEncontrado = _consultaService.getEncontrado();
            // The Complemento enum name is turned into its description for the stored record.
            string complemento = ComplementosParse.parseNombreToDescripcion(consultaParametrosCS.Complemento.ToString());
            // Date drops the time of day, so the range covers whole days: a start given at any
            // hour becomes 00:00:00 of that day, and an end becomes 23:59:59 of its day. The
            // AddHours(0), AddMinutes(0) and AddSeconds(0) steps add nothing.
            ConsultaWSSATModel consultaDatos = new ConsultaWSSATModel
            {
                RFCSolicitante = consultaParametrosCS.SATCredenciales.Usuario.RFC_,
                FechaInicio = consultaParametrosCS.FechaInicio.Date.AddHours(0).AddMinutes(0).AddSeconds(0) ,
                FechaFinal = consultaParametrosCS.FechaFinal.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                FechaProcesado = DateTime.Now,
                TipoSolicitud = consultaParametrosCS.Tipo.ToString(),
                EstadoComprobante = consultaParametrosCS.Status.ToString(),
                TipoConsulta = TipoCredencial.CIEC.ToString(),
                TotalCFDIS = totalEncontrado, 
                Tipo = consultaParametrosCS.TipoDatoConsulta,
                Estatus = statusConsulta,
                UUID = _uuid,
                Descripcion = "Búsqueda Normal",
                Complemento = complemento
            };

            // Stored before unpacking and processing, so the record exists even when a later stage
            // throws.
            ConsultasWSSATService _consultaServiceCIEC = new ConsultasWSSATService(connection, consultaParametrosCS.Configuracion);
            _consultaServiceCIEC.add(consultaDatos);
            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
            descomprimirImpl.descomprimir();
            _procesarImpl = new ProcesarImpl(_consultaService, consultaParametrosCS.TipoDescargaWS);
            // The folio from the query stage is passed as the UUID of this consultation.
            _procesarImpl.procesar(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, getUUIDConsulta(), consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos, consultaParametrosCS);
            _contabilizar = new ContabilizarImpl();
            // Reported last, with the CS credentials rather than the SAT ones used for
            // RFCSolicitante, and with the contract id kept by the query stage.
            _contabilizar.send(consultaParametrosCS.TipoDescargaWS, _uuid, consultaParametrosCS.CSCredenciales.Usuario.RFC_, consultaParametrosCS.CSCredenciales.Password,
                consultaImpl.getIdContratacion(), consultaParametrosCS.TOKEN, consultaParametrosCS.Configuracion);
        }
        /// <summary>
        /// Same stages as init, with each remote stage awaited; the database record is still
        /// written with the synchronous add.
        /// </summary>
        public async Task initAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            if (consultaParametrosCS is null)
            {
                throw new ArgumentNullException("Los parametos de consulta no están declarados.");
            }
            if (connection is null)
            {
                throw new ArgumentNullException("La conexión a la base de datos no esta establecida");
            }
            string wsHost = consultaParametrosCS?.UriRequest?.wsHost ?? "";
            Common.Loggin.LoggerService.LogInfo($"Consulta Normal WS - {wsHost}");
            IConsultarImpl consultaImpl = new ConsultarImpl(_consultaService, consultaParametrosCS);
            await consultaImpl.consultarAsync();
            _uuid = _consultaService.getFolio();
            Common.Loggin.LoggerService.LogInfo($"UUID consulta: {_uuid}");
            IProgresoImpl progresoImpl = new ProgresoImpl(_consultaService, consultaParametrosCS);
            await progresoImpl.progresoAsync();
            string statusConsulta = _consultaService.getStatus();
            int totalEncontrado = _consultaService.getEncontrado();
            string complemento = ComplementosParse.parseNombreToDescripcion(consultaParametrosCS.Complemento.ToString());
            ConsultaWSSATModel consultaDatos = new ConsultaWSSATModel
            {
                RFCSolicitante = consultaParametrosCS.SATCredenciales.Usuario.RFC_,
                FechaInicio = consultaParametrosCS.FechaInicio.Date.AddHours(0).AddMinutes(0).AddSeconds(0),
                FechaFinal = consultaParametrosCS.FechaFinal.Date.AddHours(23).AddMinutes(59).AddSeconds(59),
                FechaProcesado = DateTime.Now,
                TipoSolicitud = consultaParametrosCS.Tipo.ToString(),
                EstadoComprobante = consultaParametrosCS.Status.ToString(),
                TipoConsulta = TipoCredencial.CIEC.ToString(),
                TotalCFDIS = totalEncontrado,
                Tipo = consultaParametrosCS.TipoDatoConsulta,
                Estatus = statusConsulta,
                UUID = _uuid,
                Descripcion = "Búsqueda Normal",
                Complemento = complemento
            };
            ConsultasWSSATService _consultaServiceCIEC = new ConsultasWSSATService(connection, consultaParametrosCS.Configuracion);
            _consultaServiceCIEC.add(consultaDatos);
            IDescomprimirImpl descomprimirImpl = new DescomprimirImpl(_consultaService, consultaParametrosCS);
            await descomprimirImpl.descomprimirAsync();
            _procesarImpl = new ProcesarImpl(_consultaService, consultaParametrosCS.TipoDescargaWS);
            await _procesarImpl.procesarAsync(connection, descomprimirImpl.getListPathXML(), consultaParametrosCS.IsExportacionMasiva, getUUIDConsulta(), consultaParametrosCS.IsMetadata, consultaParametrosCS.Logos, consultaParametrosCS);
            _contabilizar = new ContabilizarImpl();
            await _contabilizar.sendAsync(consultaParametrosCS.TipoDescargaWS,
                _uuid, consultaParametrosCS.CSCredenciales.Usuario.RFC_,
                consultaParametrosCS.CSCredenciales.Password,
                consultaImpl.getIdContratacion(),
                consultaParametrosCS.TOKEN,
                consultaParametrosCS.Configuracion);
        }
    }
    public class ParametrosConsulta
    {

    }
}
