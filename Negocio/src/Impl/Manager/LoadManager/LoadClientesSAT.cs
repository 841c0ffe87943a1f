/*
 * Registers the receptor of a SAT-listed receipt as a client, but only when the catalog listing
 * setting is on, the receipt is issued ("EMITIDA") and it is not payroll. Receptor RFC, name and
 * type come from the web-service metadata when the builder holds it, otherwise from the parsed
 * comprobante. The comprobante's date becomes both the first and the last invoice date. The
 * synchronous and asynchronous paths run the same logic and differ only in calling add or
 * addAsync. Every exception inside them is logged and swallowed, so callers never see a failure.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Metadatos;
using Common.src.Enum;
using Common.src.Model.Catalogos;
using CFDI.src.Complementos.Nomina;
using Negocio.src.Agregados.Manager.LoadManager.LoadCatalogos;
using Negocio.src.Builder;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Servicio.CatalogoService;

namespace Negocio.src.Impl.Manager.LoadManager
{
  public class LoadClientesSAT : ILoadClientes, ILoadManager
  {
    /// <summary>
    /// Client service that receives the built model, either injected or created in the constructor.
    /// </summary>
    private IClienteService _cliente;
    private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;
    /// <summary>
    /// Holds the model from the most recent qualifying call; each such call replaces it.
    /// </summary>
    private ClienteModel _clienteModel = null;

    /// <summary>
    /// An injected service is used as given. Only when none is passed is a ClienteService built
    /// from the connection and the builder's Configuracion, so in that case the builder must be
    /// non-null.
    /// </summary>
    public LoadClientesSAT(IDbConnection connection, ParametrosManagerCSReporterSATBuilder parametrosCSReporter, IClienteService cliente = null)
    {
      _parametrosCSReporter = parametrosCSReporter;
      _cliente = cliente ?? new ClienteService(connection, configuracion: parametrosCSReporter.Configuracion);
    }

    public void load()
    {
      try
      {
        // The flag must equal the exact string "true". Any other value, or a null anywhere in the
        // chain, skips the whole load.
        if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoCatalogos == "true")
        {
          var rfc = "";
          var razonSocial = "";
          var tipo = "";
          var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();
          var movimiento = _parametrosCSReporter.getMovimiento();

          // Web-service metadata takes priority over the comprobante. A null receptor in it
          // throws, and the catch below logs the exception.
          if (_parametrosCSReporter.getCFDIMetaWSSat() != null)
          {
            rfc = _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.rfc;
            razonSocial = _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.razonSocial;
            tipo = _parametrosCSReporter.getCFDIMetaWSSat().tipo;
          }
          else
          {
            rfc = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();
            razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre();
            tipo = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante();
          }

          var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();
          var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();
          var tipoClave = PaseTipoComprobante.parseCadenaToClave(tipo);

          if (movimiento == "EMITIDA")
          {
            // Type key "N" never qualifies. Any other key qualifies unless both payroll nodes are
            // present. For example, a key other than "N" with a non-null v1.1 node and an empty
            // v1.2 list still passes, because Count == 0 satisfies the inner test.
            if (tipoClave != "N" && (isNomina11 == null || isNomina12 == null || isNomina12.Count == 0))
            {
              // Both dates take the same value. A null fecha becomes DateTime.MinValue through
              // Convert.ToDateTime.
              _clienteModel = new  ClienteModel {
                FechaUltimaFactura = Convert.ToDateTime(fecha),
                FechaPrimeraFactura = Convert.ToDateTime(fecha),
                RFC = rfc,
                RazonSocial = razonSocial,
                OrigenProcedencia = "3",
              };
              _cliente.add(_clienteModel);
            }
          }
        }
      }
      catch (Exception err)
      {
        // Logged at LOG_INFO level and not rethrown, so load always returns normally after a
        // failure.
        Common.Loggin.LoggerService.LogError($"Error en guardar los Clientes {err.Message}", TipoLog.LOG_INFO);
      }
    }

    public async Task loadAsync()
    {
      try
      {
        // Same gate and field selection as load; only the final insert is awaited.
        if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoCatalogos == "true")
        {
          var rfc = "";
          var razonSocial = "";
          var tipo = "";
          var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();
          var movimiento = _parametrosCSReporter.getMovimiento();

          if (_parametrosCSReporter.getCFDIMetaWSSat() != null)
          {
            rfc = _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.rfc;
            razonSocial = _parametrosCSReporter.getCFDIMetaWSSat()?.receptor.razonSocial;
            tipo = _parametrosCSReporter.getCFDIMetaWSSat().tipo;
          }
          else
          {
            rfc = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();
            razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre();
            tipo = _parametrosCSReporter.getComprobanteCFDI().getTipoComprobante();
          }

          var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();
          var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();
          var tipoClave = PaseTipoComprobante.parseCadenaToClave(tipo);

          if (movimiento == "EMITIDA")
          {
            if (tipoClave != "N" && (isNomina11 == null || isNomina12 == null || isNomina12.Count == 0))
            {
              _clienteModel = new ClienteModel
              {
                FechaUltimaFactura = Convert.ToDateTime(fecha),
                FechaPrimeraFactura = Convert.ToDateTime(fecha),
                RFC = rfc,
                RazonSocial = razonSocial,
                OrigenProcedencia = "3",
              };
              await _cliente.addAsync(_clienteModel);
            }
          }
        }
      }
      catch (Exception err)
      {
        Common.Loggin.LoggerService.LogError($"Error en guardar los Clientes {err.Message}", TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Local loading is not offered for clients, and calling it throws NotSupportedException.
    /// </summary>
    public Task loadLocalAsync()
    {
      throw new System.NotSupportedException();
    }
  }
}
