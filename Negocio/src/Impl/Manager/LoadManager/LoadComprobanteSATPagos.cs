/*
 * Stores a SAT receipt in the payments listing when the IsListadoPagos setting is "true" and a
 * comprobante is present. The public entry runs three steps in a fixed order. It first saves a
 * ComprobantePago header built from the comprobante. Then, for type key "E" receipts with related
 * CFDIs, it hands the comprobante to findWhereCFDIRelacionado. Finally, for type key "P" receipts
 * carrying payments, it hands it to findWhereDocumentoRelacionado. Each step has its own
 * try/catch, so a failure in one is logged and the later steps still run, and the asynchronous
 * path mirrors this step for step.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Metadatos;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Negocio.src.Builder;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;

namespace Negocio.src.Impl.Manager.LoadManager
{
  public class LoadComprobanteSATPagos : ILoadManager
  {
    private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;
    private IDbConnection _connection;
    private IComprobantePagosService _pagoService;

    /// <summary>
    /// An injected service is kept as given. Otherwise one is created from the connection and the
    /// builder's Configuracion, which requires a non-null builder.
    /// </summary>
    public LoadComprobanteSATPagos(IDbConnection connection, ParametrosManagerCSReporterSATBuilder parametrosCSReporter, 
      IComprobantePagosService pagoService = null)
    {
      _parametrosCSReporter = parametrosCSReporter;
      _connection = connection;
      _pagoService = pagoService ?? new ComprobantePagosService(_connection, _parametrosCSReporter.Configuracion);
    }

    public void load()
    {
      try
      {
        // Exact string comparison with "true"; a missing configuration at any level leaves the
        // method doing nothing.
        if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoPagos == "true")
        {
          // loadCFDIRelacionadosComprobante calls the comprobante without a null check, so it
          // depends on this guard.
          if (_parametrosCSReporter.getComprobanteCFDI() != null)
          {
            loadComprobantePagos();
            loadCFDIRelacionadosComprobante();
            loadDocumentosComprobante();
          }
        }
      }
      catch (Exception err)
      {
        // Logged at LOG_INFO and swallowed. Because each step also catches its own errors, this
        // catch mainly sees failures in the guards above.
        Common.Loggin.LoggerService.LogError($"Error en guardar los comprobantes pagos {err.Message}", TipoLog.LOG_INFO);
      }
    }

    public async Task loadAsync()
    {
      try
      {
        if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoPagos == "true")
        {
          if (_parametrosCSReporter.getComprobanteCFDI() != null)
          {
            // Awaited one after another, never concurrently, keeping the same order as the
            // synchronous load.
            await loadComprobantePagosAsync();
            await loadCFDIRelacionadosComprobanteAsync();
            await loadDocumentosComprobanteAsync();
          }
        }
      }
      catch (Exception err)
      {
        Common.Loggin.LoggerService.LogError($"Error en guardar los comprobantes pagos {err.Message}", TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Builds the header record for the receipt and saves it with add.
    /// </summary>
    private void loadComprobantePagos()
    {
      try
      {
        if (_parametrosCSReporter.getComprobanteCFDI() != null)
        {
          // Fields reached through ?. become null when a part is missing. getTimbreFiscal(),
          // getEmisor() and getDivisa() are called without ?., so a receipt lacking any of them
          // throws here, which the catch logs. TipoComprobante stores the parsed key, not the raw
          // type string. Status comes from the builder, and TipoComprobantePago and
          // ProcedenciaListado are fixed to "1".
          var comprobantePago = new ComprobantePago {
            UUID = _parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal().getUUID()?.getUUIDMayusculas(),
            RFCEmisor = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor().getRFC()?.getRFC(),
            RazonSocialEmisor = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getNombre(),
            RFCReceptor = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC(),
            RazonSocialReceptor = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre(),
            TipoComprobante = PaseTipoComprobante.parseCadenaToClave(_parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante()),
            MetodoPago = _parametrosCSReporter.getComprobanteCFDI()?.getDetallePago()?.getMetodoPago(),
            Serie = _parametrosCSReporter.getComprobanteCFDI()?.getFolioFiscal()?.getSerie(),
            Folio = _parametrosCSReporter.getComprobanteCFDI()?.getFolioFiscal()?.getFolio(),
            FormaPago = _parametrosCSReporter.getComprobanteCFDI()?.getDetallePago()?.getFormaPago(),
            CondicionPago = _parametrosCSReporter.getComprobanteCFDI()?.getDetallePago()?.getCondicionPago(),
            Total = _parametrosCSReporter.getComprobanteCFDI().getDivisa().getTotal(),
            Subtotal = _parametrosCSReporter.getComprobanteCFDI().getDivisa().getSubTotal(),
            Fecha = _parametrosCSReporter.getComprobanteCFDI().getFecha(),
            Status = _parametrosCSReporter.Status,
            Moneda = _parametrosCSReporter.getComprobanteCFDI()?.getMoneda(),
            TipoCambio = _parametrosCSReporter.getComprobanteCFDI()?.getTipoCambio(),
            TipoComprobantePago = "1",
            ProcedenciaListado = "1",
            Movimiento = _parametrosCSReporter.getComprobanteCFDI()?.Movimiento,
          };
          // A new service is created on each call over the shared connection and configuration.
          var pagos = new ComprobantePagosService(_connection, _parametrosCSReporter.Configuracion);
          pagos.add(comprobantePago);
        }
      }
      catch (Exception err)
      {
        // Only err.Message is logged, so this log line does not name the failing step.
        LoggerService.LogError(err.Message, TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Asynchronous twin of loadComprobantePagos with the same field mapping; only the save is
    /// awaited.
    /// </summary>
    private async Task loadComprobantePagosAsync()
    {
      try
      {
        if (_parametrosCSReporter.getComprobanteCFDI() != null)
        {
          var comprobantePago = new ComprobantePago {
            UUID = _parametrosCSReporter.getComprobanteCFDI()?.getTimbreFiscal().getUUID()?.getUUIDMayusculas(),
            RFCEmisor = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor().getRFC()?.getRFC(),
            RazonSocialEmisor = _parametrosCSReporter.getComprobanteCFDI()?.getEmisor()?.getNombre(),
            RFCReceptor = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC(),
            RazonSocialReceptor = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre(),
            TipoComprobante = PaseTipoComprobante.parseCadenaToClave(_parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante()),
            MetodoPago = _parametrosCSReporter.getComprobanteCFDI()?.getDetallePago()?.getMetodoPago(),
            Serie = _parametrosCSReporter.getComprobanteCFDI()?.getFolioFiscal()?.getSerie(),
            Folio = _parametrosCSReporter.getComprobanteCFDI()?.getFolioFiscal()?.getFolio(),
            FormaPago = _parametrosCSReporter.getComprobanteCFDI()?.getDetallePago()?.getFormaPago(),
            CondicionPago = _parametrosCSReporter.getComprobanteCFDI()?.getDetallePago()?.getCondicionPago(),
            Total = _parametrosCSReporter.getComprobanteCFDI().getDivisa().getTotal(),
            Subtotal = _parametrosCSReporter.getComprobanteCFDI().getDivisa().getSubTotal(),
            Fecha = _parametrosCSReporter.getComprobanteCFDI().getFecha(),
            Status = _parametrosCSReporter.Status,
            Moneda = _parametrosCSReporter.getComprobanteCFDI()?.getMoneda(),
            TipoCambio = _parametrosCSReporter.getComprobanteCFDI()?.getTipoCambio(),
            TipoComprobantePago = "1",
            ProcedenciaListado = "1",
            Movimiento = _parametrosCSReporter.getComprobanteCFDI()?.Movimiento,
          };
          var pagos = new ComprobantePagosService(_connection, _parametrosCSReporter.Configuracion);
          await pagos.addAsync(comprobantePago);
        }
      }
      catch (Exception err)
      {
        Common.Loggin.LoggerService.LogError(err.Message, TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Both conditions must hold before the service is created: the receipt reports related CFDIs
    /// and its parsed type key is "E".
    /// </summary>
    private void loadCFDIRelacionadosComprobante()
    {
      try
      {
        // A null comprobante here throws inside the try and is logged rather than propagated.
        if (_parametrosCSReporter.getComprobanteCFDI().isCFDIRelaccionados())
        {
          if (PaseTipoComprobante.parseCadenaToClave(_parametrosCSReporter.getComprobanteCFDI().getTipoComprobante()) == "E")
          {
            var comprobantePagos = new ComprobantePagosService(_connection, _parametrosCSReporter.Configuracion);
            comprobantePagos.findWhereCFDIRelacionado(_parametrosCSReporter.getComprobanteCFDI());
          }
        }
      }
      catch (Exception e)
      {
        Common.Loggin.LoggerService.LogError($"Error en guardar los CFDIRelacionadosComprobantes pagos {e.Message}", TipoLog.LOG_INFO);
      }
    }

    private async Task loadCFDIRelacionadosComprobanteAsync()
    {
      try
      {
        // Same two conditions as the synchronous version, joined with &&. The type key is parsed
        // only when related CFDIs exist.
        if (_parametrosCSReporter.getComprobanteCFDI().isCFDIRelaccionados() && PaseTipoComprobante.parseCadenaToClave(
          _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante()) == "E")
        {
          var comprobantePagos = new ComprobantePagosService(_connection, _parametrosCSReporter.Configuracion);
          await comprobantePagos.findWhereCFDIRelacionadoAsync(_parametrosCSReporter.getComprobanteCFDI());
        }
      }
      catch (Exception err)
      {
        Common.Loggin.LoggerService.LogError($"Error en guardar los CFDIRelacionadosComprobantes pagos {err.Message}", TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Handles payment complements and runs only when the receipt has payments and its parsed type
    /// key is "P".
    /// </summary>
    private void loadDocumentosComprobante()
    {
      try
      {
        // The ?. chain makes a null comprobante or a null type skip the step instead of throwing.
        if (_parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante() != null)
        {
          // Because of &&, the key is parsed only after isPagos() returns true. A type that parses
          // to "P" while isPagos() is false is skipped.
          if (_parametrosCSReporter.getComprobanteCFDI().isPagos() && PaseTipoComprobante.parseCadenaToClave(
            _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante()) == "P")
          {
            var comprobantePagos = new ComprobantePagosService(_connection, _parametrosCSReporter.Configuracion);
            comprobantePagos.findWhereDocumentoRelacionado(_parametrosCSReporter.getComprobanteCFDI());
          }
        }
      }
      catch (Exception e)
      {
        Common.Loggin.LoggerService.LogError($"Error en guardar los documentosComprobantes pagos {e.Message}", TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Asynchronous twin of loadDocumentosComprobante with the same guards; only the service call
    /// is awaited.
    /// </summary>
    private async Task loadDocumentosComprobanteAsync()
    {
      try
      {
        if (_parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante() != null)
        {
          if (_parametrosCSReporter.getComprobanteCFDI().isPagos() && PaseTipoComprobante.parseCadenaToClave(
            _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante()) == "P")
          {
            var comprobantePagos = new ComprobantePagosService(_connection, _parametrosCSReporter.Configuracion);
            await comprobantePagos.findWhereDocumentoRelacionadoAsync(_parametrosCSReporter.getComprobanteCFDI());
          }
        }
      }
      catch (Exception err)
      {
        Common.Loggin.LoggerService.LogError($"Error en guardar los documentosComprobantes pagos {err.Message}", TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Local loading is not supported for payments, and calling it throws NotSupportedException.
    /// </summary>
    public Task loadLocalAsync()
    {
      throw new System.NotSupportedException();
    }
  }
}
