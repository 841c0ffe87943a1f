/*
 * Loads employee records that match the shared search parameters and returns them as empleados in
 * a ProcedenciaModel, keeping the list in a field until Dispose releases it.
 */
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Servicio.CatalogoService;
using Common.src.Model;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.src.Repositorios.Pagos;
using Aspose.Cells;
using Common.src.Enum;
using Common.src.Model.Pago;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;

namespace Reporteador.src.Impl.Utils
{
  public class EmpleadoFactory : IProcedenciaFactory
  {

    private ParametrosBusquedaSQL _ParametrosBusquedaSQL;
    private IEmpleadoService _empleadoService;
    private IEnumerable<EmpleadoModel> _listaEmpleados;
    /// <summary>
    /// When no service is injected, an EmpleadoService is built over the given connection and
    /// configuration.
    /// </summary>
    public EmpleadoFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, Configuracion configuracion, IDbConnection connection, IEmpleadoService empleadoService = null)
    {
      _ParametrosBusquedaSQL = parametrosBusquedaSQL;
      _empleadoService = empleadoService ?? new EmpleadoService(connection, configuracion);
    }

    public ProcedenciaModel getAll()
    {
      ProcedenciaModel procedencia = new ProcedenciaModel();

      // Unlike the CFDI factories, this writes nothing to the parameter object and applies no
      // sorting, so the service's order and any null result pass straight through.
      _listaEmpleados = _empleadoService.getAllWhere(_ParametrosBusquedaSQL);
      procedencia.empleados = _listaEmpleados;
      return procedencia;
    }

    #region Dispose Method

    public void Dispose()
    {
      if (_listaEmpleados != null)
      {
        _listaEmpleados.ToList().Clear();
        _listaEmpleados = null;
      }

      GC.WaitForPendingFinalizers();
      GC.Collect(2);
    }

    /// <summary>
    /// Completes synchronously because getAll runs on the calling thread.
    /// </summary>
    public Task<ProcedenciaModel> getAllAsync()
    {
      return Task.FromResult(getAll());
    }
    #endregion
  }
}
