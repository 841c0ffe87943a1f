/*
 * Builds the data set for a report of CFDI 3.3 concepts billed on behalf of third parties. It
 * first asks a ConceptoService for the concepts of the given comprobantes and procedencia joined
 * with their third-party records. It then bulk-loads comprobante, emisor, receptor and timbre data
 * through adapters. A parallel loop pairs each concept with a header model and attaches the
 * concept's transferred and withheld third-party taxes. Callers call get() for the filled
 * ParametrosReporteBuilder, then Dispose, which releases the adapters and forces a garbage
 * collection.
 */
using Common.src.Enum;
using Common.src.Model;
using ConceptoPorCuentaParte = Common.src.Model.ConceptoPorCuentaParte;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.Servicio;
using Negocio.src.Contratos;
using Negocio.src.Mappers.Listados;
using Reporteador.src.Impl.Adaptadores.Concepto;
using Reporteador.src.Impl.Adaptadores.Concepto.CuentaTerceros.Impuestos.Retenidos;
using Reporteador.src.Impl.Adaptadores.Concepto.CuentaTerceros.Impuestos.Trasladados;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;
using System;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using Common.Loggin;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33
{
    /// <summary>
    /// Holds one adapter per data section, all sharing the same connection, procedencia and
    /// configuration, so a single instance serves one report run.
    /// </summary>
    public class FacadeReporteConceptosTercerosV3 : IMappingReporte, IDisposable
    {
        /// <summary>
        /// Owned by the caller: every adapter and the concept service read through it, and Dispose
        /// does not close it.
        /// </summary>
        private readonly IDbConnection _connection;

        private IProcedenciaFactory _listadoFactory;
        private IEnumerable<ComprobanteModel> _comprobantes;
        private TipoProcedencia _TipoProcedencia;
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        private TerceroTrasladadoAdapter _trasladadoAdapter;
        private TerceroRetenidoAdapter _retenido;

        private int _totalCFDIs = 0;
        /// <summary>
        /// Throttles progress logging from the parallel loop: once more than 100 concepts have been
        /// counted, one log line is written and the counter restarts at zero.
        /// </summary>
        private int _countConsecutivo = 0;

        private List<ConceptoModel> _conceptos;


        private readonly Configuracion configuracion;

        /// <summary>
        /// Creates all six adapters up front. Only the four header adapters receive
        /// parametrosBusquedaSQL; the two tax adapters are built from connection, procedencia and
        /// configuration. The optional factory is only stored.
        /// </summary>
        public FacadeReporteConceptosTercerosV3(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFDIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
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

            _trasladadoAdapter = new TerceroTrasladadoAdapter(_connection, _TipoProcedencia, configuracion);
            _retenido = new TerceroRetenidoAdapter(_connection, _TipoProcedencia, configuracion);
        }

        /// <summary>
        /// Loads the concepts, then delegates to getQuick. If the service returns null, an empty
        /// builder comes back; if it returns an empty list, an exception is thrown. The catch
        /// rethrows unchanged, so the caller sees the original stack.
        /// </summary>
        public ParametrosReporteBuilder @get()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                // Must run before getQuick, which reads _conceptos and does not load it itself.
                _conceptos = this.extraerConceptos();
                if (_conceptos != null)
                {
                    var total = _conceptos.Count();
                    if (total <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de conceptos 3.3");
                    }
                    builder = getQuick();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return builder;
        }

        /// <summary>
        /// Does the heavy work. The header adapters are bulk-loaded once, then each concept is
        /// processed on a worker thread and its result added to a thread-safe bag.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                int count = 1;
                if (_conceptos != null)
                {
                    int total = _conceptos.Count();
                    if (total <= 0)
                    {
                        throw new Exception("No se encontró información para generar el reporte de conceptos terceros");
                    }
                    LoggerService.LogInfo("Recuperando información del reporte conceptos terceros v33 | Total " + total.ToString());

                    // Leaves two cores free but never drops below one worker, e.g. 8 cores give 6
                    // workers, while 2 cores give max(1, 0) = 1.
                    int procesadores = Environment.ProcessorCount;

                    // Each header adapter is loaded before the loop starts, so the per-concept
                    // extraerQuick calls below run against already-loaded adapters from several
                    // threads at once.
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();
                    // Several workers add at the same time, hence the concurrent bag. It does not
                    // keep the order of _conceptos, so report rows may come out in any order.
                    ConcurrentBag<ParametrosReporteConceptos> TCBag = new ConcurrentBag<ParametrosReporteConceptos>();
                    count = 1;
                    Parallel.ForEach(_conceptos, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, procesadores - 2) }, concepto =>
                    {
                        ParametrosReporteConceptos parametrosReporteConceptos = new ParametrosReporteConceptos();

                        // Starts from an empty model, so emisor, receptor and timbre can still be
                        // attached when the comprobante lookup returns null.
                        ComprobanteModel comprobanteModel = new ComprobanteModel();

                        var uuid = concepto.UUID;

                        var comprobante = this.adaptarComprobante(uuid, true);
                        var emisor = this.adaptarEmisor(uuid, true);
                        var receptor = this.adaptarReceptor(uuid, true);
                        var timbre = this.adaptarTimbreFiscal(uuid, true);

                        if (comprobante != null)
                        {
                            comprobanteModel = comprobante;
                            comprobante = null;
                        }
                        if (emisor != null)
                        {
                            comprobanteModel.Emisor = emisor;
                            emisor = null;
                        }
                        if (receptor != null)
                        {
                            comprobanteModel.Receptor = receptor;
                            receptor = null;
                        }
                        if (timbre != null)
                        {
                            comprobanteModel.TimbreFiscal = timbre;
                            timbre = null;
                        }

                        // The concept's PorCuentaTerceroModel is read without a null check, so
                        // every concept must carry one. The tax lookups are keyed by the
                        // third-party id and the UUID; the helpers do not use their comprobante
                        // argument.
                        var trasladados = this.adapterConceptoTrasladado(uuid, concepto.PorCuentaTerceroModel.IdPorCuentaTercero, comprobante);
                        var retenidos = this.adapterConceptoRetenido(uuid, concepto.PorCuentaTerceroModel.IdPorCuentaTercero, comprobante);

                        if (trasladados != null)
                        {
                            // The concept's third-party model is filled in place, so the same
                            // object in _conceptos ends up carrying its tax lists.
                            concepto.PorCuentaTerceroModel.porCuentaTerceroTrasladadoModels = trasladados.ToList();
                            trasladados = null;
                        }
                        if (retenidos != null)
                        {
                            concepto.PorCuentaTerceroModel.porCuentaTerceroRetenidoModels = retenidos.ToList();
                            retenidos = null;
                        }

                        if (comprobanteModel != null)
                        {
                            parametrosReporteConceptos.Comprobante = comprobanteModel;
                            comprobanteModel = null;
                        }
                        if (concepto != null)
                        {
                            parametrosReporteConceptos.Concepto = concepto;
                        }

                        TCBag.Add(parametrosReporteConceptos);

                        // Progress counters are shared by all workers; the log line only gives an
                        // approximate position out of the total.
                        if (_countConsecutivo > 100)
                        {
                            LoggerService.LogInfo(String.Format("Recuperando la información de la BD conceptos terceros v33 | {0} - {1}", count, total));
                            _countConsecutivo = 0;
                        }

                        count++;
                        _countConsecutivo++;

                        parametrosReporteConceptos = null;
                    });
                    // The bag itself is handed to the builder, so the report sees every item added
                    // during the loop.
                    builder.ParametrosReporteConceptos = TCBag;
                    LoggerService.LogInfo("Término  la recuperación de la información del reporte de conceptos terceros v33");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return builder;
        }

        /// <summary>
        /// The service is built with only the connection and configuration; its other dependencies
        /// are passed as null. ToList runs the query at once, so the result can be counted and
        /// enumerated more than once.
        /// </summary>
        private List<ConceptoModel> extraerConceptos()
        {
            IConceptoService conceptoService = new ConceptoService(_connection, configuracion, null, null, null, null, null, null ,null);
            return conceptoService.getAllWhereListUUIDAndTipoProcedenciaJoinCuentaTerceros(_comprobantes, _TipoProcedencia).ToList();
        }

        /// <summary>
        /// isQuick picks the adapter's extraerQuick path over extraerSlow. getQuick always passes
        /// true, after loadAll has run on that adapter. The three adaptar methods below follow the
        /// same pattern for their own adapters.
        /// </summary>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            ComprobanteModel comprobanteModel = null;
            if (isQuick)
            {
                comprobanteModel = _comprobanteAdapter.extraerQuick(uuid);
            }
            else
            {
                comprobanteModel = _comprobanteAdapter.extraerSlow(uuid);
            }
            return comprobanteModel;
        }

        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            EmisorModel comprobante = null;
            if (isQuick)
            {
                comprobante = _emisor.extraerQuick(uuid);
            }
            else
            {
                comprobante = _emisor.extraerSlow(uuid);
            }
            return comprobante;
        }

        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel timbreFiscal = null;
            if (isQuick)
            {
                timbreFiscal = _timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                timbreFiscal = _timbreFiscal.extraerSlow(uuid);
            }
            return timbreFiscal;
        }

        public ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {
            ReceptorModel receptorModel = null;
            if (isQuick)
            {
                receptorModel = _receptor.extraerQuick(uuid);
            }
            else
            {
                receptorModel = _receptor.extraerSlow(uuid);
            }
            return receptorModel;
        }

        /// <summary>
        /// Note the argument order: the adapter takes the third-party id first and the UUID second.
        /// </summary>
        private IEnumerable<ConceptoPorCuentaParte.PorCuentaTerceroTrasladadoModel> adapterConceptoTrasladado(string uuid, string IdGuidTercero, ComprobanteModel comprobante)
        {
            return _trasladadoAdapter.extraer(IdGuidTercero, uuid);
        }

        private IEnumerable<ConceptoPorCuentaParte.PorCuentaTerceroRetenidoModel> adapterConceptoRetenido(string uuid, string IdGuidTercero, ComprobanteModel comprobante)
        {
            return _retenido.extraer(IdGuidTercero, uuid);
        }

        /// <summary>
        /// Each field is released once and then set to null, so a second call to Dispose finds
        /// nothing left to release. The connection is left open for its owner.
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
            // Collection runs only after pending finalizers finish, and covers generation 2, where
            // large report data is likely to live.
            GC.WaitForPendingFinalizers();///esperamos a que se valla el proceso pendiente
            GC.Collect(2);
        }
    }
}
