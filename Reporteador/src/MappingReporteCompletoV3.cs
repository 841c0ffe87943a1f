/*
 * Builds the data for the full 3.3 report. For every input ComprobanteModel it merges in the
 * comprobante, emisor, receptor, timbre fiscal and leyendas fiscales data that adapters sharing
 * one database connection return for its UUID. The constructor copies the input into a list and
 * creates the adapters. get rejects an empty list and runs getQuick, which calls loadAll on four
 * adapters, then fills the items in parallel and collects one ParametrosReporteCompleto per item
 * in a ConcurrentBag. getLSlow does the same merge one item at a time through the extraerSlow
 * lookups, and Dispose releases the adapters and the list, then forces a full garbage collection.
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
using Reporteador.src.Impl;
using Reporteador.src.Impl.Adaptadores.Emisor;
using Reporteador.src.Impl.Adaptadores.Leyendas;
using Reporteador.src.Impl.Adaptadores.Parcial_Construccion;
using Reporteador.src.Impl.Adaptadores.Receptor;
using Reporteador.src.Impl.Adaptadores.TimbreFiscal;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Mapping.Adaptadores.Comprobante;
using Reporteador.src.Parametros;

namespace Reporteador.src
{
  /// <summary>
  /// Owns the six adapters it creates and disposes each of them in Dispose; the connection it
  /// receives is only handed to those adapters and is neither closed nor disposed here.
  /// </summary>
  public class MappingReporteCompletoV3 : IMappingReporte, IDisposable
  {
    private static object _locker = new object ();
    private IDbConnection _connection;
    private IProcedenciaFactory _listadoFactory;
    /// <summary>
    /// Per instance, so each report reads and releases only its own list.
    /// </summary>
    private List<ComprobanteModel> _comprobantes;
    private TipoProcedencia _TipoProcedencia;
    private ComprobanteAdapter _comprobanteAdapter;
    private EmisorAdapter _emisor;
    private ReceptorAdapter _receptor;
    private TimbreFiscalAdapter _timbreFiscal;
    private LeyendasFiscalesAdapter _leyendasFiscalesAdapter;
    private ParcialConstruccionAdapter _parcialContruccionAdapter;
    /// <summary>
    /// Progress counter used by both loops: it is checked before it is incremented, so starting
    /// from 0 the first log line is written on the iteration where it has reached 101, after which
    /// it restarts at 0 and the cycle repeats about every 101 items.
    /// </summary>
    private int _countConsecutivo = 0;
    private int _totalCFDIs = 0;

    public MappingReporteCompletoV3 (IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFIS,
      Configuracion configuracion,
      ParametrosBusquedaSQL parametrosBusquedaSQL,
      IProcedenciaFactory comprobanteFactory = null)
    {
      // ToList enumerates the incoming sequence once, so a lazy query runs here and the later
      // counts and loops all see the same fixed set of items; the leyendas and parcial
      // construccion adapters below are the only two built without the search parameters.
      _comprobantes = comprobantes.ToList ();
      _connection = connection;
      _TipoProcedencia = TipoProcedencia;
      _listadoFactory = comprobanteFactory;
      _totalCFDIs = totalCFIS;
      _comprobanteAdapter = new ComprobanteAdapter (_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
      _emisor = new EmisorAdapter (_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
      _receptor = new ReceptorAdapter (_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
      _timbreFiscal = new TimbreFiscalAdapter (_connection, configuracion, _TipoProcedencia, parametrosBusquedaSQL);
      _leyendasFiscalesAdapter = new LeyendasFiscalesAdapter (_connection, configuracion, _TipoProcedencia);
      _parcialContruccionAdapter = new ParcialConstruccionAdapter (_connection, configuracion, _TipoProcedencia);
    }

    /// <summary>
    /// Returns null only when Dispose has already dropped the list, throws when the list is empty,
    /// and otherwise always takes the quick path; the catch rethrows unchanged, so adapter or
    /// database errors reach the caller with their original stack trace.
    /// </summary>
    public ParametrosReporteBuilder get ()
    {
      ParametrosReporteBuilder parametrosReporte = null;
      try
      {
        if (_comprobantes != null)
        {
          var total = _comprobantes.Count ();
          if (total <= 0)
          {
            throw new Exception ($"No se encontró información para generar el reporte completo 3.3");
          }
          parametrosReporte = getQuick ();
        }
      }
      catch (Exception)
      {
        throw;
      }
      return parametrosReporte;
    }

    /// <summary>
    /// Builds one ParametrosReporteCompleto per input item, wrapping the input item itself after
    /// the adapter results are merged into it; the empty-list check repeats the one in get, so this
    /// method holds its precondition on its own.
    /// </summary>
    private ParametrosReporteBuilder getQuick ()
    {
      ParametrosReporteBuilder parametrosReporte = new ParametrosReporteBuilder ();
      if (_comprobantes != null)
      {
        var total = _comprobantes.Count ();

        if (total <= 0)
        {
          throw new Exception ($"No se encontró información para generar el reporte de conceptos");
        }

        LoggerService.LogInfo ("Recuperando información del reporte completo rápido  v33 | Total " + total.ToString ());

        //CARGAS TODA LA INFO AL INICIO
        _comprobanteAdapter.loadAll ();
        _emisor.loadAll ();
        _receptor.loadAll ();
        _timbreFiscal.loadAll ();

        int count = 1;

        // A ConcurrentBag is used because the loop body adds from several threads at once; the bag
        // keeps no insertion order, so the result need not follow the input order.
        ConcurrentBag<ParametrosReporteCompleto> parametrosReportesLocal = new ConcurrentBag<ParametrosReporteCompleto> ();

        // Runs the body for many items concurrently, so each adapter's extraerQuick and the
        // leyendas extraer are called on the same adapter instances from several threads.
        Parallel.ForEach (_comprobantes, comprobanteListado =>
        {
          var parametrosReporteCompleto = new ParametrosReporteCompleto ();
          ComprobanteModel comprobante = new ComprobanteModel ();
          var uuid = comprobanteListado.UUID;

          var comprobanteAdapter = adaptarComprobante (uuid, isQuick: true);
          var emisorAdapter = adaptarEmisor (uuid, isQuick: true);
          var receptorAdapter = adaptarReceptor (uuid, isQuick: true);
          var timbreFiscalAdapter = adaptarTimbreFiscal (uuid, isQuick: true);
          var leyendaFiscal = adapdarLeyendasFiscales (uuid);

          // The item from the input list is filled in place, so the caller's ComprobanteModel
          // objects (and this instance's list) carry the merged data after this runs.
          comprobante = comprobanteListado;

          // A null adapter result leaves that property of the input item as it arrived, so an item
          // with no match keeps its original data rather than being cleared.
          if (comprobanteAdapter != null)
          {
            comprobante.ComprobanteModell = comprobanteAdapter;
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
          if (leyendaFiscal != null)
          {
            comprobante.LeyendasFiscales = leyendaFiscal;
            leyendaFiscal = null;
          }

          parametrosReporteCompleto.Comprobante = comprobante;

          parametrosReportesLocal.Add (parametrosReporteCompleto);
          comprobante = null;

          if (_countConsecutivo > 100)
          {
            LoggerService.LogInfo ($"Reordenando la información del reporte completo v33 | {count} - {total}", TipoLog.LOG_INFO);
            _countConsecutivo = 0;
          }

          count++;
          _countConsecutivo++;
          parametrosReporteCompleto = null;
        });

        // Copies the bag into a list once all iterations have finished, since Parallel.ForEach
        // returns only after the whole loop is complete.
        parametrosReporte.ParametrosReporteCompleto = parametrosReportesLocal.ToList ();

        LoggerService.LogInfo ("Término la recuperación de la información del reportelento  completo v33");
      }

      return parametrosReporte;
    }

    /// <summary>
    /// Sequential variant of getQuick: there is no loadAll step, each item is fetched with
    /// extraerSlow, results are appended in input order straight into the builder's list, and a log
    /// line is written for every item besides the periodic one.
    /// </summary>
    private ParametrosReporteBuilder getLSlow ()
    {
      ParametrosReporteBuilder parametrosReporte = new ParametrosReporteBuilder ();
      if (_comprobantes != null)
      {
        var total = _comprobantes.Count ();

        if (total <= 0)
        {
          throw new Exception ($"No se encontró información para generar el reporte de conceptos");
        }

        LoggerService.LogInfo ("Recuperando información del reporte completo v33 | Total " + total.ToString ());

        int count = 1;
        foreach (var comprobanteListado in _comprobantes)
        {
          var parametrosReporteCompleto = new ParametrosReporteCompleto ();
          ComprobanteModel comprobante = new ComprobanteModel ();

          var uuid = comprobanteListado.UUID;

          var comprobanteAdapter = adaptarComprobante (uuid, isQuick: false);
          var emisorAdapter = adaptarEmisor (uuid, isQuick: false);
          var receptorAdapter = adaptarReceptor (uuid, isQuick: false);
          var timbreFiscalAdapter = adaptarTimbreFiscal (uuid, isQuick: false);
          var leyendaFiscal = adapdarLeyendasFiscales (uuid);

          comprobante = comprobanteListado;

          if (comprobanteAdapter != null)
          {
            comprobante.ComprobanteModell = comprobanteAdapter;
          }
          if (emisorAdapter != null)
          {
            comprobante.Emisor = emisorAdapter;
          }
          if (receptorAdapter != null)
          {
            comprobante.Receptor = receptorAdapter;
          }
          if (timbreFiscalAdapter != null)
          {
            comprobante.TimbreFiscal = timbreFiscalAdapter;
          }
          if (leyendaFiscal != null)
          {
            comprobante.LeyendasFiscales = leyendaFiscal;
          }

          parametrosReporteCompleto.Comprobante = comprobante;

          parametrosReporte.ParametrosReporteCompleto.Add (parametrosReporteCompleto);

          LoggerService.LogInfo ($"Recuperando la información de la BD para el reporte completo v33 {Environment.NewLine} {count} - {total}", TipoLog.LOG_INFO);


          if (_countConsecutivo > 100)
          {
            LoggerService.LogInfo ($"reporte completo v33 | {count} - {total}", TipoLog.LOG_INFO);
            _countConsecutivo = 0;
          }
          count++;
          _countConsecutivo++;
        }


        LoggerService.LogInfo ("Término la recuperación de la información del reporte completo v33");
      }

      return parametrosReporte;
    }

    /// <summary>
    /// isQuick picks extraerQuick, which getQuick calls after loadAll, or extraerSlow; both loops
    /// check the returned value for null and then leave the matching field untouched.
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

    /// <summary>
    /// Unlike the other four helpers there is no quick or slow choice; both loops make the same
    /// extraer call.
    /// </summary>
    public LeyendasFiscalesModel adapdarLeyendasFiscales (string uuid)
    {
      return _leyendasFiscalesAdapter.extraer (uuid);
    }

    /// <summary>
    /// Releases the adapters and drops this instance's list.
    /// </summary>
    public void Dispose ()
    {
      // Each field is null-checked and then set to null, so calling Dispose twice disposes each
      // adapter only once.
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
        // With the field null, a later get call returns null instead of building a report.
        _comprobantes = null;
      }

      if (_leyendasFiscalesAdapter != null)
      {
        _leyendasFiscalesAdapter.Dispose ();
        _leyendasFiscalesAdapter = null;
      }

      if (_parcialContruccionAdapter != null)
      {
        _parcialContruccionAdapter.Dispose ();
        _parcialContruccionAdapter = null;
      }

      // Waits for pending finalizers and then forces a collection of generations 0 through 2, so
      // memory held by the released report data can be reclaimed before Dispose returns.
      GC.WaitForPendingFinalizers ();
      GC.Collect (2);
    }
  }
}
