/*
 * Queries withholding records through the retention service and returns them as retenciones in a
 * ProcedenciaModel. getAll first writes the Retenciones source type and the version text and enum
 * onto the caller's parameter object. It then sorts the rows by Fecha unless the caller asked for
 * ordering.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.src.Repositorios.Listados;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;

using Negocio.src.Contratos.Listados;
using Negocio.src.Servicio.Listados;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;

namespace Reporteador.src.Impl.Utils
{
  /// <summary>
  /// Loads withholding records, filtered on the version the caller passes in.
  /// </summary>
  public class RetencionFactory : IProcedenciaFactory
  {
    private readonly ParametrosBusquedaSQL _ParametrosBusquedaSQL;
    private IRetencionService _retencionService;
    private TipoVersion TipoVersion;
    private readonly Configuracion _configuracion;
    private IEnumerable<RetencionModel> _retenciones = null;

    /// <summary>
    /// Without an injected IRetencionService, a RetencionService is created over the given
    /// connection and configuration.
    /// </summary>
    public RetencionFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, IDbConnection connection, TipoVersion TipoVersion, Configuracion configuracion, IRetencionService retencionService = null)
    {
      _ParametrosBusquedaSQL = parametrosBusquedaSQL;
      _retencionService = retencionService ?? new RetencionService(connection , configuracion);
      this.TipoVersion = TipoVersion;
      _configuracion = configuracion;
    }

    public ProcedenciaModel getAll()
    {
      ProcedenciaModel procedenciaModel = new ProcedenciaModel();
      _ParametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.Retenciones;
      // The Version text comes from ParseTipoVersion for the same TipoVersion stored next to it,
      // so the two fields agree after this call.
      _ParametrosBusquedaSQL.Version = ParseTipoVersion.parseSatTipoVersionToDescripcion(TipoVersion);
      _ParametrosBusquedaSQL.TipoVersion = TipoVersion;
      _retenciones = _retencionService.findAllWhereFull(_ParametrosBusquedaSQL, _ParametrosBusquedaSQL.IsOrdernarASC_DESC);

      if (_retenciones != null)
      {
        if (_retenciones != null)
        {
          // When IsOrdernar is false, rows are sorted ascending by Fecha; otherwise the service's
          // own order, chosen through IsOrdernarASC_DESC, is kept.
          if (!_ParametrosBusquedaSQL.IsOrdernar)
          {
            _retenciones = _retenciones.OrderBy(s => s.Fecha);
          }
          procedenciaModel.retenciones = _retenciones;
        }

      }

      // When the service returns null, retenciones is never assigned.
      return procedenciaModel;
    }

    #region Dispose Method

    public void Dispose()
    {
      if (_retenciones != null)
      {
        _retenciones.ToList().Clear();
        _retenciones = null;
      }
      GC.WaitForPendingFinalizers();
      GC.Collect(2);
    }
    #endregion


    /// <summary>
    /// Completes synchronously with the result of getAll.
    /// </summary>
    public Task<ProcedenciaModel> getAllAsync()
    {
      return Task.FromResult(getAll());
    }
  }
}
