/*
 * Builds the data for the 3.3 concepts report: one entry per concepto found for the input
 * comprobantes, pairing it with its comprobante header, emisor, receptor and timbre fiscal and
 * attaching its trasladado and retenido tax lists. get first loads the conceptos through
 * ConceptoService for the input comprobantes and TipoProcedencia and rejects an empty result. It
 * then runs getQuick, which preloads four adapters with loadAll and assembles the entries in
 * parallel into a ConcurrentBag. getLSlow assembles the same entries one at a time through the
 * extraerSlow lookups, and Dispose clears the concept list, releases the adapters and the input
 * reference, then forces a full garbage collection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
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
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;

namespace Reporteador.src
{
  /// <summary>
  /// Unlike the full report, each entry's Comprobante is the object returned by the comprobante
  /// adapter, or a new empty model when it returns null, not an input item, while the concepto
  /// objects themselves get their tax lists set in place.
  /// </summary>
  public class MappingReporteConceptosV3 : IMappingReporte, IDisposable
  {
    private readonly IDbConnection _connection;
    private IProcedenciaFactory _listadoFactory;
    /// <summary>
    /// Kept as the sequence passed in, without copying, so a lazy query is only enumerated when
    /// extraerConceptos hands it to the service.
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
    /// Null until get runs; each get call reloads it through extraerConceptos, and both loops read
    /// from it.
    /// </summary>
    private List<ConceptoModel> _conceptos;
    private readonly Configuracion configuracion;
    private int _totalCFDIs = 0;
    private int _countConsecutivo = 0;

    #region CONSTRUCTORES
    public MappingReporteConceptosV3 (IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia,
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
      _comprobanteAdapter = new ComprobanteAdapter (_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
      _emisor = new EmisorAdapter (_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
      _receptor = new ReceptorAdapter (_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
      _timbreFiscal = new TimbreFiscalAdapter (_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
      _trasladadoAdapter = new ConceptoTrasladadoAdapter (_connection, _TipoProcedencia, configuracion);
      _retenido = new ConceptoRetenidoAdapter (_connection, _TipoProcedencia, configuracion);
    }
    #endregion

    public ParametrosReporteBuilder get ()
    {
      // Starts from a fresh builder, and extraerConceptos ends in ToList, so this get never
      // returns null: it either throws or returns the builder from getQuick.
      ParametrosReporteBuilder parametrosReporte = new ParametrosReporteBuilder ();
      try
      {
        // The empty check is on the conceptos found, not on the input comprobantes, so input whose
        // UUIDs have no conceptos still throws.
        _conceptos = extraerConceptos ();

        if (_conceptos != null)
        {
          var total = _conceptos.Count ();
          if (total <= 0)
          {
            throw new Exception ($"No se encontró información para generar el reporte de conceptos 3.3");
          }

          //OPCIÓN RÁPIDA BASADO EN QUERYS GENERALES
          parametrosReporte = getQuick ();
        }
      }
      catch (Exception)
      {
        throw;
      }

      return parametrosReporte;
    }

    private ParametrosReporteBuilder getQuick ()
    {
      ParametrosReporteBuilder parametrosReporte = new ParametrosReporteBuilder ();
      try
      {
        int count = 1;
        if (_conceptos != null)
        {
          var total = _conceptos.Count ();

          if (total <= 0)
          {
            throw new Exception ($"No se encontró información para generar el reporte de conceptos");
          }

          LoggerService.LogInfo ("Recuperando información del reporte conceptos v33 | Total " + total.ToString ());

          var numProcessADO = Environment.ProcessorCount;

          //CARGAS TODA LA INFO AL INICIO
          _comprobanteAdapter.loadAll ();
          _emisor.loadAll ();
          _receptor.loadAll ();
          _timbreFiscal.loadAll ();

          ConcurrentBag<ParametrosReporteConceptos> parametrosReportCocurrent = new ConcurrentBag<ParametrosReporteConceptos> ();

          count = 1;
          // The body runs for many conceptos concurrently and calls the shared adapters from
          // several threads; each concepto is an item of _conceptos and is filled in place.
          Parallel.ForEach (_conceptos, concepto =>
          {
            var parametrosConceptos = new ParametrosReporteConceptos ();
            var uuid = concepto.UUID;
            // When the comprobante adapter returns null, this new empty model is kept and still
            // receives the emisor, receptor and timbre data, so every entry ends up with a
            // non-null Comprobante.
            ComprobanteModel comprobante = new ComprobanteModel ();

            var comprobanteAdapter = adaptarComprobante (uuid, isQuick: true);
            var emisorAdapter = adaptarEmisor (uuid, isQuick: true);
            var receptorAdapter = adaptarReceptor (uuid, isQuick: true);
            var timbreFiscalAdapter = adaptarTimbreFiscal (uuid, isQuick: true);

            if (comprobanteAdapter != null)
            {
              comprobante = comprobanteAdapter;
              comprobanteAdapter = null;
            }

            if (emisorAdapter != null)
            {
              comprobante.Emisor = emisorAdapter;
              emisorAdapter = null;
            }

            if (receptorAdapter != null)
            {
              comprobante.Receptor = receptorAdapter;
              receptorAdapter = null;
            }

            if (timbreFiscalAdapter != null)
            {
              comprobante.TimbreFiscal = timbreFiscalAdapter;
              timbreFiscalAdapter = null;
            }

            // Taxes are read per concepto, keyed by its IdGuidConcepto together with the UUID of
            // its comprobante.
            var trasladado = adapterConceptoTrasladado (uuid, concepto.IdGuidConcepto, comprobante);
            var retenido = adapterConceptoRetenido (uuid, concepto.IdGuidConcepto, comprobante);


            if (trasladado != null)
            {
              // ToList materializes the adapter's sequence once, so the concepto holds a concrete
              // list rather than the sequence the adapter returned.
              concepto.ConceptoImpuestosTrasladados = trasladado.ToList ();
              trasladado = null;
            }

            if (retenido != null)
            {
              concepto.ConceptoImpuestosRetenidos = retenido.ToList ();
              retenido = null;
            }

            if (comprobante != null)
            {
              parametrosConceptos.Comprobante = comprobante;
              comprobante = null;
            }
            if (concepto != null)
            {
              parametrosConceptos.Concepto = concepto;
            }

            parametrosReportCocurrent.Add (parametrosConceptos);
            // Throttles progress logging: a line is written once the counter has passed 100, after
            // which the counter restarts from 0.
            if (_countConsecutivo > 100)
            {
              LoggerService.LogInfo ($"Recuperando la información de la BD conceptos v33 | {count} - {total}", TipoLog.LOG_INFO);
              _countConsecutivo = 0;
            }
            count++;
            _countConsecutivo++;
            parametrosConceptos = null;
          });
          // The bag itself is assigned, not a copy; entries come out in the bag's enumeration
          // order, which does not follow the order of _conceptos.
          parametrosReporte.ParametrosReporteConceptos = parametrosReportCocurrent;
          LoggerService.LogInfo ("Término  la recuperación de la información del reporte de conceptos v33");
        }
      }
      catch (Exception)
      {
        throw;
      }
      return parametrosReporte;
    }

    /// <summary>
    /// Sequential variant of getQuick: there is no loadAll step, every lookup uses extraerSlow, and
    /// entries are collected in a plain List in the order of _conceptos.
    /// </summary>
    private ParametrosReporteBuilder getLSlow ()
    {
      ParametrosReporteBuilder parametrosReporte = new ParametrosReporteBuilder ();
      try
      {

        if (_conceptos != null)
        {
          var total = _conceptos.Count ();

          if (total <= 0)
          {
            throw new Exception ($"No se encontró información para generar el reporte de conceptos");
          }

          LoggerService.LogInfo ("Recuperando información del reporte conceptos v33 | Total " + total.ToString ());


          List<ParametrosReporteConceptos> conceptos = new List<ParametrosReporteConceptos> ();
          foreach (var concepto in _conceptos)
          {
            var parametrosConceptos = new ParametrosReporteConceptos ();
            var uuid = concepto.UUID;

            ComprobanteModel comprobante = new ComprobanteModel ();

            var comprobanteAdapter = adaptarComprobante (uuid, isQuick: false);
            var emisorAdapter = adaptarEmisor (uuid, isQuick: false);
            var receptorAdapter = adaptarReceptor (uuid, isQuick: false);
            var timbreFiscalAdapter = adaptarTimbreFiscal (uuid, isQuick: false);

            if (comprobanteAdapter != null)
            {
              comprobante = comprobanteAdapter;
              comprobanteAdapter = null;
            }

            if (emisorAdapter != null)
            {
              comprobante.Emisor = emisorAdapter;
              emisorAdapter = null;
            }

            if (receptorAdapter != null)
            {
              comprobante.Receptor = receptorAdapter;
              receptorAdapter = null;
            }

            if (timbreFiscalAdapter != null)
            {
              comprobante.TimbreFiscal = timbreFiscalAdapter;
              timbreFiscalAdapter = null;
            }

            var trasladado = adapterConceptoTrasladado (uuid, concepto.IdGuidConcepto, comprobante);
            var retenido = adapterConceptoRetenido (uuid, concepto.IdGuidConcepto, comprobante);

            if (trasladado != null)
            {
              concepto.ConceptoImpuestosTrasladados = trasladado.ToList ();
              trasladado.ToList ().Clear ();
              trasladado = null;
            }

            if (retenido != null)
            {
              concepto.ConceptoImpuestosRetenidos = retenido.ToList ();
              retenido.ToList ().Clear ();
              retenido = null;
            }

            if (comprobante != null)
            {
              parametrosConceptos.Comprobante = comprobante;
              comprobante = null;
            }
            if (concepto != null)
            {
              parametrosConceptos.Concepto = concepto;
            }

            conceptos.Add (parametrosConceptos);
            parametrosConceptos = null;
          }

          parametrosReporte.ParametrosReporteConceptos = conceptos;

          LoggerService.LogInfo ("Término  la recuperación de la información del reporte de conceptos v33");
        }
      }
      catch (Exception)
      {
        throw;
      }
      return parametrosReporte;
    }


    /// <summary>
    /// A new ConceptoService is built on each call with the shared connection and configuration and
    /// its other dependencies null; the input comprobantes and TipoProcedencia are passed to the
    /// query, and the result is materialized with ToList.
    /// </summary>
    private List<ConceptoModel> extraerConceptos ()
    {
      IConceptoService conceptoService = new ConceptoService (_connection, configuracion, null, null, null, null, null, null, null);
      return conceptoService.getAllWhereListUUIDAndTipoProcedencia (_comprobantes, _TipoProcedencia).ToList ();
    }

    /// <summary>
    /// isQuick picks extraerQuick, used after loadAll in getQuick, or extraerSlow, used by
    /// getLSlow; the other three helpers below follow the same pattern.
    /// </summary>
    public ComprobanteModel adaptarComprobante (string uuid, bool isQuick = true)
    {
      ComprobanteModel comprobante = null;

      if (isQuick)
      {
        comprobante = _comprobanteAdapter.extraerQuick (uuid);
      }
      else
      {
        comprobante = _comprobanteAdapter.extraerSlow (uuid);
      }

      return comprobante;
    }

    public EmisorModel adaptarEmisor (string uuid, bool isQuick = true)
    {
      EmisorModel emisor = null;
      if (isQuick)
      {
        emisor = _emisor.extraerQuick (uuid);
      }
      else
      {
        emisor = _emisor.extraerSlow (uuid);
      }
      return emisor;
    }
    public TimbreFiscalModel adaptarTimbreFiscal (string uuid, bool isQuick = true)
    {
      TimbreFiscalModel timbreFiscal = null;
      if (isQuick)
      {
        timbreFiscal = _timbreFiscal.extraerQuick (uuid);
      }
      else
      {
        timbreFiscal = _timbreFiscal.extraerSlow (uuid);
      }
      return timbreFiscal;
    }

    public ReceptorModel adaptarReceptor (string uuid, bool isQuick = true)
    {
      ReceptorModel receptor = null;
      if (isQuick)
      {
        receptor = _receptor.extraerQuick (uuid);
      }
      else
      {
        receptor = _receptor.extraerSlow (uuid);
      }
      return receptor;
    }

    /// <summary>
    /// Both tax helpers forward only the concepto id and the UUID to the adapter's extraer; the
    /// comprobante argument is not passed on.
    /// </summary>
    private IEnumerable<ConceptoImpuestoTrasladadoModel> adapterConceptoTrasladado (string uuid, string IdGuidConcepto, ComprobanteModel comprobante) => _trasladadoAdapter.extraer (IdGuidConcepto, uuid);
    private IEnumerable<ConceptoImpuestoRetenidoModel> adapterConceptoRetenido (string uuid, string IdGuidConcepto, ComprobanteModel comprobante) => _retenido.extraer (IdGuidConcepto, uuid);

    /// <summary>
    /// Clearing _conceptos empties the list itself, but entries already handed out in a builder
    /// keep their own references to the same ConceptoModel objects.
    /// </summary>
    public void Dispose ()
    {
      if (_conceptos != null)
      {
        _conceptos.Clear ();
        _conceptos = null;
      }
      // Each adapter is null-checked and nulled after disposal, so a second Dispose call disposes
      // nothing twice; the connection is left to its owner.
      if (_comprobanteAdapter != null)
      {
        _comprobanteAdapter.Dispose ();
        _comprobanteAdapter = null;
      }
      if (_emisor != null)
      {
        _emisor.Dispose ();
        _emisor = null;
      }
      if (_receptor != null)
      {
        _receptor.Dispose ();
        _receptor = null;
      }
      if (_timbreFiscal != null)
      {
        _timbreFiscal.Dispose ();
        _timbreFiscal = null;
      }
      if (_comprobantes != null)
      {
        _comprobantes.ToList ().Clear ();
        _comprobantes = null;
      }
      if (_trasladadoAdapter != null)
      {
        _trasladadoAdapter.Dispose ();
        _trasladadoAdapter = null;
      }
      if (_retenido != null)
      {
        _retenido.Dispose ();
        _retenido = null;
      }
      // Waits for finalizers and then forces a collection of generations 0 through 2, so memory
      // from the released concept data can be reclaimed.
      GC.WaitForPendingFinalizers ();
      GC.Collect (2);
    }
  }
}
