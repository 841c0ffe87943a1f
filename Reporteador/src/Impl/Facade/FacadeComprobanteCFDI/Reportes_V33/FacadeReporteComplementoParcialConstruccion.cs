/*
 * Builds the data for a full report of the partial construction services complement. For each
 * invoice in the given list it fetches, by UUID, the invoice detail, issuer, receiver, fiscal
 * stamp and complement through adapters that share one connection, and keeps only invoices that
 * have the complement. get validates the list and delegates to getQuick, which preloads four
 * adapters with loadAll and then fills the invoices in parallel. getLSlow does the same work one
 * invoice at a time through the slow extraction calls, with no preload. get must run before
 * Dispose, because Dispose sets every adapter and the list to null.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Model.Parcial_Construccion;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Parcial_Construccion;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33
{
    /// <summary>
    /// Implements IMappingReporte through get and IDisposable through Dispose; one instance handles
    /// one invoice list.
    /// </summary>
    public class FacadeReporteComplementoParcialConstruccion : IMappingReporte, IDisposable
    {
        private IDbConnection _connection;
        private IProcedenciaFactory _listadoFactory;
        /// <summary>
        /// The invoice list belongs to this instance; Dispose sets it to null.
        /// </summary>
        private List<ComprobanteModel> _comprobantes;
        private static object _locker = new Object();
        private TipoProcedencia _TipoProcedencia;

        private ComprobanteAdapter _comprobanteAdapter;
        private EmisorAdapter _emisor;
        private ReceptorAdapter _receptor;
        private TimbreFiscalAdapter _timbreFiscal;
        private ParcialConstruccionAdapter _parcialContruccionAdapter;

        /// <summary>
        /// Counts invoices added since the last throttled progress log. The check runs before the
        /// increment, so the first log comes on the 102nd added invoice (counter 101 &gt; 100), and
        /// the next on the 203rd. It then repeats every 101 invoices.
        /// </summary>
        private int _countConsecutivo = 0;
        private int _totalCFDIs = 0;
        private int _totalComplenentoParcial = 0;
        private readonly Configuracion _configuracion;

        /// <summary>
        /// The incoming sequence is materialized once with ToList, so a null comprobantes makes the
        /// constructor throw. All five adapters share the caller's connection and procedencia type.
        /// The complement adapter is the only one built without the search parameters. The
        /// connection is never disposed by this class.
        /// </summary>
        public FacadeReporteComplementoParcialConstruccion(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia, int totalCFIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
        {
            _comprobantes = comprobantes.ToList();
            _connection = connection;
            _TipoProcedencia = TipoProcedencia;
            _listadoFactory = comprobanteFactory;
            _totalCFDIs = totalCFIS;

            _comprobanteAdapter = new ComprobanteAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _emisor = new EmisorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _receptor = new ReceptorAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
            _timbreFiscal = new TimbreFiscalAdapter(_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);

            _parcialContruccionAdapter = new ParcialConstruccionAdapter(_connection, configuracion, _TipoProcedencia);
            _configuracion = configuracion;
        }

        /// <summary>
        /// Returns null without fetching anything when the list is null, as after Dispose. It
        /// throws when the list is empty, or when none of its invoices ends up with a complement.
        /// The catch only rethrows, so callers see the original exception and stack.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametros = null;
            try
            {
                if (_comprobantes != null)
                {
                    var size = _comprobantes.Count();
                    if (!(size > 0))
                    {
                        throw new Exception("No se encontró información para generar el reporte completo  del complemento servicio parcial de construcción 3.3");
                    }

                    parametros = getQuick();

                    // The result holds only invoices that carry the complement. A list of 50
                    // invoices with no complement passes the first check and fails here.
                    if (!(parametros.ParametrosReporteCompleto.Count() > 0))
                    {
                        throw new Exception("No se encontró información para generar el reporte completo  del complemento servicio parcial de construcción");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return parametros;
        }
        /// <summary>
        /// loadAll runs once on the invoice, issuer, receiver and stamp adapters before the loop,
        /// and the loop reads them per UUID through extraerQuick. The complement adapter has no
        /// loadAll and is queried per UUID through extraer. The same empty-list check as in get is
        /// repeated here.
        /// </summary>
        private ParametrosReporteBuilder getQuick()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            if (_comprobantes != null)
            {
                var total = _comprobantes.Count();
                if (!(total > 0))
                {
                    throw new Exception("No se encontró información para generar el reporte completo  del complemento servicio parcial de construcción");
                }

                _comprobanteAdapter.loadAll();
                _emisor.loadAll();

                _receptor.loadAll();

                _timbreFiscal.loadAll();

                var count = 1;
                ConcurrentBag<ParametrosReporteCompleto> ParametrosReporteCompletoBag = new ConcurrentBag<ParametrosReporteCompleto>();
                // Invoices are processed concurrently, and results go into a ConcurrentBag. The
                // order of the final list therefore does not follow the input order.
                Parallel.ForEach(_comprobantes, (comprobanteListado) =>
                {
                    ParametrosReporteCompleto parametro = new ParametrosReporteCompleto();
                    ComprobanteModel comprobante = new ComprobanteModel();

                    string uuid = comprobanteListado.UUID;
                    var _comporbanteFlush = adaptarComprobante(uuid);
                    var _emisorFlush = adaptarEmisor(uuid);
                    var _receptorFlush = adaptarReceptor(uuid);
                    var _timbreFiscalFlush = adaptarTimbreFiscal(uuid);
                    var _parcialContruccion = adapdarParcialContruccion(uuid);

                    // comprobante becomes the very object from _comprobantes, so the fetched parts
                    // are written onto the caller's invoices. The ComprobanteModel created just
                    // above is dropped. Each part replaces the existing field only when its
                    // adapter returned non-null, so a missing lookup keeps whatever value the
                    // invoice already had.
                    comprobante = comprobanteListado;
                    if (_comporbanteFlush != null)
                    {
                        comprobante.ComprobanteModell = _comporbanteFlush;
                        _comporbanteFlush = null;
                    }

                    if (_emisorFlush != null)
                    {
                        comprobante.Emisor = _emisorFlush;
                        _emisorFlush = null;
                    }
                    if (_receptorFlush != null)
                    {
                        comprobante.Receptor = _receptorFlush;
                        _receptorFlush = null;
                    }
                    if (_timbreFiscalFlush != null)
                    {
                        comprobante.TimbreFiscal = _timbreFiscalFlush;
                        _timbreFiscalFlush = null;
                    }

                    if (_parcialContruccion != null)
                    {
                        comprobante.ParcialConstruccion = _parcialContruccion;
                        _parcialContruccion = null;
                    }

                    parametro.Comprobante = comprobante;
                    // This tests the field rather than the fetched value. An invoice that already
                    // carried a complement is kept even when the lookup returned null, and one
                    // without it is skipped.
                    if (comprobante.ParcialConstruccion != null)
                    {
                        ParametrosReporteCompletoBag.Add(parametro);
                        comprobante = null;

                        // Throttles progress logging to about once per 101 added invoices, using
                        // the shared counter described on its field.
                        if (_countConsecutivo > 100)
                        {
                            LoggerService.LogInfo(string.Format("reporte completo completo  del complemento servicio parcial de construcción | {0} - {1}", count, total), TipoLog.LOG_INFO);
                            this._countConsecutivo = 0;
                        }
                        count++;
                        _countConsecutivo++;
                        parametro = null;
                    }
                });

                // The bag is copied into the builder's list only after Parallel.ForEach returns,
                // which is after every iteration has finished.
                builder.ParametrosReporteCompleto = ParametrosReporteCompletoBag.ToList();
            }
            return builder;
        }

        /// <summary>
        /// Sequential counterpart of getQuick. It calls the four adapters with isQuick false, so
        /// they use extraerSlow without any preceding loadAll. Results keep the input order. It
        /// also logs once at the start, once per kept invoice and once at the end.
        /// </summary>
        private ParametrosReporteBuilder getLSlow()
        {
            ParametrosReporteBuilder builder = new ParametrosReporteBuilder();
            if (_comprobantes != null)
            {
                var total = _comprobantes.Count();
                if (!(total > 0))
                {
                    throw new Exception("No se encontró información para generar el reporte completo del complemento servicio parcial de construcción");
                }

                LoggerService.LogInfo("Recuperando información del reporte completo del complemento servicio parcial de construcción | Total " + total.ToString(), TipoLog.LOG_INFO);

                int count = 1;
                foreach (ComprobanteModel comprobanteListado in _comprobantes)
                {

                    ParametrosReporteCompleto parametro = new ParametrosReporteCompleto();
                    ComprobanteModel comprobante = new ComprobanteModel();

                    string uuid = comprobanteListado.UUID;
                    // Passing false selects extraerSlow. The complement lookup below has no
                    // quick/slow variant, so it takes the UUID only.
                    var _comporbanteFlush = adaptarComprobante(uuid, false);
                    var _emisorFlush = adaptarEmisor(uuid, false);
                    var _receptorFlush = adaptarReceptor(uuid, false);
                    var _timbreFiscalFlush = adaptarTimbreFiscal(uuid, false);

                    var _parcialContruccion = adapdarParcialContruccion(uuid);

                    comprobante = comprobanteListado;
                    if (_comporbanteFlush != null)
                    {
                        comprobante.ComprobanteModell = _comporbanteFlush;
                    }

                    if (_emisorFlush != null)
                    {
                        comprobante.Emisor = _emisorFlush;
                    }
                    if (_receptorFlush != null)
                    {
                        comprobante.Receptor = _receptorFlush;
                    }
                    if (_timbreFiscalFlush != null)
                    {
                        comprobante.TimbreFiscal = _timbreFiscalFlush;
                    }

                    if (_parcialContruccion != null)
                    {
                        comprobante.ParcialConstruccion = _parcialContruccion;
                        _parcialContruccion = null;
                    }

                    parametro.Comprobante = comprobante;

                    // The same filter as in getQuick: only invoices whose complement field is set
                    // after the lookups are added to the result.
                    if (comprobante.ParcialConstruccion != null)
                    {
                        builder.ParametrosReporteCompleto.Add(parametro);
                        // Unlike getQuick, this logs every kept invoice, in addition to the
                        // throttled summary below.
                        LoggerService.LogInfo(string.Format("Recuperando la información de la BD para el reporte completo del complemento servicio parcial de construcción {0} {1} - {2}", Environment.NewLine, count, total), TipoLog.LOG_INFO);
                        if (this._countConsecutivo > 100)
                        {
                            LoggerService.LogInfo(string.Format("reporte completo del complemento servicio parcial de construcción | {0} - {1}", count, total), TipoLog.LOG_INFO);
                            this._countConsecutivo = 0;
                        }
                        count++;
                        _countConsecutivo++;
                    }
                }
                LoggerService.LogInfo("Término la recuperación de la información del reporte completo del complemento servicio parcial de construcción ", TipoLog.LOG_INFO);
            }
            return builder;
        }

        /// <summary>
        /// Chooses between the adapter's two extraction paths. The default, isQuick true, calls
        /// extraerQuick, which getQuick uses after loadAll has run. False calls extraerSlow. The
        /// result may be null, and callers then leave the existing invoice field unchanged.
        /// </summary>
        public ComprobanteModel adaptarComprobante(string uuid, bool isQuick = true)
        {
            ComprobanteModel _comprbante = null;
            if (isQuick)
            {
                _comprbante = _comprobanteAdapter.extraerQuick(uuid);
            }
            else
            {
                _comprbante = _comprobanteAdapter.extraerSlow(uuid);
            }
            return _comprbante;
        }

        /// <summary>
        /// Same quick/slow choice as adaptarComprobante, applied to the issuer adapter.
        /// </summary>
        public EmisorModel adaptarEmisor(string uuid, bool isQuick = true)
        {
            EmisorModel _emisorModel = null;
            if (isQuick)
            {
                _emisorModel = _emisor.extraerQuick(uuid);
            }
            else
            {
                _emisorModel = _emisor.extraerSlow(uuid);
            }
            return _emisorModel;
        }

        /// <summary>
        /// Same quick/slow choice as adaptarComprobante, applied to the receiver adapter.
        /// </summary>
        public ReceptorModel adaptarReceptor(string uuid, bool isQuick = true)
        {
            ReceptorModel _receptorModel = null;
            if (isQuick)
            {
                _receptorModel = _receptor.extraerQuick(uuid);
            }
            else
            {
                _receptorModel = _receptor.extraerSlow(uuid);
            }
            return _receptorModel;
        }

        /// <summary>
        /// Same quick/slow choice as adaptarComprobante, applied to the fiscal stamp adapter.
        /// </summary>
        public TimbreFiscalModel adaptarTimbreFiscal(string uuid, bool isQuick = true)
        {
            TimbreFiscalModel _timbreFiscalModel = null;
            if (isQuick)
            {
                _timbreFiscalModel = _timbreFiscal.extraerQuick(uuid);
            }
            else
            {
                _timbreFiscalModel = _timbreFiscal.extraerSlow(uuid);
            }
            return _timbreFiscalModel;
        }

        /// <summary>
        /// Always calls the complement adapter's single extraer path, whichever path the caller is
        /// on. A null return leads both loops to skip the invoice unless it already had a
        /// complement.
        /// </summary>
        public ParcialConstruccionModel adapdarParcialContruccion(string uuid)
        {
            return _parcialContruccionAdapter.extraer(uuid);
        }


        /// <summary>
        /// Each adapter is disposed and then set to null, so a second Dispose call skips them. Both
        /// get paths would fail on the nulled adapters, so no report can be built after this.
        /// </summary>
        public void Dispose()
        {
            if (this._comprobanteAdapter != null)
            {
                this._comprobanteAdapter.Dispose();
                this._comprobanteAdapter = null;
            }
            if (this._emisor != null)
            {
                this._emisor.Dispose();
                this._emisor = null;
            }
            if (this._receptor != null)
            {
                this._receptor.Dispose();
                this._receptor = null;
            }

            if (this._timbreFiscal != null)
            {
                this._timbreFiscal.Dispose();
                this._timbreFiscal = null;
            }

            if (_comprobantes != null)
            {
                _comprobantes.ToList().Clear();
                // Setting the list to null affects only this instance.
                _comprobantes = null;
            }

            if (this._parcialContruccionAdapter != null)
            {
                this._parcialContruccionAdapter.Dispose();
                this._parcialContruccionAdapter = null;
            }
            // Blocks until pending finalizers have run, then forces a collection through
            // generation 2. This happens on every call, even when nothing was left to release.
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
