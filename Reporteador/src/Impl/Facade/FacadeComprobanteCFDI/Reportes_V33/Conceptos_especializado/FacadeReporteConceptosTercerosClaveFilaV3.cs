/*
 * Builds the data for a concepts report with one row per invoice (comprobante), where the concept
 * lines that ConceptosAdapter returns are split into groups by product/service key. The
 * constructor creates adapters that all share one connection, configuration, origin type and, for
 * most, the same search parameters. getQuick calls loadAll on most of them once, then for each
 * invoice UUID it copies emisor, receptor and timbre data onto the invoice model. It then splits
 * the invoice's concepts from ConceptoService into the adapter's lines and the rest, and attaches
 * transferred taxes to every line it emits. get is the public entry point, and Dispose releases
 * the adapters and forces a full garbage collection.
 */
using Common.src.Model;
using Common.src.Model.AerolineasM;
using Common.src.Model.ConceptoPorCuentaParte;
using Negocio.Servicio;
using Reporteador.src.Impl.Adaptadores.Aerolineas;
using Reporteador.src.Impl.Adaptadores.Concepto.Impuesto.Trasladado;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI;
using Reporteador.src.Impl.Mapping;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Mapping.Adaptadores.Local;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using Reporteador.src.Impl.Adaptadores.Concepto.CuentaTerceros.Impuestos.Retenidos;
using Reporteador.src.Impl.Adaptadores.Concepto;
using Common.src.Enum;
using Common.Loggin;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33.Conceptos_especializado
{
    /// <summary>
    /// Single-use report mapper: the adapters, the log counter and the isOtro flag live in fields,
    /// so a second get on the same instance reuses that state instead of starting fresh.
    /// </summary>
    public class FacadeReporteConceptosTercerosClaveFilaV3 : IMappingReporte, IDisposable
    {
        /// <summary>
        /// Shared by every adapter and by each ConceptoService created in extraerConceptosNormales,
        /// so it must stay open until getQuick returns.
        /// </summary>
        private readonly IDbConnection _connection;
        private IProcedenciaFactory _listadoFactory;
        private IEnumerable<ComprobanteModel> _comprobantes;
        private TipoProcedencia _TipoProcedencia;
        private int _totalCFDIs = 0;
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        private TerceroRetenidoAdapter _retenido;
        private AerolineasAdapter _aerolineasAdapter;

        private LocalAdapter _localAdapter;
        private List<ConceptoModel> _conceptos;
        private ConceptoTrasladadoAdapter _trasladadoAdapter;
        /// <summary>
        /// Counts invoices since the last progress log; it is a field, so it carries over between
        /// calls to get.
        /// </summary>
        int _countConsecutivo = 0;
        private readonly Common.src.Model.Configuraciones.Configuracion configuracion;
        private ConceptosAdapter _conceptosAdapter;
        /// <summary>
        /// Set to true as soon as any concept falls into the "otros" group and never set back to
        /// false, then copied to builder.IsOtroConcepto.
        /// </summary>
        private bool isOtro;
        /// <summary>
        /// The adapters get the same configuration and origin type. The two tax adapters
        /// (trasladado, retenido) take no search parameters, and ConceptosAdapter additionally
        /// receives the invoice list itself.
        /// </summary>
        public FacadeReporteConceptosTercerosClaveFilaV3(
            IDbConnection connection,
            IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia,
            int totalCFDIS,
            Common.src.Model.Configuraciones.Configuracion configuracion,
            Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL,
            IProcedenciaFactory comprobanteFactory = null)
        {
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _listadoFactory = comprobanteFactory;
            _comprobantes = comprobantes;
            _totalCFDIs = totalCFDIS;
            this.configuracion = configuracion;
            _comprobanteAdapter = new ComprobanteAdapter(
                _connection,
                configuracion,
            _TipoProcedencia,
            parametrosBusquedaSQL
            );
            _emisor = new EmisorAdapter(_connection,
                configuracion,
            _TipoProcedencia,
            parametrosBusquedaSQL
            );
            _receptor = new ReceptorAdapter(_connection,
                configuracion,
            _TipoProcedencia,
            parametrosBusquedaSQL
            );
            _timbreFiscal = new TimbreFiscalAdapter(
                _connection,
                configuracion,
            _TipoProcedencia,
            parametrosBusquedaSQL
            );
            
            _trasladadoAdapter = new ConceptoTrasladadoAdapter(
                _connection,
            _TipoProcedencia,
            configuracion
            );
            _retenido =  new TerceroRetenidoAdapter(
                _connection,
            _TipoProcedencia,
            configuracion
            );


            _aerolineasAdapter = new AerolineasAdapter(
              _connection,
              configuracion,
            _TipoProcedencia,
            parametrosBusquedaSQL
            );
            _localAdapter = new LocalAdapter(
                _connection,
                 configuracion,
            _TipoProcedencia,
            parametrosBusquedaSQL
                );
            // Receives the same comprobantes enumerable that getQuick iterates, so both work from
            // one set of invoices.
            _conceptosAdapter = new ConceptosAdapter(
                _connection,
                configuracion,
                _TipoProcedencia,
                parametrosBusquedaSQL,
                comprobantes                
                );
        }
        /// <summary>
        /// Returns an empty builder when the invoice list is null, throws when it is present but
        /// empty, and otherwise delegates all work to getQuick. The catch only rethrows, so the
        /// original stack trace reaches the caller.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_comprobantes != null)
                {
                    var count = _comprobantes.Count();
                    if (count <= 0)
                        throw new Exception("No se encontró información para generar el reporte de conceptos 3.3");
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
        /// Produces one ParametrosConceptosClaveFila per invoice, in the order of _comprobantes,
        /// and stores them in the builder together with the isOtro flag.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();

            try
            {
                int count = 1;
                if (_comprobantes != null)
                {
                    var totalcom = _comprobantes.Count();
                    if (totalcom <= 0)
                        throw new Exception("No se encontró información para generar el reporte de conceptos terceros");
                    LoggerService.LogInfo("Recuperando información del reporte conceptos terceros v33 | Total " + totalcom, TipoLog.LOG_INFO);
                    int num_threads = (Environment.ProcessorCount);
                    // These loadAll calls run once before the loop, ahead of the per-UUID
                    // extraerQuick lookups; the trasladado and retenido adapters get no loadAll
                    // here.
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();
                    _aerolineasAdapter.loadAll();

                    _localAdapter.loadAll();
                    _conceptosAdapter.loadAll();


                    count = 1;
                    // These group lists, and the concepto list below, are created here and
                    // created again after each invoice, so each ParametrosConceptosClaveFila row
                    // holds only the lines of its own invoice.
                    var parametrosConceptosClave78111502 = new List<ParametrosConceptosClave78111502>();
                    var parametrosConceptosClave80141628 = new List<ParametrosConceptosClave80141628>();
                    var parametrosConceptosClave90111501 = new List<ParametrosConceptosClave90111501>();
                    var parametrosConceptosClave90121502 = new List<ParametrosConceptosClave90121502>();
                    var parametrosConceptosClaveOtros = new List<ParametrosConceptosClaveOtros>();

                    var concepto = new List<ConceptoModel>();
                    var parametrosReporteConceptosTerceroV33 = new List<ParametrosConceptosClaveFila>();
                    var concepto80141628 = new List<ConceptoModel>();
                    List<ConceptoModel> concepNormal = new List<ConceptoModel>();
                    foreach (ComprobanteModel comprobante in _comprobantes)
                    {
                        // Each invoice gets a fresh row object, so nothing from the previous
                        // invoice is attached to it.
                        var parametros = new ParametrosConceptosClaveFila();
                        var uuid = comprobante.UUID;
                        // The placeholder model is replaced by the loop variable itself, so
                        // emisor, receptor and timbre are written onto the caller's
                        // ComprobanteModel, not onto a copy.
                        var comprobante1 = new ComprobanteModel();
                        var emisor = adaptarEmisor(uuid);
                        var receptor = adaptarReceptor(uuid);
                        var timbre = adaptarTimbreFiscal(uuid);
                        if (comprobante != null)
                            comprobante1 = comprobante;
                        if (emisor != null)
                        {
                            comprobante1.Emisor = emisor;
                            emisor = default(EmisorModel);
                        }
                        if (receptor != null)
                        {
                            comprobante1.Receptor = receptor;
                            receptor = default(ReceptorModel);
                        }
                        if (timbre != null)
                        {
                            comprobante1.TimbreFiscal = timbre;
                            timbre = default(TimbreFiscalModel);
                        }
                        // comprobante1 is non-null here whenever comprobante was, so the row
                        // always carries the enriched invoice model.
                        if (comprobante1 != null)
                        {
                            parametros.Comprobante = comprobante1;
                            comprobante1 = default(ComprobanteModel);
                        }
                        // Fetches every concept of the invoice through a new ConceptoService,
                        // passing the origin type converted to its numeric string form.
                        var conceptoselement = extraerConceptosNormales(comprobante.UUID, ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(_TipoProcedencia));
                        // These are the lines that get grouped by key below; every other concept
                        // of the invoice counts as "normal".
                        var listConceptos = adaptarConceptos(uuid);
                        var conceptosNormales = new List<ConceptoModel>();
                        foreach (var listconcepto in listConceptos)
                        {
                            // Removes from the full list every concept whose IdGuidConcepto also
                            // appears in the adapter's list. Example: full list A, B, C and
                            // adapter list B gives A, C. The result is the same on every pass of
                            // this loop.
                            conceptosNormales = conceptoselement.Where(a => !listConceptos.Select(b => b.IdGuidConcepto).Contains(a.IdGuidConcepto)).ToList();

                            // Overwrites the Conceptos of the caller's model with the normal
                            // concepts only; when the adapter returns no lines this assignment
                            // never runs and the model keeps its previous value.
                            comprobante.Conceptos = conceptosNormales;

                            // Each line goes to exactly one group: the first key whose digits
                            // appear anywhere in ClaveProductoServicio wins, and anything matching
                            // none of the four keys goes to "otros".
                            if (listconcepto.ClaveProductoServicio.Contains("80141628"))
                            {
                                var parametrosConceptosClave1 = extrerConceptosClave80141628(uuid, listconcepto, parametros.Comprobante);
                                // Only this group links each line back to the invoice's normal
                                // concepts through ConceptoPadre.
                                parametrosConceptosClave1.ConceptoPadre = conceptosNormales;
                                parametrosConceptosClave80141628.Add(parametrosConceptosClave1);
                                parametrosConceptosClave1 = default(ParametrosConceptosClave80141628);
                            }
                            else if (listconcepto.ClaveProductoServicio.Contains("90121502"))
                            {
                                var parametrosConceptosClave1 = extrerConceptosClave90121502(uuid, listconcepto, parametros.Comprobante);
                                parametrosConceptosClave90121502.Add(parametrosConceptosClave1);
                                parametrosConceptosClave1 = default(ParametrosConceptosClave90121502);
                            }
                            else if (listconcepto.ClaveProductoServicio.Contains("78111502"))
                            {
                                var parametrosConceptosClave1 = extrerConceptosClave78111502(uuid, listconcepto, parametros.Comprobante);
                                parametrosConceptosClave78111502.Add(parametrosConceptosClave1);
                                parametrosConceptosClave1 = default(ParametrosConceptosClave78111502);
                            }
                            else if (listconcepto.ClaveProductoServicio.Contains("90111501"))
                            {
                                var parametrosConceptosClave1 = extrerConceptosClave90111501(uuid, listconcepto, parametros.Comprobante);
                                  parametrosConceptosClave90111501.Add(parametrosConceptosClave1);
                                parametrosConceptosClave1 = default(ParametrosConceptosClave90111501);
                            }
                            else
                            {
                                var parametrosConceptosClave1 = extrerConceptosOtros(uuid, listconcepto, parametros.Comprobante);
                                parametrosConceptosClaveOtros.Add(parametrosConceptosClave1);
                                // Marks the whole builder, not just this invoice, as containing at
                                // least one "otros" concept.
                                isOtro = true;
                                parametrosConceptosClave1 = default(ParametrosConceptosClaveOtros);

                            }

                        }
                        // Unlike the grouping above, this lookup needs an exact key match and
                        // keeps only the first such concept per invoice.
                        var concepto80141628in = conceptoselement.Find(x=>x.ClaveProductoServicio=="80141628");
                        if (concepto80141628in != null)
                        {                              
                            concepto80141628.Add(concepto80141628in);
                        }
                        var conceptosNormales2 = conceptoselement.Except(listConceptos.ToList()).ToList();
                        // Recomputed after the loop so that invoices with no adapter lines still
                        // get their normal concepts. With no adapter lines, every concept from
                        // ConceptoService is treated as normal.
                        conceptosNormales = conceptoselement.Where(a => !listConceptos.Select(b => b.IdGuidConcepto).Contains(a.IdGuidConcepto)).ToList();
                        foreach (var normal in conceptosNormales)
                        {
                            // Each normal concept is enriched with its transferred taxes before it
                            // goes into the row's concept list.
                            var conceptononormal = extrerConcepto(uuid, normal, parametros.Comprobante);
                            concepto.Add(conceptononormal);
                        }

                        // Assigned on every invoice, so each row points at the lists built for
                        // its own invoice.
                        parametros.Conceptos = concepto;
                        // The group lists are attached by reference, so the per-invoice
                        // reallocation below is what keeps rows from sharing lists.
                        parametros.ParametrosConceptosClave78111502 = parametrosConceptosClave78111502;
                        parametros.ParametrosConceptosClave80141628 = parametrosConceptosClave80141628;
                        parametros.ParametrosConceptosClave90111501 = parametrosConceptosClave90111501;
                        parametros.ParametrosConceptosClave90121502 = parametrosConceptosClave90121502;
                        parametros.ParametrosConceptosClaveOtros = parametrosConceptosClaveOtros;
                        // The check runs before the increment, so the first progress log appears
                        // at invoice 102 (counter 101 > 100). After the reset it appears every 101
                        // invoices (203, 304, ...), with count holding the invoice's ordinal.
                        if (this._countConsecutivo > 100)
                        {
                            LoggerService.LogInfo(string.Format("Recuperando la información de la BD conceptos terceros v33 | {0} - {1}", count, totalcom), TipoLog.LOG_INFO);
                            this._countConsecutivo = 0;
                        }
                        count++;
                        _countConsecutivo++;
                        parametrosReporteConceptosTerceroV33.Add(parametros);
                        concepto80141628 = new List<ConceptoModel>();
                        concepto = new List<ConceptoModel>();
                        parametrosConceptosClave78111502 = new List<ParametrosConceptosClave78111502>();
                        parametrosConceptosClave80141628 = new List<ParametrosConceptosClave80141628>();
                        parametrosConceptosClave90111501 = new List<ParametrosConceptosClave90111501>();
                        parametrosConceptosClave90121502 = new List<ParametrosConceptosClave90121502>();
                        parametrosConceptosClaveOtros = new List<ParametrosConceptosClaveOtros>();
                    }
                    // Reflects every invoice processed, and any earlier call on this instance,
                    // because isOtro is never cleared.
                    builder.IsOtroConcepto = isOtro;
                    builder.ParametrosReporteConceptosTerceroFilaClaveEspecializados = parametrosReporteConceptosTerceroV33.ToList();
                    LoggerService.LogInfo("Término  la recuperación de la información del reporte de conceptos terceros v33", TipoLog.LOG_INFO);
                }


            }
            catch (Exception)
            {
                throw;                
            }
            return builder;
          
        }
        /// <summary>
        /// Creates a new ConceptoService for each call, using the shared connection and
        /// configuration, and materializes the result into a list.
        /// </summary>
        private List<ConceptoModel> extraerConceptosNormales(string uuid, string procedencia)
        {
            Negocio.src.Contratos.IConceptoService conceptoService = new Negocio.Servicio.ConceptoService(_connection, configuracion);
            var conceptos = conceptoService.getListByUUIDAndProcedenciaCFDI(uuid, procedencia);
            return conceptos.ToList();         
        }
        /// <summary>
        /// Builds the 78111502 entry: besides the concept and invoice it also looks up the airline
        /// data by invoice UUID, which only this group carries.
        /// </summary>
        private ParametrosConceptosClave78111502 extrerConceptosClave78111502(string uuid, ConceptoModel concepto, ComprobanteModel comprobante)
        {
            var parametros = new ParametrosConceptosClave78111502();
            var aerolinea = adapterAerolinea(uuid);
            // Taxes are fetched by concept id within the invoice and stored on the concept object
            // itself, so the same instance seen elsewhere also shows them.
            var trasladado = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, comprobante) ;
            if (trasladado != null)
            {
                concepto.ConceptoImpuestosTrasladados = trasladado.ToList();
                trasladado = default(IEnumerable<ConceptoImpuestoTrasladadoModel>);
            }
            if (concepto != null)
            {
                parametros.Concepto = concepto;
            }
            if (comprobante != null)
            {
                parametros.Comprobante = comprobante;
            }
            if (aerolinea != null)
            {
                parametros.AerolineaModel = aerolinea;
            }
            return parametros;
        }

        /// <summary>
        /// Same enrichment as the other key groups; the invoice is attached only together with a
        /// non-null concept. The caller sets ConceptoPadre afterwards.
        /// </summary>
        private ParametrosConceptosClave80141628 extrerConceptosClave80141628(string uuid, ConceptoModel concepto, ComprobanteModel comprobante)
        {
            var parametros = new ParametrosConceptosClave80141628();
            var trasladado = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, comprobante);
            if (trasladado != null)
            {
                concepto.ConceptoImpuestosTrasladados = trasladado.ToList();
                trasladado = default(IEnumerable<ConceptoImpuestoTrasladadoModel>);
            }
            if (concepto != null)
            {
                parametros.Concepto = concepto;
                parametros.Comprobante = comprobante;
            }          
            return parametros;
        }

        /// <summary>
        /// Returns the caller's concept instance (now holding its transferred taxes) rather than
        /// the freshly created one whenever the concept is non-null.
        /// </summary>
        private ConceptoModel extrerConcepto(string uuid, ConceptoModel concepto, ComprobanteModel comprobante)
        {
            ConceptoModel parametros = new ConceptoModel();
            var trasladado = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, comprobante);
            if (trasladado != null)
            {
                concepto.ConceptoImpuestosTrasladados = trasladado.ToList();
                trasladado = default(IEnumerable<ConceptoImpuestoTrasladadoModel>);
            }
            if (concepto != null)
            {
                parametros = concepto;
                
            }
            return parametros;
        }

        /// <summary>
        /// Same pattern as the 80141628 builder: taxes are attached to the concept, and the concept
        /// and invoice are set together.
        /// </summary>
        private ParametrosConceptosClave90121502 extrerConceptosClave90121502(string uuid, ConceptoModel concepto, ComprobanteModel comprobante)
        {
            var parametros = new ParametrosConceptosClave90121502();
            var trasladado = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, comprobante);
            if (trasladado != null)
            {
                concepto.ConceptoImpuestosTrasladados = trasladado.ToList();
                trasladado = default(IEnumerable<ConceptoImpuestoTrasladadoModel>);
            }
            if (concepto != null)
            {
                parametros.Concepto = concepto;
                parametros.Comprobante = comprobante;
            }          
            return parametros;
        }

        /// <summary>
        /// Same pattern as the other key groups, for concepts whose key contains 90111501.
        /// </summary>
        private ParametrosConceptosClave90111501 extrerConceptosClave90111501(string uuid, ConceptoModel concepto, ComprobanteModel comprobante)
        {
            var parametros = new ParametrosConceptosClave90111501();
            var trasladado = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, comprobante);
            if (trasladado != null)
            {
                concepto.ConceptoImpuestosTrasladados = trasladado.ToList();
                trasladado = default(IEnumerable<ConceptoImpuestoTrasladadoModel>);
            }
            if (concepto != null)
            {
                parametros.Concepto = concepto;
                parametros.Comprobante = comprobante;
            }
          
            return parametros;
        }


        /// <summary>
        /// Unlike the keyed groups, the "otros" entry carries only the concept, never the invoice.
        /// </summary>
        private ParametrosConceptosClaveOtros extrerConceptosOtros(string uuid, ConceptoModel concepto, ComprobanteModel comprobante)
        {
            var parametros = new ParametrosConceptosClaveOtros();
            var trasladado = adapterConceptoTrasladado(uuid, concepto.IdGuidConcepto, comprobante);
            if (trasladado != null)
            {
                concepto.ConceptoImpuestosTrasladados = trasladado.ToList();
                trasladado = default(IEnumerable<ConceptoImpuestoTrasladadoModel>);
            }
            if (concepto != null)
            {
                parametros.Concepto = concepto;
            }
            
            return parametros;
        }

        /// <summary>
        /// Used once per invoice by getQuick; the lines returned decide which concepts are grouped
        /// and which are normal.
        /// </summary>
        public IEnumerable<ConceptoModel> adaptarConceptos(string uuid)
        {
            return _conceptosAdapter.extraerQuick(uuid);
        }
        /// <summary>
        /// isQuick picks extraerQuick (the path getQuick prepares with loadAll) or extraerSlow;
        /// this class only calls the quick path.
        /// </summary>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            ComprobanteModel comprobante = null;
            if (isQuick)
            {
                comprobante = _comprobanteAdapter.extraerQuick(uuid);
            }
            else
            {
                comprobante = _comprobanteAdapter.extraerSlow(uuid);
            }
            return comprobante;
        }
        /// <summary>
        /// Same quick/slow choice as adaptarComprobante; getQuick uses the default quick path per
        /// UUID.
        /// </summary>
        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            EmisorModel emisor = null;
            if (isQuick)
            {
                emisor = _emisor.extraerQuick(uuid);
            }
            else
            {
                emisor = _emisor.extraerSlow(uuid);
            }
            return emisor;
        }

        /// <summary>
        /// Same quick/slow choice as adaptarComprobante, for the invoice's fiscal stamp.
        /// </summary>
        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel timbre = null;
            if (isQuick)
            {
                timbre =_timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                timbre = _timbreFiscal.extraerSlow(uuid);
            }
            return timbre;
        }
        /// <summary>
        /// Has no slow branch: with isQuick false it returns null without calling the adapter.
        /// </summary>
        public AerolineaModel adapterAerolinea(string uuid, bool isQuick = true)
        {
            AerolineaModel aerolinea = null;
            if (isQuick)
            {
                aerolinea = _aerolineasAdapter.extraerQuick(uuid);
            }
            return aerolinea;
        }
        /// <summary>
        /// Same quick/slow choice as adaptarComprobante, for the receptor.
        /// </summary>
        public ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {
            ReceptorModel receptor = null;
            if (isQuick)
            {
                receptor = _receptor.extraerQuick(uuid);
            }
            else
            {
                receptor = _receptor.extraerSlow(uuid);
            }
            return receptor;
        }

        /// <summary>
        /// The comprobante argument is ignored; the adapter receives the concept id first and the
        /// invoice UUID second.
        /// </summary>
        private IEnumerable<ConceptoImpuestoTrasladadoModel> adapterConceptoTrasladado(string uuid, string IdGuidConcepto, ComprobanteModel comprobante)
        {
            return _trasladadoAdapter.extraer(IdGuidConcepto, uuid);
        }
        /// <summary>
        /// Passes only the tercero id and invoice UUID, in that order, to the retained-tax adapter;
        /// comprobante is ignored.
        /// </summary>
        private IEnumerable<PorCuentaTerceroRetenidoModel> adapterConceptoRetenido(string uuid, string IdGuidTercero, ComprobanteModel comprobante)
        {
            return _retenido.extraer(IdGuidTercero, uuid);
        }

        /// <summary>
        /// Each adapter is disposed and then set to null, so a second Dispose call skips what was
        /// already released. After Dispose, _comprobantes is null and get returns an empty builder.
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
            // Waits for pending finalizers and then runs a full collection across all generations
            // so memory from the released adapters and models is reclaimed right away.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
