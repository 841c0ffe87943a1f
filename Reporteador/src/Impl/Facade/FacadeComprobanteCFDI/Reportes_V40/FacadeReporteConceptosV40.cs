/*
 * Builds the parameters for the version 4.0 concept report by joining each concept line with the
 * data of the voucher it belongs to. get() first loads the concepts for the given vouchers and
 * origin type through ConceptoService into _conceptos, then hands them to getQuick. getQuick calls
 * loadAll on the voucher, issuer, receiver and fiscal stamp adapters, then processes the concepts
 * in parallel. For each concept it attaches those four parts and the concept's transferred and
 * withheld taxes, and adds one ParametrosReporteConceptos to the builder. getLSlow does the same
 * one concept at a time through the adapters' slow lookups. Dispose releases the adapters and the
 * lists, then forces a full garbage collection.
 */
using Common.Contratos;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.Servicio;
using Negocio.src.Contratos;
using Reporteador.src.Impl.Adaptadores.Concepto.Impuesto.Retenio;
using Reporteador.src.Impl.Adaptadores.Concepto.Impuesto.Trasladado;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40
{
    /// <summary>
    /// Clase que contiene la lógica para generar parámetros para el reporte de conceptos 4.0
    /// </summary>
    public class FacadeReporteConceptosV40 : IMappingReporte, IDisposable
    {
        /// <summary>
        /// Shared by the six adapters built in the constructor and by the ConceptoService in
        /// extraerConceptos. Dispose never disposes it, so the caller keeps ownership of the
        /// connection.
        /// </summary>
        private readonly IDbConnection _connection;
        private IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// Vouchers whose UUIDs, together with _TipoProcedencia, select the concepts in
        /// extraerConceptos.
        /// </summary>
        private IEnumerable<ComprobanteModel> _comprobantes;
        private TipoProcedencia _TipoProcedencia;
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        private ConceptoTrasladadoAdapter _trasladadoAdapter;
        private ConceptoRetenidoAdapter _retenido;
        /// <summary>
        /// Filled only by get(). Until then it is null, and getQuick and getLSlow skip all work and
        /// return an empty builder.
        /// </summary>
        private List<ConceptoModel> _conceptos;
        private readonly Configuracion configuracion;
        private int _totalCFDIs = 0;
        /// <summary>
        /// Progress counter shared by the parallel loop in getQuick. When items run one after
        /// another, the first log comes at item 102. The counter then resets to 0 and is
        /// incremented to 1, so later logs come every 101 items.
        /// </summary>
        private int _countConsecutivo = 0;


        /// <summary>
        /// Builds all six adapters at once over the same connection, configuration and origin type.
        /// Only the voucher, issuer, receiver and fiscal stamp adapters receive
        /// parametrosBusquedaSQL. The two tax adapters are built without it.
        /// </summary>
        public FacadeReporteConceptosV40(IDbConnection connection,
            IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia,
            int totalCFDIS,
            Configuracion configuracion,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IProcedenciaFactory comprobanteFactory = null)
        {
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _listadoFactory = comprobanteFactory;
            _comprobantes = comprobantes;
            _totalCFDIs = totalCFDIS;
            this.configuracion = configuracion;
            _comprobanteAdapter = new ComprobanteAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _emisor = new EmisorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _receptor = new ReceptorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _timbreFiscal = new TimbreFiscalAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _trasladadoAdapter = new ConceptoTrasladadoAdapter(_connection, _TipoProcedencia, configuracion);
            _retenido = new ConceptoRetenidoAdapter(_connection, _TipoProcedencia, configuracion);
        }

        /// <summary>
        /// Public entry point for the report data. If the concept query comes back empty, it throws
        /// instead of returning an empty builder. The catch rethrows with a bare throw, so the
        /// caller sees the original exception and stack trace.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder datos = new ParametrosReporteBuilder();
            try
            {
                // Kept in a field so that getQuick and Dispose work on the same list.
                _conceptos = extraerConceptos();
                if (_conceptos != null)
                {
                    int total = _conceptos.Count();
                    if (total <= 0)
                    {
                        throw new Exception($"No se encontró información para generar el reporte de conceptos 4.0");
                    }
                    // Replaces the empty builder with the one filled by getQuick. If _conceptos
                    // were null, the empty builder would be returned.
                    datos = getQuick();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return datos;
        }

        /// <summary>
        /// Produces one ParametrosReporteConceptos per concept by running the per-concept lookups
        /// across threads. It repeats the emptiness check from get(), so it also guards itself if
        /// called on its own.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder datos = new ParametrosReporteBuilder();
            int numberOfProcessors;
            try
            {
                int count = 1;
                if (_conceptos != null)
                {
                    int total = _conceptos.Count();
                    if (total <= 0)
                    {
                        throw new Exception($"No se encontró información para generar el reporte de conceptos");
                    }
                    LoggerService.LogInfo($"Recuperando información del reporte conceptos V40 | Total {total.ToString()}", TipoLog.LOG_INFO);
                    numberOfProcessors = Environment.ProcessorCount;

                    // These four loadAll calls run before the parallel loop, so every extraerQuick
                    // call inside the loop happens after loading. The tax adapters get no such
                    // call; their extraer runs once per concept.
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    // A thread-safe collection, because several threads add results at once. The
                    // bag does not keep insertion order, so the result order may differ from
                    // _conceptos.
                    ConcurrentBag<ParametrosReporteConceptos> resultado = new ConcurrentBag<ParametrosReporteConceptos>();

                    count = 1;
                    Parallel.ForEach(_conceptos, concepto =>
                    {
                        ParametrosReporteConceptos concep = new ParametrosReporteConceptos();
                        // Starts from an empty voucher. If the voucher lookup returns null, the
                        // issuer, receiver and stamp can still be attached to this placeholder.
                        ComprobanteModel comprobante = new ComprobanteModel();

                        string uuid = concepto.UUID;

                        #region OBTENER COMPROBANTE
                        ComprobanteModel model_comprobante = adaptarComprobante(uuid);
                        EmisorModel model_emisor = adaptarEmisor(uuid);
                        ReceptorModel model_receptor = adaptarReceptor(uuid);
                        TimbreFiscalModel model_timbre = adaptarTimbreFiscal(uuid);

                        // Each part is copied only when its lookup found something. A missing part
                        // leaves the voucher's default value for that property in place.
                        if (model_comprobante != null)
                        {
                            comprobante = model_comprobante;
                            model_comprobante = null;
                        }
                        if (model_emisor != null)
                        {
                            comprobante.Emisor = model_emisor;
                            model_emisor = null;
                        }
                        if (model_receptor != null)
                        {
                            comprobante.Receptor = model_receptor;
                            model_receptor = null;
                        }
                        if (model_timbre != null)
                        {
                            comprobante.TimbreFiscal = model_timbre;
                            model_timbre = null;
                        }
                        // Taxes are looked up by the concept's IdGuidConcepto and the voucher
                        // UUID. The third argument is not read by either helper.
                        IEnumerable<ConceptoImpuestoTrasladadoModel> conceptosTrasladados = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, model_comprobante);
                        IEnumerable<ConceptoImpuestoRetenidoModel> retenidos = adapterConceptoRetenido(uuid, concepto.IdGuidConcepto, model_comprobante);
                        if (conceptosTrasladados != null)
                        {
                            // ToList turns the lookup result into a concrete list stored on the
                            // concept. A null result leaves the concept's existing tax property
                            // unchanged.
                            concepto.ConceptoImpuestosTrasladados = conceptosTrasladados.ToList();
                            conceptosTrasladados = null;
                        }
                        if (retenidos != null)
                        {
                            concepto.ConceptoImpuestosRetenidos = retenidos.ToList();
                            retenidos = null;
                        }

                        #endregion

                        if (comprobante != null)
                        {
                            concep.Comprobante = comprobante;
                            comprobante = null;
                        }
                        if (concepto != null)
                        {
                            concep.Concepto = concepto;
                        }
                        // Exactly one entry is added per concept. For example, 250 concepts yield
                        // 250 report entries, even when every lookup for a concept returns null.
                        resultado.Add(concep);

                        // Logs progress roughly every hundred concepts, showing the running count
                        // against the total.
                        if (_countConsecutivo > 100)
                        {
                            LoggerService.LogInfo($"Recuperando la información de la BD conceptos V40 | {count} - {total}", TipoLog.LOG_INFO);
                            _countConsecutivo = 0;
                        }
                        count++;
                        _countConsecutivo++;
                        concep = null;
                    });
                    // The builder receives the bag itself, so consumers of
                    // ParametrosReporteConceptos should not rely on the concepts' original order.
                    datos.ParametrosReporteConceptos = resultado;
                    LoggerService.LogInfo("Término  la recuperación de la información del reporte de conceptos V40", TipoLog.LOG_INFO);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return datos;
        }

        /// <summary>
        /// Sequential variant of getQuick. It calls no loadAll and passes false to each adaptar
        /// method, so every lookup goes through the adapter's extraerSlow. Results go into a List
        /// in the same order as _conceptos.
        /// </summary>
        private ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder datos = new ParametrosReporteBuilder();
            try
            {
                if (_conceptos != null)
                {
                    int total = _conceptos.Count();
                    if (total <= 0)
                    {
                        throw new Exception($"No se encontró información para generar el reporte de conceptos");
                    }
                    LoggerService.LogInfo($"Recuperando información del reporte conceptos V40 | Total {total.ToString()}", TipoLog.LOG_INFO);
                    List<ParametrosReporteConceptos> resultado = new List<ParametrosReporteConceptos>();
                    foreach (ConceptoModel conceptoModel in this._conceptos)
                    {
                        ParametrosReporteConceptos concep = new ParametrosReporteConceptos();
                        ComprobanteModel comprobante = new ComprobanteModel();

                        string uuid = conceptoModel.UUID;

                        #region OBTENER COMPROBANTE
                        // false selects extraerSlow in adaptarComprobante; the next three calls do
                        // the same for issuer, receiver and stamp.
                        ComprobanteModel model_comprobante = this.adaptarComprobante(uuid, false);
                        EmisorModel model_emisor = this.adaptarEmisor(uuid, false);
                        ReceptorModel model_receptor = this.adaptarReceptor(uuid, false);
                        TimbreFiscalModel model_timbre = this.adaptarTimbreFiscal(uuid, false);

                        if (model_comprobante != null)
                        {
                            comprobante = model_comprobante;
                            model_comprobante = null;
                        }
                        if (model_emisor != null)
                        {
                            comprobante.Emisor = model_emisor;
                            model_emisor = null;
                        }
                        if (model_receptor != null)
                        {
                            comprobante.Receptor = model_receptor;
                            model_receptor = null;
                        }
                        if (model_timbre != null)
                        {
                            comprobante.TimbreFiscal = model_timbre;
                            model_timbre = null;
                        }
                        IEnumerable<ConceptoImpuestoTrasladadoModel> conceptosTrasladados = this.adapterConceptoTrasladado(uuid, conceptoModel.IdGuidConcepto, model_comprobante);
                        IEnumerable<ConceptoImpuestoRetenidoModel> retenidos = this.adapterConceptoRetenido(uuid, conceptoModel.IdGuidConcepto, model_comprobante);
                        if (conceptosTrasladados != null)
                        {
                            conceptoModel.ConceptoImpuestosTrasladados = conceptosTrasladados.ToList();
                            conceptosTrasladados.ToList().Clear();
                            conceptosTrasladados = null;
                        }
                        if (retenidos != null)
                        {
                            conceptoModel.ConceptoImpuestosRetenidos = retenidos.ToList();
                            retenidos.ToList().Clear();
                            retenidos = null;
                        }

                        #endregion

                        if (comprobante != null)
                        {
                            concep.Comprobante = comprobante;
                            comprobante = null;
                        }
                        if (conceptoModel != null)
                        {
                            concep.Concepto = conceptoModel;
                        }
                        resultado.Add(concep);
                        concep = null;
                    }
                    // Unlike getQuick, this list keeps the concepts in input order.
                    datos.ParametrosReporteConceptos = resultado;

                    LoggerService.LogInfo("Término  la recuperación de la información del reporte de conceptos V40", TipoLog.LOG_INFO);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return datos;
        }

        /// <summary>
        /// Creates a new ConceptoService on the shared connection, filtered by the stored vouchers
        /// and origin type. ToList fixes the result into one list, so the later Count() and the
        /// parallel enumeration both see the same items.
        /// </summary>
        private List<ConceptoModel> extraerConceptos()
        {
            IConceptoService _service = new ConceptoService(_connection, this.configuracion);
            return _service.getAllWhereListUUIDAndTipoProcedencia(_comprobantes, _TipoProcedencia).ToList();
        }

        /// <summary>
        /// Returns whatever the voucher adapter gives back, which may be null; callers check for
        /// that. isQuick defaults to true, so calls without a flag, as in getQuick, use
        /// extraerQuick.
        /// </summary>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            ComprobanteModel model = null;
            if (isQuick)
            {
                model = _comprobanteAdapter.extraerQuick(uuid);
            }
            else
            {
                model = _comprobanteAdapter.extraerSlow(uuid);
            }
            return model;
        }

        /// <summary>
        /// Same quick or slow dispatch as adaptarComprobante, applied to the issuer adapter.
        /// </summary>
        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            EmisorModel model = null;
            if (isQuick)
            {
                model = _emisor.extraerQuick(uuid);
            }
            else
            {
                model = _emisor.extraerSlow(uuid);
            }
            return model;
        }

        /// <summary>
        /// Same quick or slow dispatch, applied to the fiscal stamp adapter.
        /// </summary>
        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel model = null;
            if (isQuick)
            {
                model = _timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                model = _timbreFiscal.extraerSlow(uuid);
            }
            return model;
        }

        /// <summary>
        /// Same quick or slow dispatch, applied to the receiver adapter.
        /// </summary>
        public ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {
            ReceptorModel model = null;
            if (isQuick)
            {
                model = _receptor.extraerQuick(uuid);
            }
            else
            {
                model = _receptor.extraerSlow(uuid);
            }
            return model;
        }

        /// <summary>
        /// The adapter takes the concept id first and the UUID second, the reverse of this helper's
        /// parameter order. The comprobante parameter is not used.
        /// </summary>
        private IEnumerable<ConceptoImpuestoTrasladadoModel> adapterConceptoTrasladado(string uuid, string IdGuidConcepto, ComprobanteModel comprobante)
        {
            return _trasladadoAdapter.extraer(IdGuidConcepto, uuid);
        }

        /// <summary>
        /// Same argument order as the transferred-tax helper: concept id first, then UUID. The
        /// comprobante parameter is ignored here as well.
        /// </summary>
        private IEnumerable<ConceptoImpuestoRetenidoModel> adapterConceptoRetenido(string uuid, string IdGuidConcepto, ComprobanteModel comprobante)
        {
            return _retenido.extraer(IdGuidConcepto, uuid);
        }

        /// <summary>
        /// Each member is checked for null before it is released and then set to null, so a second
        /// Dispose call skips what was already released. The connection is not touched.
        /// </summary>
        public void Dispose()
        {
            if (_conceptos != null)
            {
                _conceptos.Clear();
                _conceptos = null;
            }
            if (_comprobanteAdapter != null)
            {
                _comprobanteAdapter.Dispose();
                _comprobanteAdapter = null;
            }
            if (_emisor != null)
            {
                _emisor.Dispose();
                _emisor = null;
            }
            if (_receptor != null)
            {
                _receptor.Dispose();
                _receptor = null;
            }
            if (_timbreFiscal != null)
            {
                _timbreFiscal.Dispose();
                _timbreFiscal = null;
            }
            if (_comprobantes != null)
            {
                _comprobantes.ToList().Clear();
                _comprobantes = null;
            }
            if (_trasladadoAdapter != null)
            {
                _trasladadoAdapter.Dispose();
                _trasladadoAdapter = null;
            }
            if (_retenido != null)
            {
                _retenido.Dispose();
                _retenido = null;
            }
            // Waits for pending finalizers, then forces a collection of every generation up to 2.
            // Objects released above can then be reclaimed right away instead of at the runtime's
            // next collection.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
