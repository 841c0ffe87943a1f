/*
 * Loads suppliers through a supplier service and returns them in the proveedores slot of a new
 * ProcedenciaModel. The constructor keeps the search parameters and uses an injected service, or
 * builds one from the connection and configuration. getAll passes the parameters unchanged to
 * getAllWhere and also keeps the list in a field so Dispose can drop it. getAllAsync only wraps
 * getAll.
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


using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;

namespace Reporteador.src.Impl.Utils
{
  /// <summary>
  /// Loads suppliers matching the search parameters. Unlike most loaders here, Dispose does not
  /// force a garbage collection.
  /// </summary>
  public class ProveedorFactory : IProcedenciaFactory
  {

    private ParametrosBusquedaSQL _ParametrosBusquedaSQL;
    private IProveedorService _proveedorService;
    private IEnumerable<ProveedorModel> _listadoProveedores;

    public ProveedorFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, IDbConnection connection , Configuracion configuracion, IProveedorService proveedorService = null)
    {
      _ParametrosBusquedaSQL = parametrosBusquedaSQL;
      _proveedorService = proveedorService ?? new ProveedorService(connection , configuracion);
    }
    public ProcedenciaModel getAll()
    {
      ProcedenciaModel procedenciaModel = new ProcedenciaModel();
      // Whatever the service returns, null included, goes straight into the result with no sorting
      // here.
      _listadoProveedores = _proveedorService.getAllWhere(_ParametrosBusquedaSQL);
      procedenciaModel.proveedores = _listadoProveedores;
      return procedenciaModel;
    }

    #region Dispose Method
    public void Dispose()
    {
      if (_listadoProveedores != null)
      {
        // Clear acts on the copy that ToList makes, so only the null assignment releases the list.
        _listadoProveedores.ToList().Clear();
        _listadoProveedores = null;
      }
    }

    /// <summary>
    /// This completes synchronously by wrapping getAll.
    /// </summary>
    public Task<ProcedenciaModel> getAllAsync()
    {
      return Task.FromResult(getAll());
    }
    #endregion
  }
}
