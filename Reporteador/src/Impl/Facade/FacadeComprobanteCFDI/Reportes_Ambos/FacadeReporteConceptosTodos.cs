/*
 * Builds the parameters for the concepts report across all versions, producing one entry per
 * concepto rather than one per comprobante. get first asks ConceptoService for the conceptos that
 * match the given comprobantes and procedencia, rejects an empty result and hands off to getQuick.
 * getQuick preloads the comprobante, emisor, receptor and stamp adapters. It then handles each
 * concepto in parallel: it looks up those four by UUID, stores the concepto's transferred and
 * withheld taxes on the concepto itself, and pairs the two in a ParametrosReporteConceptos.
 * Dispose clears the concept list, disposes all six adapters and forces a full garbage collection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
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
using Reporteador.src.Mapping;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos
{
    /// <summary>
    /// Facade para el reporte de conceptos
    /// Utiliza el patrón Facade
    /// Expone el método get
    /// para obtener un ParametrosReporteBuilder con los ParametrosReporteConceptos que se utilizarán para la
    /// generación del reporte
    /// </summary>
    public class FacadeReporteConceptosTodos : IMappingReporte, IDisposable
    {
        /// <summary>
        /// Passed to all six adapters and to the ConceptoService created in extraerConceptos.
        /// </summary>
        private readonly IDbConnection _connection;
        private IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// Kept as given, without copying. It is read only when get calls extraerConceptos and when
        /// Dispose runs.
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
        /// Filled by get from the concept service, and both getQuick and getLSlow iterate it. If it
        /// has not been set, either of them returns an empty builder.
        /// </summary>
        private List<ConceptoModel> _conceptos;
        /// <summary>
        /// Kept because extraerConceptos needs it after construction to build the concept service.
        /// </summary>
        private readonly Configuracion configuracion;
        private int _totalCFDIs = 0;
        /// <summary>
        /// Progress counter for the periodic log lines. It keeps its value between calls, and only
        /// getQuick uses it.
        /// </summary>
        private int _countConsecutivo = 0;
        /// <summary>
        /// Obtiene la implementación del facade para el reporte conceptos
        /// </summary>
        /// <param name="connection">Conexión a la BD</param>
        /// <param name="comprobantes">Comprobantes</param>
        /// <param name="TipoProcedencia">Tipo de procedencia</param>
        /// <param name="configuracion">Clase configuraciones</param>
        /// <param name="parametrosBusquedaSQL">Parámetros de búsqueda SQL</param>
        /// <param name="comprobanteFactory">Factory para ejecutar la consulta a la BD por el tipo de búsqueda</param>
        public FacadeReporteConceptosTodos(IDbConnection connection,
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

            // The adapters for comprobante-level data take the search parameters. The two concept
            // tax adapters take only the connection, procedencia and configuration.
            _comprobanteAdapter = new ComprobanteAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _emisor = new EmisorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _receptor = new ReceptorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _timbreFiscal = new TimbreFiscalAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _trasladadoAdapter = new ConceptoTrasladadoAdapter(_connection, _TipoProcedencia, configuracion);
            _retenido = new ConceptoRetenidoAdapter(_connection, _TipoProcedencia, configuracion);

        }

        /// <summary>
        /// Obtiene los parámetros para construir un reporte de conceptos
        /// </summary>
        /// <returns>Instancia de la clase ParametrosReporteBuilder</returns>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                // The conceptos are fetched again on every call, replacing any list from an
                // earlier call. Because extraerConceptos ends in ToList, an empty result is an
                // empty list, and the check below turns it into an exception.
                _conceptos = extraerConceptos();
                if (_conceptos != null)
                {
                    var total = _conceptos.Count();
                    if (!(total > 0))
                        throw new Exception("No se encontró información para generar el reporte de conceptos todos");

                    builder = getQuick();
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged with the original stack trace.
                throw;
            }
            return builder;
        }
        /// <summary>
        /// Obtiene la información de los comprobantes, emisor, receptor, timbre fiscal y retención e impuesto de manera
        /// rapida
        /// </summary>
        /// <returns>Instancia de la clase ParametrosReporteBuilder</returns>
        ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                var count = 1;
                if (_conceptos != null)
                {
                    var total = _conceptos.Count();
                    if (!(total > 0))
                        throw new Exception("No se encontró información para generar el reporte de conceptos");

                    LoggerService.LogInfo("Recuperando información del reporte conceptos de todas las versiones | Total " + total, TipoLog.LOG_INFO);

                    var nucleosLogicos = Environment.ProcessorCount;
                    // The four comprobante-level adapters are loaded once before the loop, so
                    // every quick extraction inside it comes after its load. The concept tax
                    // adapters are queried per concepto without a preload.
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    // Results from the parallel workers go into a ConcurrentBag, which does not
                    // keep the order of _conceptos.
                    ConcurrentBag<ParametrosReporteConceptos> valuesCol = new ConcurrentBag<ParametrosReporteConceptos>();
                    count = 1;

                    // One iteration per concepto. A comprobante with three conceptos is looked up
                    // three times by the same UUID and yields three parameters, one per concepto.
                    Parallel.ForEach(_conceptos, (concepto) =>
                    {
                        ParametrosReporteConceptos parameter = new ParametrosReporteConceptos();
                        ComprobanteModel comprobanteMaster = new ComprobanteModel();
                        var uuid = concepto.UUID;
                        var comprobante = adaptarComprobante(uuid);
                        var emisor = adaptarEmisor(uuid);
                        var receptor = adaptarReceptor(uuid);
                        var timbre = adaptarTimbreFiscal(uuid);
                        // When the adapter returns a comprobante, that returned object becomes the
                        // master and receives the emisor, receptor and stamp. When it returns
                        // null, they are attached to the empty ComprobanteModel created above
                        // instead.
                        if (comprobante != null)
                        {
                            comprobanteMaster = comprobante;
                            comprobante = null;
                        }
                        if (emisor != null)
                        {
                            comprobanteMaster.Emisor = emisor;
                            emisor = null;
                        }
                        if (receptor != null)
                        {
                            comprobanteMaster.Receptor = receptor;
                            receptor = null;
                        }
                        if (timbre != null)
                        {
                            comprobanteMaster.TimbreFiscal = timbre;
                            timbre = null;
                        }
                        // The taxes are looked up by the concepto's IdGuidConcepto together with
                        // the UUID. The helpers do not use their comprobante argument, so it has
                        // no effect that the variable was set to null above.
                        var trasladados = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, comprobante);
                        var retenidos = adapterConceptoRetenido(uuid, concepto.IdGuidConcepto, comprobante);
                        if (trasladados != null)
                        {
                            // The taxes are stored on the concepto object from _conceptos itself,
                            // so the list items are changed in place.
                            concepto.ConceptoImpuestosTrasladados = trasladados.ToList();
                            trasladados = null;
                        }
                        if (retenidos != null)
                        {
                            concepto.ConceptoImpuestosRetenidos = retenidos.ToList();
                            retenidos = null;
                        }




                        // Each parameter pairs the master comprobante with its concepto.
                        if (comprobanteMaster != null)
                        {
                            parameter.Comprobante = comprobanteMaster;
                            comprobanteMaster = null;
                        }
                        if (concepto != null)
                            parameter.Concepto = concepto;


                        valuesCol.Add(parameter);

                        // Once the counter passes 100, a progress line with the running count and
                        // the total is written and the counter resets. From 0, the first line
                        // comes on the 102nd item processed.
                        if (_countConsecutivo > 100)
                        {
                            LoggerService.LogInfo($"Recuperando la información de la BD conceptos de todas las versiones | {count} - {total}");
                            _countConsecutivo = 0;
                        }
                        count += 1;
                        _countConsecutivo++;
                        parameter = null;

                    });

                    // The bag itself is assigned, not a copied list, so consumers see the entries
                    // in the bag's enumeration order.
                    builder.ParametrosReporteConceptos = valuesCol;

                    // Marks the end of the parallel phase; the collection has already been handed
                    // to the builder at this point.
                    LoggerService.LogInfo("Término  la recuperación de la información del reporte de conceptos de todas las versiones", TipoLog.LOG_INFO);
                    LoggerService.LogInfo("Término  la recuperación de la información del reporte de conceptos de todas las versiones", TipoLog.LOG_INFO);


                }


            }
            catch (Exception)
            {
                throw;
            }
            return builder;
        }
        /// <summary>
        /// Sequential variant. It makes no loadAll calls and uses slow extraction for the four
        /// comprobante-level lookups. It adds one parameter per concepto to a List, in the order of
        /// _conceptos, and writes no periodic progress lines.
        /// </summary>
        ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_conceptos != null)
                {
                    var total = _conceptos.Count();
                    if (!(total > 0))
                        throw new Exception("No se encontró información para generar el reporte de conceptos");

                    LoggerService.LogInfo("Recuperando información del reporte conceptos de todas las versiones | Total " + total, TipoLog.LOG_INFO);


                    var valuesCol = new List<ParametrosReporteConceptos>();
                    foreach (var concepto in _conceptos)
                    {
                        ParametrosReporteConceptos parameter = new ParametrosReporteConceptos();
                        ComprobanteModel comprobanteMaster = new ComprobanteModel();
                        var uuid = concepto.UUID;
                        var comprobante = adaptarComprobante(uuid, false);
                        var emisor = adaptarEmisor(uuid, false);
                        var receptor = adaptarReceptor(uuid, false);
                        var timbre = adaptarTimbreFiscal(uuid, false);
                        if (comprobante != null)
                        {
                            comprobanteMaster = comprobante;
                            comprobante = null;
                        }
                        if (emisor != null)
                        {
                            comprobanteMaster.Emisor = emisor;
                            emisor = null;
                        }
                        if (receptor != null)
                        {
                            comprobanteMaster.Receptor = receptor;
                            receptor = null;
                        }
                        if (timbre != null)
                        {
                            comprobanteMaster.TimbreFiscal = timbre;
                            timbre = null;
                        }
                        // As in getQuick, the taxes are keyed by concept id and UUID, and the
                        // helpers ignore the comprobante argument.
                        var trasladados = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, comprobante);
                        var retenidos = adapterConceptoRetenido(uuid, concepto.IdGuidConcepto, comprobante);
                        if (trasladados != null)
                        {
                            concepto.ConceptoImpuestosTrasladados = trasladados.ToList();
                            trasladados.ToList().Clear();
                            trasladados = null;
                        }
                        if (retenidos != null)
                        {
                            concepto.ConceptoImpuestosRetenidos = retenidos.ToList();
                            retenidos.ToList().Clear();
                            retenidos = null;
                        }




                        if (comprobanteMaster != null)
                        {
                            parameter.Comprobante = comprobanteMaster;
                            comprobanteMaster = null;
                        }
                        if (concepto != null)
                            parameter.Concepto = concepto;


                        valuesCol.Add(parameter);
                        parameter = null;
                    }
                    // A List is assigned here instead of a bag, so this path keeps the concept
                    // order.
                    builder.ParametrosReporteConceptos = valuesCol;
                    LoggerService.LogInfo("Término  la recuperación de la información del reporte de conceptos de todas las versiones", TipoLog.LOG_INFO);


                }
            }
            catch (Exception)
            {
                throw;
            }
            return builder;
        }
        private List<ConceptoModel> extraerConceptos()
        {
            // A new ConceptoService is built on each call with the shared connection and the
            // stored configuration. ToList turns its result into a list that get can count.
            IConceptoService conceptoService = new ConceptoService(_connection, configuracion);
            return conceptoService.getAllWhereListUUIDAndTipoProcedencia(_comprobantes, _TipoProcedencia).ToList();
        }

        /// <summary>
        /// Obtiene la información del comprobante
        /// </summary>
        /// <returns>ComprobanteModel</returns>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            // isQuick defaults to true; whatever the chosen extraction returns, including null,
            // goes back unchanged. The emisor, stamp and receptor helpers below follow the same
            // pattern.
            ComprobanteModel comprobante = null;
            if (isQuick)
                comprobante = _comprobanteAdapter.extraerQuick(uuid);
            else
                comprobante = _comprobanteAdapter.extraerSlow(uuid);
            return comprobante;


        }

        /// <summary>
        /// Obtiene los datos del emisor
        /// </summary>
        /// <returns>EmisorModel</returns>
        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {

            EmisorModel emisor = null;
            if (isQuick)
                emisor = _emisor.extraerQuick(uuid);
            else
                emisor = _emisor.extraerSlow(uuid);
            return emisor;


        }
        /// <summary>
        /// Obtiene los datos del timbre fiscal
        /// </summary>
        /// <returns>TimbreFiscalModel</returns>
        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel timbreFiscal = null;
            if (isQuick)
                timbreFiscal = _timbreFiscal.extraerQuick(uuid);
            else
                timbreFiscal = _timbreFiscal.extraerSlow(uuid);
            return timbreFiscal;

        }

        /// <summary>
        /// Obtiene la información del receptor del comprobante
        /// </summary>
        /// <returns>ReceptorModel</returns>
        public ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {

            ReceptorModel receptor = null;
            if (isQuick)
                receptor = _receptor.extraerQuick(uuid);
            else
                receptor = _receptor.extraerSlow(uuid);
            return receptor;

        }

        /// <summary>
        /// Obtiene los impuestos trasladados del concepto
        /// </summary>
        /// <returns>Colección de ConceptoImpuestoTrasladadoModel</returns>
        private IEnumerable<ConceptoImpuestoTrasladadoModel> adapterConceptoTrasladado(string uuid, string IdGuidConcepto, ComprobanteModel comprobante)
        {
            // The adapter takes the concept id first and the UUID second; the comprobante
            // parameter is not used.
            return _trasladadoAdapter.extraer(IdGuidConcepto, uuid);
        }
        /// <summary>
        /// Obtiene los impuestos retenidos del concepto
        /// </summary>
        /// <returns>Colección de ConceptoImpuestoRetenidoModel</returns>
        private IEnumerable<ConceptoImpuestoRetenidoModel> adapterConceptoRetenido(string uuid, string IdGuidConcepto, ComprobanteModel comprobante)
        {
            // Same argument order as the transferred-tax lookup: concept id, then UUID.
            return _retenido.extraer(IdGuidConcepto, uuid);
        }

        public void Dispose()
        {
            if (_conceptos != null)
            {
                // _conceptos is this instance's own list, so Clear empties it. Parameters already
                // built hold their own references to each concepto and are not affected.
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
                // ToList makes a new list, so this Clear leaves the caller's sequence untouched.
                // Setting the field to null only drops this instance's reference.
                _comprobantes.ToList().Clear();
                _comprobantes = null;
            }

            // The two concept tax adapters are disposed last. Each one is set to null, so a
            // repeated Dispose skips it.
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


            // Waits for finalizers and then forces a blocking generation 2 collection, which adds
            // time to every Dispose.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }

}
