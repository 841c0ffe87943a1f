/*
 * Builds the parameters for the full report of transferred IVA across all versions. For each
 * listed comprobante it looks up, by UUID, the comprobante detail, emisor, receptor, fiscal stamp,
 * fiscal legends and transferred taxes, and attaches them to that same listed object. The
 * constructor copies the input into a list and creates one adapter per kind of data; all of them
 * share the same connection, configuration and procedencia. get checks that the list is not empty
 * and hands off to getQuick. getQuick preloads four of the adapters with loadAll and then fills
 * the items in parallel into a ConcurrentBag. Dispose releases four adapters, drops the list and
 * forces a full garbage collection.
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
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Impuestos.Traslados;
using Reporteador.src.Impl.Adaptadores.Leyendas;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using Reporteador.src.Mapping;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;



namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos
{
    /// <summary>
    /// Facade para el reporte de completo desglosado IVA Trasladado
    /// Utiliza el patrón Facade
    /// Expone el método get
    /// para obtener un ParametrosReporteBuilder con los ParametrosReporteCompletoDesglosadoIVATrasladado que se utilizarán para la
    /// generación del reporte
    /// </summary>
    internal class FacadeReporteCompletoDesglosadoIVATrasladadoTodas : IMappingReporte, IDisposable
    {
        /// <summary>
        /// Passed to every adapter built in the constructor; this class itself never opens or
        /// closes it.
        /// </summary>
        private IDbConnection _connection;
        /// <summary>
        /// Progress counter for the periodic log lines. It is a field rather than a local, so its
        /// value carries over from one call of getQuick or getLSlow to the next.
        /// </summary>
        private int _countConsecutivo = 0;
        private IProcedenciaFactory _listadoFactory;
        private List<ComprobanteModel> _comprobantes;
        private TipoProcedencia _TipoProcedencia;
        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        private LeyendasFiscalesAdapter _leyendasFiscalesAdapter;
        private ImpuestosTrasladadosAdapter _trasladadoAdapter;
        /// <summary>
        /// Holds the total given by the caller; the progress logs count _comprobantes instead.
        /// </summary>
        private int _totalCFDIs = 0;

        /// <summary>
        /// Obtiene una instancia del facade para obtener los reportes completos IVA Trasladado con todas sus versiones
        /// </summary>
        /// <param name="connection">Conexión a la BD</param>
        /// <param name="comprobantes">Comprobantes</param>
        /// <param name="TipoProcedencia">Tipo de Procedencia</param>
        /// <param name="totalCFIS">Total de CFDIs</param>
        /// <param name="configuracion">Instancia del objeto configuración</param>
        /// <param name="parametrosBusquedaSQL">parámetros de búsqueda</param>
        /// <param name="comprobanteFactory">Instancia del factory para ejecutar las consultas por el tipo de búsqueda</param>
        public FacadeReporteCompletoDesglosadoIVATrasladadoTodas(IDbConnection connection,
                                                                     IEnumerable<ComprobanteModel> comprobantes,
                                                                     TipoProcedencia TipoProcedencia,
                                                                     int totalCFIS,
                                                                     Configuracion configuracion,
                                                                     ParametrosBusquedaSQL parametrosBusquedaSQL,
                                                                     IProcedenciaFactory comprobanteFactory = null)
        {
            // The input is copied into a list once, so the count checks and the parallel loop all
            // see the same items. Each instance of this class keeps its own list.
            _comprobantes = comprobantes.ToList();
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _listadoFactory = comprobanteFactory;
            _totalCFDIs = totalCFIS;
            // Six adapters are created, one per part of the report. The first four also receive
            // the search parameters. The legends and transferred-tax adapters get only the
            // connection, configuration and procedencia, and the tax adapter takes them in a
            // different order.
            _comprobanteAdapter = new ComprobanteAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _emisor = new EmisorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _receptor = new ReceptorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _timbreFiscal = new TimbreFiscalAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _leyendasFiscalesAdapter = new LeyendasFiscalesAdapter(_connection, configuracion, _TipoProcedencia);
            _trasladadoAdapter = new ImpuestosTrasladadosAdapter(_connection, _TipoProcedencia, configuracion);
        }

        /// <summary>
        /// Obtiene los parámetros del reporte
        /// </summary>
        /// <returns>Instancia de ParametrosReporteBuilder</returns>
        public ParametrosReporteBuilder get()
        {
            // Starts as null, so once Dispose has set _comprobantes to null this method returns
            // null instead of an empty builder.
            ParametrosReporteBuilder builder = null;
            try
            {
                if (_comprobantes != null)
                {
                    var total = _comprobantes.Count();
                    // An empty list raises an exception instead of producing an empty report.
                    if (!(total > 0))
                        throw new Exception("No se encontró información para generar el reporte completo IVA Traslados Todas");


                    // Delegates to the parallel path; getQuick repeats the same empty check before
                    // doing any work.
                    builder = getQuick();
                }
            }
            catch (Exception)
            {
                // Rethrows the same exception with its original stack trace; nothing is logged or
                // wrapped here.
                throw;
            }
            return builder;
        }

        /// <summary>
        /// Obtiene los parámetros para construir un reporte de completo desglosado con IVA Trasladado recuperando toda la 
        /// información de la BD de manera rápida
        /// </summary>
        /// <returns>Instancia de ParametrosReporteBuilder</returns>
        ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            if (_comprobantes != null)
            {
                var total = _comprobantes.Count();
                if (!(total > 0))
                    throw new Exception("No se encontró información para generar el reporte IVA Traslados Todas");

                // The total is logged before the adapters load, so it appears even if a load then
                // fails.
                LoggerService.LogInfo("Recuperando información del reporte completo rápido  IVA Traslados Todas | Total " + total, TipoLog.LOG_INFO);


                // These four loads run once, before the parallel loop, so every quick extraction
                // inside the loop comes after its adapter has loaded. The legends and
                // transferred-tax adapters are not preloaded and are queried per UUID.
                _comprobanteAdapter.loadAll();
                _emisor.loadAll();
                _receptor.loadAll();
                _timbreFiscal.loadAll();
                var count = 1;


                // ConcurrentBag accepts adds from the parallel workers but keeps no insertion
                // order.
                ConcurrentBag<ParametrosReporteCompletoDesglosadoIVATrasladado> parametrosCol = new ConcurrentBag<ParametrosReporteCompletoDesglosadoIVATrasladado>();


                // Each listed comprobante is handled on a pool thread. The six lookups for one
                // UUID run one after another within that item, while different items can run at
                // the same time against the same adapters.
                Parallel.ForEach(_comprobantes, (comprobanteListado) =>
                {
                    ParametrosReporteCompletoDesglosadoIVATrasladado parameter = new ParametrosReporteCompletoDesglosadoIVATrasladado();
                    ComprobanteModel comprobanteMaster = new ComprobanteModel();
                    var uuid = comprobanteListado.UUID;

                    var comprobante = adaptarComprobante(uuid);
                    var emisor = adaptarEmisor(uuid);
                    var receptor = adaptarReceptor(uuid);
                    var timbre = adaptarTimbreFiscal(uuid);
                    var leyenda = adapdarLeyendasFiscales(uuid);
                    var trasladados = extraerImpuestosTrasladados(uuid);
                    // The listed object itself becomes the master, so the assignments below change
                    // the items of _comprobantes in place.
                    comprobanteMaster = comprobanteListado;

                    // Each piece is assigned only when its lookup returned something; a null
                    // result leaves the listed object's existing value for that property.
                    if (comprobante != null)
                    {
                        comprobanteMaster.ComprobanteModell = comprobante;
                        comprobante = null;
                    }

                    if (trasladados != null)
                    {
                        comprobanteMaster.ImpuestosTrasladados = trasladados.ToList();
                        trasladados.ToList().Clear();
                        trasladados = null;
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

                    if (leyenda != null)
                    {
                        comprobanteMaster.LeyendasFiscales = leyenda;
                        leyenda = null;
                    }

                    // One parameter per listed comprobante; for example, 250 listed items give 250
                    // parameters in the bag.
                    parameter.Comprobante = comprobanteMaster;



                    parametrosCol.Add(parameter);

                    // Once the counter passes 100, a progress line with the running count and the
                    // total is written and the counter resets; the trace in the sequential path
                    // shows the exact spacing.
                    if (_countConsecutivo > 100)
                    {
                        LoggerService.LogInfo($"reporte completo IVA Traslados Todas | {count} - {total}");
                        _countConsecutivo = 0;
                    }
                    count++;
                    _countConsecutivo++;
                    parameter = null;


                });
                // ToList copies the bag into the builder in the bag's enumeration order, which
                // need not match the order of _comprobantes.
                builder.ParametrosReporteCompletoDesglosadoIVATrasladado = parametrosCol.ToList();
                LoggerService.LogInfo("Término la recuperación de la información del reportelento  completo IVA Traslados Todas", TipoLog.LOG_INFO);


            }
            return builder;
        }


        /// <summary>
        /// Sequential variant. It skips the loadAll calls, uses each adapter's slow extraction,
        /// handles the comprobantes one at a time in list order and adds each parameter straight
        /// into the builder's collection.
        /// </summary>
        ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            if (_comprobantes != null)
            {
                var total = _comprobantes.Count();
                if (!(total > 0))
                    throw new Exception("No se encontró información para generar el reporte IVA Traslados Todas");

                LoggerService.LogInfo("Recuperando información del reporte completo IVA Traslados Todas | Total " + total, TipoLog.LOG_INFO);

                var count = 1;


                foreach (var comprobanteListado in _comprobantes)
                {

                    ParametrosReporteCompletoDesglosadoIVATrasladado parameter = new ParametrosReporteCompletoDesglosadoIVATrasladado();
                    ComprobanteModel comprobanteMaster = new ComprobanteModel();
                    var uuid = comprobanteListado.UUID;

                    // false selects extraerSlow in the adaptar helpers. The legends and tax
                    // helpers have no such switch and query the same way in both paths.
                    var comprobante = adaptarComprobante(uuid, false);
                    var emisor = adaptarEmisor(uuid, false);
                    var receptor = adaptarReceptor(uuid, false);
                    var timbre = adaptarTimbreFiscal(uuid, false);
                    var leyenda = adapdarLeyendasFiscales(uuid);
                    var trasladados = extraerImpuestosTrasladados(uuid);
                    comprobanteMaster = comprobanteListado;

                    if (comprobante != null)
                    {

                        comprobanteMaster.ComprobanteModell = comprobante;
                    }
                    if (trasladados != null)
                    {
                        // Here the taxes go under ImpuestoModel.ImpuestosTrasladados, whereas
                        // getQuick sets ImpuestosTrasladados directly on the comprobante.
                        comprobanteMaster.ImpuestoModel.ImpuestosTrasladados = trasladados.ToList();
                        trasladados.ToList().Clear();
                        trasladados = null;
                    }

                    if (emisor != null)
                    {
                        comprobanteMaster.Emisor = emisor;
                    }


                    if (receptor != null)
                    {
                        comprobanteMaster.Receptor = receptor;
                    }


                    if (timbre != null)
                    {
                        comprobanteMaster.TimbreFiscal = timbre;
                    }
                    if (leyenda != null)
                    {
                        comprobanteMaster.LeyendasFiscales = leyenda;
                    }

                    parameter.Comprobante = comprobanteMaster;

                    builder.ParametrosReporteCompletoDesglosadoIVATrasladado.Add(parameter);
                    // Writes a progress line for every item, in addition to the periodic line
                    // below.
                    LoggerService.LogInfo($"reporte completo IVA Traslados Todas | {count} - {total}");

                    // Trace from a counter of 0: items 1 to 101 only increment it. Item 102 sees
                    // 101 > 100, logs with count 102 and resets, and the increment after it sets
                    // the counter to 1. The next periodic line therefore comes 101 items later, at
                    // count 203.
                    if (_countConsecutivo > 100)
                    {
                        LoggerService.LogInfo($"reporte completo IVA Traslados Todas | {count} - {total}");
                        _countConsecutivo = 0;
                    }
                    count++;
                    _countConsecutivo++;
                }

                LoggerService.LogInfo("Término la recuperación de la información del reporte completo IVA Traslados Todas", TipoLog.LOG_INFO);

            }
            return builder;

        }

        /// <summary>
        /// Obtiene la información del comprobante
        /// </summary>
        /// <returns>ComprobanteModel</returns>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            // isQuick defaults to true, so calls without the flag use extraerQuick; whatever the
            // adapter returns, including null, is passed back unchanged.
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
        /// Same quick or slow selection as the other adaptar helpers, applied to the fiscal stamp
        /// adapter.
        /// </summary>
        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel timbreFiscal = null;
            if (isQuick)
                timbreFiscal = _timbreFiscal.extraerQuick(uuid);
            else
                timbreFiscal = _timbreFiscal.extraerSlow(uuid);
            return timbreFiscal;

        }

        private IEnumerable<ImpuestosTrasladadosModel> extraerImpuestosTrasladados(string uuid)
        {
            // ToList enumerates the adapter's result here, so the caller receives a finished list
            // rather than a deferred sequence.
            return _trasladadoAdapter.extraer(uuid).ToList();
        }

        public LeyendasFiscalesModel adapdarLeyendasFiscales(string uuid)
        {
            // Returns the adapter's result as is; legends have no quick or slow variant.
            return _leyendasFiscalesAdapter.extraer(uuid);
        }

        public void Dispose()
        {
            // Each adapter is disposed and then set to null, so a second call to Dispose skips it.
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
                // Clear acts on a copy made by ToList. Setting the field to null is what
                // releases this instance's list.
                _comprobantes.ToList().Clear();
                _comprobantes = null;
            }
            // Waits for pending finalizers and then forces a blocking collection up to generation
            // 2, which adds time to every Dispose.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
        static readonly object _locker = new object();



    }

}
