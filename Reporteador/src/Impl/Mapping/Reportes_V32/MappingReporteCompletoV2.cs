/*
 * Builds the complete 3.2 report data by taking each listed invoice and attaching its invoice
 * detail, issuer, receiver, fiscal stamp, tax legends and construction data, all fetched by UUID.
 * The constructor only creates six adapters on one shared connection. get checks the list and
 * passes the work to getQuick, which bulk-loads four of those adapters and then looks up every
 * UUID in parallel. Each listing item is filled in place, wrapped in a ParametrosReporteCompleto
 * and gathered into the builder's list. getLSlow is a sequential variant that extracts per UUID.
 * Dispose belongs at the end, because afterwards every adapter field is null.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Parcial_Construccion;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Leyendas;
using Reporteador.src.Impl.Adaptadores.Parcial_Construccion;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Reporteador.src.Impl.Mapping.Reportes_V32
{
    /// <summary>
    /// Builds the complete 3.2 report: one entry per listed invoice, combining the invoice, issuer,
    /// receiver, stamp, tax legends and construction data.
    /// </summary>
    public class MappingReporteCompletoV2 : IMappingReporte
    {
        IDbConnection _connection;
        IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// Holds the listing items that getQuick and getLSlow write adapter results into. It is
        /// enumerated once for each Count() call and once more for the loop.
        /// </summary>
        private IEnumerable<ComprobanteModel> _comprobantes;
        private TipoProcedencia _TipoProcedencia;
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        private LeyendasFiscalesAdapter _leyendasFiscales;
        ParcialConstruccionAdapter _parcialContruccionAdapter;
        /// <summary>
        /// Counts items since the last progress log. As a field it keeps its value between calls to
        /// getQuick and getLSlow instead of restarting at zero on each call.
        /// </summary>
        private int _countConsecutivo = 0;
        private int _totalCFDIs = 0;

        /// <summary>
        /// Creates six adapters that share the same connection and procedencia. Only the first four
        /// take the search parameters.
        /// </summary>
        public MappingReporteCompletoV2(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFDIs,
            Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
        {
            // Only the sequence reference is stored. Nothing is enumerated until get runs, so a
            // deferred query passed in here is evaluated at that point and again on each later
            // enumeration.
            _comprobantes = comprobantes;
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _listadoFactory = comprobanteFactory;
            _totalCFDIs = totalCFDIs;

            #region [v32]
            _comprobanteAdapter = new ComprobanteAdapter(connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _emisor = new EmisorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _receptor = new ReceptorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _timbreFiscal = new TimbreFiscalAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _leyendasFiscales = new LeyendasFiscalesAdapter(_connection, configuracion, _TipoProcedencia);
            _parcialContruccionAdapter = new ParcialConstruccionAdapter(_connection, configuracion, _TipoProcedencia);
            #endregion
        }

        /// <summary>
        /// A null invoice list returns an empty builder. An empty list throws.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_comprobantes != null)
                {
                    // Count() walks the whole sequence. getQuick then walks it twice more, once
                    // for its own count and once in Parallel.ForEach, so a deferred query behind
                    // _comprobantes would run three times in all.
                    int totalComprobantes = _comprobantes.Count();
                    if (totalComprobantes <= 0) throw new Exception("No se encontró información para generar el reporte completo 3.2");
                    builder = getQuick();
                }
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception object with its original stack trace,
                // so the caller sees exactly what failed inside getQuick.
                throw;
            }

            return builder;
        }
        

        /// <summary>
        /// Invoices are processed in parallel, so the adapters are read from several threads at
        /// once after loadAll. Results are collected in a ConcurrentBag, so their order need not
        /// match the input order.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_comprobantes != null)
                {
                    // get has already rejected an empty list before calling here, so on that path
                    // this total only feeds the log messages and the progress line.
                    int total = _comprobantes.Count();
                    if (total <= 0) throw new Exception("No se encontró información para generar el reporte de nómina 1.2");
                    LoggerService.LogInfo($"Recuperando información del reporte completo rápido v32, total {total}", TipoLog.LOG_INFO);
                    // The same message goes to two targets, the file log (LOG_INFO) and the
                    // console (LOG_CONSOLE).
                    LoggerService.LogInfo($"Recuperando información del reporte completo rápido v32, total {total}", TipoLog.LOG_CONSOLE);

                    // Loaded before Parallel.ForEach starts, so the workers only read through
                    // extraerQuick and never trigger this load themselves.
                    _comprobanteAdapter.loadAll();
                    _emisor.loadAll();
                    _receptor.loadAll();
                    _timbreFiscal.loadAll();

                    // Starts at 1 so the progress message reads as a 1-based position out of
                    // total. It is only used for logging and does not affect the rows produced.
                    int count = 1;
                    var parametrosBag = new ConcurrentBag<ParametrosReporteCompleto>();
                      
                    // Parallel.ForEach returns only after every iteration ends. An exception from
                    // any iteration comes out wrapped in an AggregateException, and the catch
                    // below rethrows it in that form.
                    Parallel.ForEach(_comprobantes, comprobanteListado =>  {
                        ParametrosReporteCompleto model = new ParametrosReporteCompleto();
                        var comprobanteModel = new ComprobanteModel();
                        // Every adapter lookup for this item is keyed by this single UUID, so two
                        // listing items with the same UUID receive the same looked-up data.
                        string uuid = comprobanteListado.UUID;
                        var comprobante = adaptarComprobante(uuid, isQuick: true);
                        var emisor = adaptarEmisor(uuid, isQuick: true);
                        var receptor = adaptarReceptor(uuid, isQuick: true);
                        var timbre = adaptarTimbreFiscal(uuid, isQuick: true);
                        // Legends and construction data have no quick/slow variant. Each one is
                        // fetched per UUID through its adapter on every iteration.
                        var leyenda = adaptarLeyenda(uuid);
                        var parcial = adapdarParcialContruccion(uuid);
                        // The listing item itself becomes the report model. Its properties are
                        // overwritten in place, and the fresh model created above is discarded.
                        comprobanteModel = comprobanteListado;
                        // A null lookup leaves the listing item's existing property untouched. A
                        // missing part therefore keeps whatever the listing already carried
                        // instead of being cleared.
                        if (comprobante is not null)
                        {
                            // The detailed invoice goes into ComprobanteModell and does not
                            // replace the listing item, so the fields from the listing stay
                            // available.
                            comprobanteModel.ComprobanteModell = comprobante;
                        }
                        if (emisor is not null)
                        {
                            comprobanteModel.Emisor = emisor;
                        }
                        if (receptor is not null)
                        {
                            comprobanteModel.Receptor = receptor;
                        }
                        if (timbre is not null)
                        {
                            comprobanteModel.TimbreFiscal = timbre;
                        }
                        if (leyenda is not null)
                        {
                            comprobanteModel.LeyendasFiscales = leyenda;
                        }
                        if (parcial is not null)
                        {
                            comprobanteModel.ParcialConstruccion = parcial;
                            parcial = null;
                        }

                        model.Comprobante = comprobanteModel;
                        // ConcurrentBag.Add may be called from several workers at once, which is
                        // why the results go here rather than straight into the builder's list.
                        parametrosBag.Add(model);
                        
                        // Progress goes to the file log once the counter passes 100; the counter
                        // then restarts.
                        if (_countConsecutivo > 100)
                        {
                            LoggerService.LogInfo($"Obteniendo los datos de la base de datos para el reporte completo v32 {Environment.NewLine} {count} - {total}", TipoLog.LOG_INFO);
                            _countConsecutivo = 0;
                        }
                        count++;
                        _countConsecutivo++;
                    });  
                    // The bag is copied into a list only after every parallel iteration has
                    // finished.
                    builder.ParametrosReporteCompleto = parametrosBag.ToList();
                    // Reached only after Parallel.ForEach has returned, so this completion message
                    // follows every per-item progress line.
                    LoggerService.LogInfo($"Término la recuperación de la información del reporte completo v32", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Término la recuperación de la información del reporte completo v32", TipoLog.LOG_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return builder;
        }

        /// <summary>
        /// Sequential variant using slow extraction without loadAll. Unlike the quick path, it
        /// fills legends but not construction data, and it keeps input order.
        /// </summary>
        private ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            try
            {
                if (_comprobantes != null)
                {
                    // No loadAll runs on this path, so the extraerSlow calls below do not depend
                    // on any bulk load having happened earlier.
                    int total = _comprobantes.Count();
                    if (total <= 0) throw new Exception("No se encontró información para generar el reporte de nómina 1.2");
                    LoggerService.LogInfo($"Recuperando información del reporte completo lento v32, total {total}", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Recuperando información del reporte completo lento v32, total {total}", TipoLog.LOG_CONSOLE);

                    int count = 1;
                    foreach (var comprobanteListado in _comprobantes)
                    {
                        ParametrosReporteCompleto model = new ParametrosReporteCompleto();
                        var comprobanteModel = new ComprobanteModel();
                        string uuid = comprobanteListado.UUID;
                        var comprobante = adaptarComprobante(uuid, isQuick: false);
                        var emisor = adaptarEmisor(uuid, isQuick: false);
                        var receptor = adaptarReceptor(uuid, isQuick: false);
                        var timbre = adaptarTimbreFiscal(uuid, isQuick: false);
                        var leyenda = adaptarLeyenda(uuid);
                        // As in the parallel path, the listing item itself is enriched and
                        // returned. The caller's objects end up carrying the looked-up data.
                        comprobanteModel = comprobanteListado;
                        if (comprobante is not null)
                        {
                            comprobanteModel.ComprobanteModell = comprobante;
                        }
                        if (emisor is not null)
                        {
                            comprobanteModel.Emisor = emisor;
                        }
                        if (receptor is not null)
                        {
                            comprobanteModel.Receptor = receptor;
                        }
                        if (timbre is not null)
                        {
                            comprobanteModel.TimbreFiscal = timbre;
                        }

                        if (leyenda is not null)
                        {
                            comprobanteModel.LeyendasFiscales = leyenda;
                        }

                        model.Comprobante = comprobanteModel;
                        builder.ParametrosReporteCompleto.Add(model);
                        // Traced from zero: the check first sees 101 on the 102nd item, logs and
                        // resets the counter, and the increment below then leaves it at 1. Later
                        // logs therefore come every 100 items, at items 202, 302 and so on.
                        if (_countConsecutivo > 100)
                        {
                            LoggerService.LogInfo($"reporte completo v32 | {count} - {total}", TipoLog.LOG_INFO);
                            _countConsecutivo = 0;
                        }
                        count++;
                        _countConsecutivo++;
                    }
                    LoggerService.LogInfo($"Término la recuperación de la información del reporte completo v32", TipoLog.LOG_INFO);
                    LoggerService.LogInfo($"Término la recuperación de la información del reporte completo v32", TipoLog.LOG_CONSOLE);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return builder;
        }

        /// <summary>
        /// isQuick chooses between quick and slow extraction. The quick path is used only after
        /// loadAll has run.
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

        /// <summary>
        /// Uses the same quick/slow dispatch as adaptarComprobante, but against the emisor adapter.
        /// A null from either path is returned unchanged, and the caller then keeps the item's
        /// existing Emisor.
        /// </summary>
        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            EmisorModel emisorModel = null;
            if (isQuick)
            {
                emisorModel = _emisor.extraerQuick(uuid);
            }
            else
            {
                emisorModel = _emisor.extraerSlow(uuid);
            }

            return emisorModel;
        }

        /// <summary>
        /// Uses the same dispatch as adaptarEmisor, but against the receptor adapter. The quick
        /// branch relies on _receptor.loadAll having run first.
        /// </summary>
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
        /// Uses the same dispatch for the fiscal stamp. getQuick calls it with isQuick true only
        /// after _timbreFiscal.loadAll.
        /// </summary>
        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel timbreFiscalModel = null;
            if (isQuick)
            {
                timbreFiscalModel = _timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                timbreFiscalModel = _timbreFiscal.extraerSlow(uuid);
            }

            return timbreFiscalModel;
        }
        /// <summary>
        /// Legends have only the one extraer call, so both the parallel and the sequential path
        /// reach the adapter the same way for each UUID.
        /// </summary>
        public LeyendasFiscalesModel adaptarLeyenda(string uuid)
        {
            return _leyendasFiscales.extraer(uuid);
        }

        /// <summary>
        /// Only getQuick requests construction data. Items built by getLSlow keep whatever
        /// ParcialConstruccion the listing item already had.
        /// </summary>
        public ParcialConstruccionModel adapdarParcialContruccion(string uuid)
        {
            return _parcialContruccionAdapter.extraer(uuid);
        }
        /// <summary>
        /// Releases the invoice list and the six adapters, nulling each one so a repeated call
        /// skips them. A blocking full collection follows.
        /// </summary>
        public void Dispose()
        {
            if (_comprobantes != null)
            {
                _comprobantes.ToList().Clear();
                // Nulling the field is what makes the null check above skip this step on a second
                // Dispose call.
                _comprobantes = null;
            }
            if (_comprobanteAdapter != null)
            {
                // The adapters are disposed in the order the constructor created them. Any adapter
                // method called after this point would hit a null field.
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
            if (_leyendasFiscales != null)
            {
                _leyendasFiscales.Dispose();
                _leyendasFiscales = null;
            }
            if (_parcialContruccionAdapter != null)
            {
                _parcialContruccionAdapter.Dispose();
                _parcialContruccionAdapter = null;
            }
            // Finalizers are drained first, so objects they release are reclaimed by the
            // generation 2 collection.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
