/*
 * Stores and reads CFDI comprobantes together with their dependent parts by delegating to one
 * comprobante repository and to one service for each sub-part of the document. The constructor
 * takes each collaborator as an optional argument and builds a default over the given connection
 * and configuration when one is absent. Most members are single pass-throughs: they call the
 * repository and, for reads, map entities to ComprobanteModel with the mapping extensions. The
 * bulk deletions call every sub-part service before the comprobante repository. The full read
 * builds one model from the repository row and then attaches each sub-part fetched by the same
 * UUID and procedencia. The add method runs its insert under a timeout policy and reports any
 * failure as an id of 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Contratos;
using Negocio.src.Contratos;
using AccesoDatos.Repositorios;
using Common.src.Model.Parametros;
using Negocio.src.Mappers.CFDIApi;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_1;
using Negocio.src.Servicio.NominaService.Nomina11;
using Negocio.src.Contratos.Nomina.Nomina12;
using Negocio.src.Contratos.Nomina.Nomina11;
using Negocio.src.Contratos.Impuesto_locales2;
using Common.src.Polly;
using Polly;
using Negocio.src.Mappers;
using Common.src.Entidades.ImpuestosLocales;
using Negocio.src.Servicio.CFDI.Comercio_Exterior;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Contratos.Parcial_Construccion;
using Negocio.src.Servicio.CFDI.Parcial_Construccion;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Parcial_Construccion;
using Common.src.Entidades.AerolineasE;
using Negocio.src.Contratos.AerolineasS;
using Negocio.src.Servicio.CFDI.AerolineaService;
using Common.src.Entidades.Pago_;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Servicio.CFDI.Carta_Porte;
using Negocio.src.Contratos.Pagos_;

namespace Negocio.Servicio
{
    /// <summary>
    /// Implements IComprobanteService. Each field holds one collaborator, and default collaborators
    /// are all built from the same connection and configuration arguments.
    /// </summary>
    public class ComprobanteService : IComprobanteService
    {
        /// <summary>
        /// Backs every comprobante read and write, and is the final step of both bulk deletions.
        /// </summary>
        private Common.Contratos.IComprobanteRepository _comprobanteRepository;
        private ICFDIRelacionadosService _cfdiRelacionadosService;
        private IEmisorService _emisorService;
        private IInformacionGlobalService _informacionGlobalervice;
        private IReceptorService _receptorService;
        private IConceptoService _conceptoService;
        private IImpuestoService _impuestoService;
        private ITimbreFiscalService _timbreFiscalService;
        private IPagosService _pagoService;
        private Negocio.src.Contratos.Nomina.Nomina12.INominaService _nomina12Service;
        private ILeyendasFiscalesService _leyendas;
        private Negocio.src.Contratos.Nomina.Nomina11.INominaService _nomina11Service;
        /// <summary>
        /// Holds the BD constructor argument. The default repository built below receives BD: null,
        /// not this value.
        /// </summary>
        private readonly string _BD;
        private readonly IAerolineasService _aerolineasService;
        /// <summary>
        /// Supplies the timeout policy. The add method requests a policy built from
        /// _configuracionPolly each time it runs.
        /// </summary>
        private Common.src.Polly.ITimeoutException _timeoutExceptionPolly;
        /// <summary>
        /// Configuration handed to GetPolicies. The constructor creates it with its default state,
        /// and nothing in this class changes it afterwards.
        /// </summary>
        private ConfiguracionPolly _configuracionPolly;
        private IImpuestoLocalService _iIImpuestoLocalService;
        private IComercioExteriorService _comercioExteriorService;
        private IParcialConstruccionService _parcialConstruccionService;
        private ICartaPorteService _cartaPorteService;

        /// <summary>
        /// Each null optional collaborator is replaced by a default whose own dependencies are
        /// passed as null. The repository and the next ten service defaults receive the connection
        /// through ConexionDbUtils.validarConexion; the last six (local taxes, leyendas, comercio
        /// exterior, parcial construcción, aerolíneas and carta porte) receive the raw connection.
        /// </summary>
        public ComprobanteService(IDbConnection connection,
                                  Common.src.Model.Configuraciones.Configuracion configuracion,
                                  string BD = null,
                                  IComprobanteRepository comprobanteRepository = null,
                                  ICFDIRelacionadosService cfdiRelacionadosService = null,
                                  IEmisorService emisorService = null,
                                  IReceptorService receptorService = null,
                                  IConceptoService conceptoService = null,
                                  IImpuestoService impuestoService = null,
                                  ITimbreFiscalService timbreFiscalService = null,
                                  IPagosService pagoService = null,
                                  IInformacionGlobalService informacionGlobalService = null,
                                  Negocio.src.Contratos.Nomina.Nomina12.INominaService nomina12Service = null,
                                  Negocio.src.Contratos.Nomina.Nomina11.INominaService nomina11Service = null,
                                  IImpuestoLocalService iIImpuestoLocalService = null,
                                  ILeyendasFiscalesService leyendas = null,
                                  IComercioExteriorService comercioExteriorService = null,
                                  IParcialConstruccionService parcialConstruccion = null,
                                  IAerolineasService aerolineasService = null,
                                  ICartaPorteService cartaPorteService = null)
        {

            this._BD = BD;
            // Both Polly objects are created on every call of this constructor, whatever
            // collaborators were injected, so add has a policy even when every collaborator is a
            // test double.
            this._timeoutExceptionPolly = new TimeoutExceptionPolicy();
            this._configuracionPolly = new ConfiguracionPolly();

            // The repository is resolved first, but nothing here depends on that order; each
            // default is built independently from the same two arguments.
            _comprobanteRepository = comprobanteRepository ??
                new ComprobanteRepository(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                          configuracion,
                                          BD: null);

            _cfdiRelacionadosService = cfdiRelacionadosService ??
                    new CFDIRelacionadosService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                                configuracion,
                                                null,
                                                cfdiRelacionadoService: null);

            _emisorService = emisorService ??
                new EmisorService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                  configuracion,
                                  null);

            _receptorService = receptorService ??
                new ReceptorService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                    configuracion,
                                    null);

            _conceptoService = conceptoService
                ?? new ConceptoService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                       configuracion,
                                       null,
                                       null,
                                       null,
                                       null,
                                       null,
                                       null,
                                       null);

            _impuestoService = impuestoService ??
                new ImpuestoService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                    configuracion,
                                    null,
                                    null,
                                    null);

            _timbreFiscalService = timbreFiscalService
                ?? new TimbreFiscalService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection), configuracion, timbreFiscalRepository: null);

            _pagoService = pagoService ??
                new Negocio.Servicio.PagoService.PagosService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                                               configuracion,
                                                               null,
                                                               null,
                                                               null);

            _informacionGlobalervice = informacionGlobalService
                ?? new src.Servicio.CFDI.Comprobante.InformacionGlobalService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                                                              configuracion,
                                                                              informacionGlobalRespository: null);


            _nomina12Service = nomina12Service ??
                              new Negocio.Servicio.NominaService.Nomina12.NominaService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                                                                         configuracion,
                                                                                         null,
                                                                                         null,
                                                                                         null,
                                                                                         null,
                                                                                         null,
                                                                                         null,
                                                                                         null);

            _nomina11Service = nomina11Service ??
                                  new Negocio.src.Servicio.NominaService.Nomina11.NominaService(Common.src.Utilerias.ConexionDbUtils.validarConexion(connection),
                                                                                                configuracion,
                                                                                                null,
                                                                                                null,
                                                                                                null,
                                                                                                null,
                                                                                                null);


            this._iIImpuestoLocalService = iIImpuestoLocalService
                                 ?? new Negocio.src.Servicio.Impuestos_locales.ImpuestoLocalService(connection, configuracion, null, null, null);

            _leyendas = leyendas
                      ?? new Negocio.src.Servicio.CFDI.Comprobante.LeyendasFiscalesService(connection,
                                                                                           configuracion,
                                                                                           null,
                                                                                           null,
                                                                                           null);


            this._comercioExteriorService = comercioExteriorService
                                          ?? new ComercioExteriorService(connection, configuracion, null, null, null, null, null, null);

            this._parcialConstruccionService = parcialConstruccion
                                             ?? new ParcialConstruccionService(connection, configuracion, null, null, null);

            this._aerolineasService = aerolineasService
                                    ?? new AerolineasService(connection, configuracion, null, null);

            this._cartaPorteService = cartaPorteService
                                    ?? new CartaPorteService(connection, configuracion, null, null, null, null);
        }

        /// <summary>
        /// Leaves every field null, including the repository and both Polly objects, so any other
        /// member called on an instance built this way dereferences a null field.
        /// </summary>
        public ComprobanteService()
        {

        }

        public bool update(Common.src.Model.ComprobanteModel value)
        {
            // Converts the model to its entity form first, because the repository works only on
            // entities, never on ComprobanteModel.
            var data = value.MapingModelToEntities();
            return this._comprobanteRepository.update(data);
        }

        /// <summary>
        /// Async form of updateEstatus. It forwards the same four strings unchanged and returns the
        /// repository's flag.
        /// </summary>
        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            return await this._comprobanteRepository.updateEstatusAsync(uuid, estatus, cancelable, estatusCancelacion);
        }

        /// <summary>
        /// Synchronous form. It passes the UUID and the three status strings straight to the
        /// repository.
        /// </summary>
        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            return this._comprobanteRepository.updateEstatus(uuid, estatus, cancelable, estatusCancelacion);
        }

        /// <summary>
        /// Inserts one comprobante under the timeout policy. It returns the id the repository
        /// produced, or 0 when anything throws. Every exception is caught and logged with
        /// TipoLog.LOG_INFO, so callers must treat 0 as the failure signal.
        /// </summary>
        public int add(Comprobante value)
        {
            // id stays 0 unless the policy completes with a result, so 0 is also the value
            // returned after any caught exception.
            var id = 0;
            // uuid and path start as empty strings, so the log line in the catch block still has
            // values if reading them fails.
            var uuid = "";
            var path = "";
            PolicyResult<int> result = null;
            try
            {
                uuid = value.UUID;
                path = value.PathFull;

                if (value == null)
                {
                    throw new System.ArgumentNullException("Comprobante nulo");
                }



                // ExecuteAndCapture does not rethrow handled faults. It returns a PolicyResult
                // whose Outcome and FinalException describe a failure, and the check below turns
                // that captured failure back into an exception for the catch block.
                result = this._timeoutExceptionPolly.GetPolicies(_configuracionPolly).ExecuteAndCapture(() =>
                                      this._comprobanteRepository.add(value));

                // Both conditions must hold to rethrow. Otherwise Result is taken, which is the
                // repository's id on success and default(int), 0, on a failure that carries no
                // exception.
                if (result.Outcome == OutcomeType.Failure && result.FinalException != null)
                {
                    throw result.FinalException;
                }
                else
                {
                    id = result.Result;
                }




            }
            catch (Exception ex)
            {
                // uuid and path hold whatever was read before the failure, so an exception thrown
                // early leaves them empty in the message.
                LoggerService.LogError(" UUID = " + uuid + " | Path = " + path + " | " + ex.Message + " ", TipoLog.LOG_INFO);
            }
            return id;
        }

        /// <summary>
        /// Async counterpart of add without the timeout policy. The repository call is awaited
        /// directly; any exception is logged in the same format, and the method then returns 0.
        /// </summary>
        public async Task<int> addAsync(Comprobante value)
        {
            var id = 0;
            var uuid = "";
            var url = "";

            try
            {
                uuid = value.UUID;
                url = value.PathFull;

                if (value == null)
                {
                    throw new System.ArgumentNullException("Comprobante nulo");
                }
                // Only a completed await assigns id, so a thrown exception leaves the initial 0 in
                // place.
                id = await this._comprobanteRepository.addAsync(value);

            }
            catch (Exception ex)
            {
                LoggerService.LogError(" UUID = " + uuid + " | Path = " + url + " | " + ex.Message + " ", TipoLog.LOG_INFO);
            }
            return id;
        }

        /// <summary>
        /// Deletes by the single key value, with no cascade to sub-part services, unlike deleteAll
        /// and deleteByProcedencia.
        /// </summary>
        public bool delete(string Value)
        {
            return this._comprobanteRepository.delete(Value);
        }

        /// <summary>
        /// Clears every sub-part store and then the comprobante store. Each call's flag overwrites
        /// result, so the returned value is the comprobante repository's flag. An exception from
        /// any service ends the sequence and leaves the later stores untouched.
        /// </summary>
        public bool deleteAll()
        {
            var result = false;

            // Nómina 1.1, nómina 1.2, stamp, receptor and emisor go first. The order among the
            // services may change, but the repository call must stay after all of them.
            result = this._nomina11Service.deleteAll();
            result = this._nomina12Service.deleteAll();
            result = this._timbreFiscalService.deleteAll();
            result = this._receptorService.deleteAll();
            result = this._emisorService.deleteAll();
            result = this._informacionGlobalervice.deleteAll();
            result = this._cfdiRelacionadosService.deleteAll();
            result = this._pagoService.deleteAll();
            result = this._impuestoService.deleteAll();
            result = this._conceptoService.deleteAll();
            result = this._iIImpuestoLocalService.deleteAll();
            result = this._leyendas.deleteAll();
            result = this._comercioExteriorService.deleteAll();
            result = this._parcialConstruccionService.deleteAll();
            result = this._aerolineasService.deleteAll();
            result = this._cartaPorteService.deleteAll();

            // Runs after every sub-part, so the comprobante rows are removed once the rows related
            // to them are gone.
            result = this._comprobanteRepository.deleteAll();
            return result;
        }

        /// <summary>
        /// Same cascade as deleteAll, limited to one procedencia and with a different service
        /// order. Again, only the final repository flag reaches the caller.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            bool result = false;
            result = _cfdiRelacionadosService.deleteByProcedencia(procedencia);
            result = _emisorService.deleteByProcedencia(procedencia);
            result = _receptorService.deleteByProcedencia(procedencia);
            result = _conceptoService.deleteByProcedencia(procedencia);
            result = _informacionGlobalervice.deleteByProcedencia(procedencia);
            result = _impuestoService.deleteByProcedencia(procedencia);
            result = _timbreFiscalService.deleteByProcedencia(procedencia);
            result = _pagoService.deleteByProcedencia(procedencia);
            result = _nomina11Service.deleteByProcedencia(procedencia);
            result = _nomina12Service.deleteByProcedencia(procedencia);
            result = _aerolineasService.deleteByProcedencia(procedencia);
            result = _iIImpuestoLocalService.deleteByProcedencia(procedencia);
            result = _leyendas.deleteByProcedencia(procedencia);
            result = _comercioExteriorService.deleteByProcedencia(procedencia);
            result = _parcialConstruccionService.deleteByProcedencia(procedencia);
            result = _cartaPorteService.deleteByProcedencia(procedencia);
            // Uses deleteWhereProcedencia and stays last, after all sub-part services have removed
            // their rows for this procedencia.
            result = _comprobanteRepository.deleteWhereProcedencia(procedencia);
            return result;
        }

        /// <summary>
        /// Looks up by Id and maps the result. There is no null check here, so a missing row gives
        /// whatever MapingEntitiesToModel returns for null.
        /// </summary>
        public Common.src.Model.ComprobanteModel get(string Id)
        {
            var data = this._comprobanteRepository.findOne(Id);
            return data.MapingEntitiesToModel();
        }

        /// <summary>
        /// Async form of get, with the same lookup and mapping and no null check.
        /// </summary>
        public async Task<Common.src.Model.ComprobanteModel> getAsync(string Id)
        {
            Comprobante comprobante = await _comprobanteRepository.findOneAsync(Id);
            return comprobante.MapingEntitiesToModel();
        }

        /// <summary>
        /// The repository filters by both uuid and procedencia, and every match is mapped to a
        /// model.
        /// </summary>
        public IEnumerable<Common.src.Model.ComprobanteModel> getAllSoloProcedenciaUUID(string uuid, string procedencia)
        {
            var data = this._comprobanteRepository.findAllUUIDProcedencia(uuid, procedencia);
            return data.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Returns true unless findOne returns null. The whole entity is loaded just to test that
        /// it exists.
        /// </summary>
        public bool isComprobante(string Id)
        {
            var validador = true;
            var comprobante = this._comprobanteRepository.findOne(Id);
            if (comprobante == null)
            {
                validador = false;
            }
            return validador;
        }

        /// <summary>
        /// Maps every stored comprobante. Nothing is filtered, so the result grows with the table.
        /// </summary>
        public IEnumerable<Common.src.Model.ComprobanteModel> getAll()
        {
            var data = this._comprobanteRepository.findAll();
            return data.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Loads every comprobante through findAll and counts the materialized list, so the cost
        /// grows with the table. An empty table gives 0.
        /// </summary>
        public int countComprobante()
        {
            int data = 0;
            data = _comprobanteRepository.findAll().ToList().Count;
            return data;
        }

        /// <summary>
        /// Deletes only the comprobante row matching both keys, and leaves sub-part rows to their
        /// own services.
        /// </summary>
        public bool delete(string uuid, string procedencia)
        {
            return this._comprobanteRepository.deleteWhereUUIDAndProcedencia(uuid, procedencia);
        }

        /// <summary>
        /// Builds the full model. The repository row is mapped first, then each sub-part service is
        /// queried with the same uuid and TipoProcedencia. A result is attached only when it is
        /// non-null, so a missing part keeps the model's existing value.
        /// </summary>
        public Common.src.Model.ComprobanteModel getListByUUIDAndProcedenciaCFDI(string uuid, string TipoProcedencia)
        {
            Common.src.Model.ComprobanteModel response = null;
            var comprobante = this._comprobanteRepository.findAnByUUIDAndProcedencia(uuid, TipoProcedencia);

            // Every later branch assigns into response, so a null mapping result here would fail
            // at the first non-null sub-part.
            response = comprobante.MapingEntitiesToModel();

            var cFDIRelacionados = _cfdiRelacionadosService.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (cFDIRelacionados != null)
            {
                response.CFDIRelacionados = cFDIRelacionados;
            }

            var emisor = _emisorService.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (emisor != null)
            {
                response.Emisor = emisor;
            }

            var receptor = _receptorService.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (receptor != null)
            {
                response.Receptor = receptor;
            }

            var conceptos = _conceptoService.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (conceptos != null)
            {
                // Conceptos arrive as a sequence and are materialized with ToList before they are
                // assigned to the model's list property.
                response.Conceptos = conceptos.ToList();
            }

            var impuesto = _impuestoService.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (impuesto != null)
            {
                response.ImpuestoModel = impuesto;
            }

            var timbreFiscal = _timbreFiscalService.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (timbreFiscal != null)
            {
                response.TimbreFiscal = timbreFiscal;
            }

            var pago = this._pagoService.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (pago != null)
            {
                response.Pagos = pago;
            }

            // Nómina lists are checked twice: a null result and an empty one both leave Nominas11
            // unchanged. For example, a comprobante without payroll gets an empty sequence and
            // keeps the model's default. Count() and ToList() each enumerate the sequence, so a
            // lazy source runs twice.
            var nominas11 = _nomina11Service.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (nominas11 != null)
            {
                if (nominas11.Count() > 0)
                {
                    response.Nominas11 = nominas11.ToList();
                }
            }

            // Same null-then-empty check for nómina 1.2, with the same double enumeration.
            var nominas12 = _nomina12Service.getListByUUIDAndProcedenciaCFDI(uuid, TipoProcedencia);
            if (nominas12 != null)
            {
                if (nominas12.Count() > 0)
                {
                    response.Nominas12 = nominas12.ToList();
                }
            }

            // Parts without a matching branch above, such as aerolíneas or carta porte, are not
            // attached by this method.
            return response;
        }

        /// <summary>
        /// Looks up one comprobante in the repository by uuid and procedencia, without sub-parts;
        /// getListByUUIDAndProcedenciaCFDI adds those.
        /// </summary>
        public Common.src.Model.ComprobanteModel getByFirstOrDefault(string uuid, string TipoProcedencia)
        {
            var comprobante = this._comprobanteRepository.findAnByUUIDAndProcedencia(uuid, TipoProcedencia);
            return comprobante.MapingEntitiesToModel();
        }

        /// <summary>
        /// Searches an already loaded collection in memory, matching UUID only with ordinal,
        /// case-sensitive string equality. It returns null for a null collection or when nothing
        /// matches. With several matches, the first in enumeration order wins: models with UUID "A"
        /// from procedencias X then Y return the X one.
        /// </summary>
        public Common.src.Model.ComprobanteModel getByFirstOrDefaultSinProcedencia(IEnumerable<Common.src.Model.ComprobanteModel> comprobantes, string uuid)
        {
            Common.src.Model.ComprobanteModel response = null;
            if (comprobantes != null)
            {
                var DataComprobantes = comprobantes.Where(comprobanteCFDI => comprobanteCFDI.UUID == uuid);
                if (DataComprobantes != null)
                {
                    // FirstOrDefault enumerates the filter only up to the first match, so the rest
                    // of the collection is not read.
                    response = DataComprobantes.FirstOrDefault();
                    DataComprobantes = Enumerable.Empty<Common.src.Model.ComprobanteModel>();
                    DataComprobantes = null;
                }
            }
            return response;
        }

        /// <summary>
        /// Same in-memory search, but both UUID and Procedencia must match exactly. For a list
        /// [(A,X), (A,Y)], the arguments ("A","Y") skip the first entry and return the second, and
        /// ("A","Z") returns null.
        /// </summary>
        public Common.src.Model.ComprobanteModel getByFirstOrDefault(IEnumerable<Common.src.Model.ComprobanteModel> comprobantes, string uuid, string TipoProcedencia)
        {
            Common.src.Model.ComprobanteModel response = null;
            if (comprobantes != null)
            {
                // TipoProcedencia is compared with ==, so a null argument matches only models
                // whose Procedencia is also null.
                var DataComprobantes = comprobantes.Where(comprobanteCFDI => comprobanteCFDI.UUID == uuid && TipoProcedencia == comprobanteCFDI.Procedencia);
                if (DataComprobantes != null)
                {
                    response = DataComprobantes.FirstOrDefault();
                    DataComprobantes = Enumerable.Empty<Common.src.Model.ComprobanteModel>();
                    DataComprobantes = null;
                }
            }
            return response;
        }

        /// <summary>
        /// Forwards the UUID, reason text and discount amount unchanged; the repository flag is the
        /// result.
        /// </summary>
        public bool updateMotivoDescuentoYDescuento(string uuid, string motivoDescuento, double descuento)
        {
            return _comprobanteRepository.updateMotivoDescuentoYDescuento(uuid, motivoDescuento, descuento);
        }

        /// <summary>
        /// Returns every comprobante of one procedencia, mapped to models, without sub-parts.
        /// </summary>
        public IEnumerable<Common.src.Model.ComprobanteModel> getAllProcedenciaCFDI(string procedencia)
        {
            var data = this._comprobanteRepository.findAllProcedencia(procedencia);
            return data.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// Passes a fixed "ASC" direction along with the search parameters, so callers of this
        /// method cannot ask for descending order.
        /// </summary>
        public IEnumerable<Common.src.Model.ComprobanteModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL)
        {
            var data = this._comprobanteRepository.findAllProcedenciaFull(procedencia, ParametrosBusquedaSQL, "ASC");
            return data.MapingIEnumerableEntitiesToModel();
        }

        /// <summary>
        /// fechaCancelacion may be null, and it is forwarded to the repository unchanged.
        /// </summary>
        public bool updateEstatusYFechaCancelacion(string uuid, string status, DateTime? fechaCancelacion)
        {
            return this._comprobanteRepository.updateEstatusYFechaCancelacion(uuid, status, fechaCancelacion);
        }

        /// <summary>
        /// The four IVA totals are doubles passed by position, so swapping two arguments at a call
        /// site still compiles and stores the wrong breakdown. Keep the call order matching the
        /// parameter names.
        /// </summary>
        public async Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento,
                                                                       double totalTrasladadoIVACero,
                                                                       double totalTrasladadoIVAOcho,
                                                                       double totalTrasladadoIVADieciseis)
        {
            return await this._comprobanteRepository.updateDesgloseImportesTrasladadosAsync(uuid, totalTrasladadoIVAExento, totalTrasladadoIVACero, totalTrasladadoIVAOcho, totalTrasladadoIVADieciseis);
        }

        /// <summary>
        /// Async form of getByFirstOrDefault(uuid, TipoProcedencia), with the same null handling
        /// left to the mapper.
        /// </summary>
        public async Task<Common.src.Model.ComprobanteModel> getByFirstOrDefaultAsync(string uuid, string TipoProcedencia)
        {
            var comprobante = await this._comprobanteRepository.findAnByUUIDAndProcedenciaAsync(uuid, TipoProcedencia);
            return comprobante.MapingEntitiesToModel();
        }

        /// <summary>
        /// Returns the stored status string for the UUID exactly as the repository gives it.
        /// </summary>
        public async Task<string> getWhereEstatusAsync(string uuid)
        {
            return await _comprobanteRepository.findWhereEstatusAsync(uuid);
        }

        /// <summary>
        /// Synchronous form of getWhereEstatusAsync.
        /// </summary>
        public string getWhereEstatus(string uuid)
        {
            return _comprobanteRepository.findWhereEstatus(uuid);
        }

        /// <summary>
        /// Works like isComprobante, but looks up by UUID through findOneUUID instead of by Id. It
        /// returns false only when that lookup gives null.
        /// </summary>
        public bool isUUID(string uuid)
        {
            var validador = true;
            var comp = this._comprobanteRepository.findOneUUID(uuid);
            if (comp == null)
            {
                validador = false;
            }
            return validador;
        }

        /// <summary>
        /// Returns repository entities without mapping them, unlike the other readers here, which
        /// return ComprobanteModel.
        /// </summary>
        public async Task<IEnumerable<Comprobante>> findAllVersionFullAsync(string version)
        {
            return await this._comprobanteRepository.findAllVersionFullAsync(version);
        }

        /// <summary>
        /// Here fechaCancelacion is a string, unlike the DateTime? taken by
        /// updateEstatusYFechaCancelacion. It is forwarded together with the status and certifier
        /// unchanged.
        /// </summary>
        public bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            return this._comprobanteRepository.updateColumnas(uuid, estatus, pacCertificador, fechaCancelacion);
        }

        /// <summary>
        /// Async form of updateColumnas, with the same four strings and the repository's flag as
        /// the result.
        /// </summary>
        public async Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            return await this._comprobanteRepository.updateColumnasAsync(uuid, estatus, pacCertificador, fechaCancelacion);
        }
    }
}
