/*
 * Loads locally stored CFDI records for one version and returns them as comprobantes in a
 * ProcedenciaModel. getAll writes the source type and version onto the shared search parameters,
 * queries the local CFDI service, optionally sorts by Fecha and maps the rows to ComprobanteModel.
 * The raw and mapped results stay in fields until Dispose releases them.
 */
using AccesoDatos.src.Repositorios;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos;

using Negocio.src.Servicio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;

namespace Reporteador.src.Impl.Utils
{
  public class CFDI_LocalFactory : IProcedenciaFactory
  {

    private readonly ParametrosBusquedaSQL _ParametrosBusquedaSQL;
    private ICFDILocalService _localCFDIService;
    private TipoVersion TipoVersion;
    private readonly Configuracion _configuracion;
    private IEnumerable<ComprobanteModel> _comprobantes = null;
    private IEnumerable<CFDILocalModel> _listaCFDI = null;

    public CFDI_LocalFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, IDbConnection connection, TipoVersion TipoVersion, Configuracion configuracion, ICFDILocalService localService = null)
    {
      _ParametrosBusquedaSQL = parametrosBusquedaSQL;
      _localCFDIService = localService ?? new CFDILocalService(connection, configuracion);
      this.TipoVersion = TipoVersion;
      _configuracion = configuracion;
    }

    public ProcedenciaModel getAll()
    {
      ProcedenciaModel procedenciaModel = new ProcedenciaModel();
      // These assignments change the caller's parameter object, so afterwards its TipoProcedencia
      // reads LISTADO_LOCAL and its Version matches this factory's TipoVersion.
      _ParametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_LOCAL;
      _ParametrosBusquedaSQL.Version = ParseTipoVersion.parseSatTipoVersionToDescripcion(TipoVersion);
      _ParametrosBusquedaSQL.TipoVersion = TipoVersion;

      _listaCFDI = _localCFDIService.findAllWhereFull(_ParametrosBusquedaSQL, _ParametrosBusquedaSQL.IsOrdernarASC_DESC);
      if (_listaCFDI != null)
      {
        if (_listaCFDI != null)
        {
          // With IsOrdernar false the rows are sorted ascending by Fecha here; otherwise the order
          // the service applied through IsOrdernarASC_DESC is kept.
          if (!_ParametrosBusquedaSQL.IsOrdernar)
          {
            _listaCFDI = _listaCFDI.OrderBy(s => s.Fecha);
          }
          _comprobantes = Negocio.src.Mappers.CFDI_LOCALExtension.MapingIEnumerableLocalModelToComprobanteModel(_listaCFDI);
          procedenciaModel.comprobantes = _comprobantes;
        }
      }
      // When the query returns null, comprobantes is never assigned.
      return procedenciaModel;
    }

    #region Dispose Method

    public void Dispose()
    {
      if (_listaCFDI != null)
      {
        _listaCFDI.ToList().Clear();
        _listaCFDI = null;
      }
      if (_comprobantes != null)
      {
        _comprobantes.ToList().Clear();
        _comprobantes = null;
      }

      GC.WaitForPendingFinalizers();
      GC.Collect(2);
    }
    #endregion





    /// <summary>
    /// Runs getAll on the calling thread and returns an already completed task.
    /// </summary>
    public Task<ProcedenciaModel> getAllAsync()
    {
      return Task.FromResult(getAll());
    }
  }
}
