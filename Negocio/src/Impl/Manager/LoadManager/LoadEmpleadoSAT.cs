/*
 * Registers the receptor of a payroll receipt as an employee when the catalog listing setting is
 * "true". Receptor RFC, name and type come from the SAT web-service metadata when present,
 * otherwise from the parsed comprobante. The receipt date fills both the first and the last
 * invoice dates. Unlike the client loader, the issued or received direction is not part of the
 * condition. The sync and async versions share this logic, differ only in add versus addAsync, and
 * log and swallow any exception.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Metadatos;
using Common.src.Enum;
using Common.src.Model.Catalogos;
using Negocio.src.Agregados.Manager.LoadManager.LoadCatalogos;
using Negocio.src.Builder;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Servicio.CatalogoService;

namespace Negocio.src.Impl.Manager.LoadManager
{
  public class LoadEmpleadoSAT : ILoadEmpleado, ILoadManager
  {
    private ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;
    private readonly TipoCatalogoListado _tipoCatalogoListado;
    private IEmpleadoService _empleado = null;
    private EmpleadoModel _empleadoModel = null;

    /// <summary>
    /// An injected service is used as given. Otherwise an EmpleadoService is built from the
    /// connection and the builder's Configuracion, which needs a non-null builder.
    /// </summary>
    public LoadEmpleadoSAT(IDbConnection connection, ParametrosManagerCSReporterSATBuilder parametrosCSReporter, IEmpleadoService empleado = null)
    {
      _parametrosCSReporter = parametrosCSReporter;
      _empleado = empleado ?? new EmpleadoService(connection, configuracion: parametrosCSReporter.Configuracion);
    }

    public void load()
    {
      try
      {
        // Only the exact string "true" enables the load, and a null anywhere in the chain disables
        // it.
        if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoCatalogos == "true")
        {
          var rfc = "";
          var razonSocial = "";
          var tipo = "";
          var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();
          var movimiento = _parametrosCSReporter.getMovimiento();

          // Web-service metadata wins over the comprobante whenever the builder returns it.
          if (_parametrosCSReporter.getCFDIMetaWSSat() != null)
          {
            rfc = _parametrosCSReporter?.getCFDIMetaWSSat()?.receptor.rfc;
            razonSocial = _parametrosCSReporter?.getCFDIMetaWSSat()?.receptor.razonSocial;
            tipo = _parametrosCSReporter?.getCFDIMetaWSSat()?.tipo;
          }
          else
          {
            rfc = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();
            razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre();
            tipo = _parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante();
          }

          var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();
          var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();
          var tipoClave = PaseTipoComprobante.parseCadenaToClave(tipo);

          // Requires key "N" plus at least one payroll node, meaning a non-null v1.1 node or a
          // non-empty v1.2 list. Key "N" with v1.1 null and a one-entry v1.2 list passes, while
          // key "N" with v1.1 null and an empty list is skipped. The client loader excludes key
          // "N", so one receipt never yields both an employee and a client.
          if (tipoClave == "N" && (isNomina11 != null || (isNomina12 != null && isNomina12.Count != 0)))
          {
            // Both dates get the same value, and a null fecha turns into DateTime.MinValue via
            // Convert.ToDateTime.
            _empleadoModel = new  EmpleadoModel {
              FechaUltimaFactura = Convert.ToDateTime(fecha),
              FechaPrimeraFactura = Convert.ToDateTime(fecha),
              RFC = rfc,
              RazonSocial = razonSocial,
              OrigenProcedencia = "3",
            };
            _empleado.add(_empleadoModel);
          }
        }
      }
      catch (Exception err)
      {
        // Logged at LOG_INFO level and not rethrown.
        Common.Loggin.LoggerService.LogError($"Error en guardar los Empleado {err.Message}", TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Same gate, source choice and payroll condition as load; only the insert is awaited.
    /// </summary>
    public async Task loadAsync()
    {
      try
      {
        if (_parametrosCSReporter?.Configuracion?.Settings?.SAT?.IsListadoCatalogos == "true")
        {
          var rfc = "";
          var razonSocial = "";
          var tipo = "";
          var fecha = _parametrosCSReporter.getComprobanteCFDI()?.getFecha();
          var movimiento = _parametrosCSReporter.getMovimiento();

          if (_parametrosCSReporter.getCFDIMetaWSSat() != null)
          {
            rfc = _parametrosCSReporter?.getCFDIMetaWSSat()?.receptor.rfc;
            razonSocial = _parametrosCSReporter?.getCFDIMetaWSSat()?.receptor.razonSocial;
            tipo = _parametrosCSReporter?.getCFDIMetaWSSat()?.tipo;
          }
          else
          {
            rfc = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();
            razonSocial = _parametrosCSReporter.getComprobanteCFDI()?.getReceptor()?.getNombre();
            tipo = _parametrosCSReporter.getComprobanteCFDI()?.getTipoComprobante();
          }

          var isNomina11 = _parametrosCSReporter.getComprobanteCFDI()?.getNominaV11();
          var isNomina12 = _parametrosCSReporter.getComprobanteCFDI()?.getListaNominaV12();
          var tipoClave = PaseTipoComprobante.parseCadenaToClave(tipo);

          if (tipoClave == "N" && (isNomina11 != null || (isNomina12 != null && isNomina12.Count != 0)))
          {
            _empleadoModel = new EmpleadoModel
            {
              FechaUltimaFactura = Convert.ToDateTime(fecha),
              FechaPrimeraFactura = Convert.ToDateTime(fecha),
              RFC = rfc,
              RazonSocial = razonSocial,
              OrigenProcedencia = "3",
            };
            await _empleado.addAsync(_empleadoModel);
          }
        }
      }
      catch (Exception err)
      {
        Common.Loggin.LoggerService.LogError($"Error en guardar los Empleado {err.Message}", TipoLog.LOG_INFO);
      }
    }

    /// <summary>
    /// Local loading is not offered for employees, and calling it throws NotSupportedException.
    /// </summary>
    public Task loadLocalAsync()
    {
      throw new System.NotSupportedException();
    }
  }
}
