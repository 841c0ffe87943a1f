/*
 * Loads company records through the service's parameterless getAll and returns them as empresas in
 * a ProcedenciaModel. The search parameters are stored but are not passed to that query.
 */
using Negocio.src.Contratos.Empresas;
using Negocio.src.Servicio.Empresas_;
using Common.src.Model;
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
  public class EmpresaFactory : IProcedenciaFactory
  {

    private ParametrosBusquedaSQL _ParametrosBusquedaSQL;
    private IEmpresasService _empresaService;
    private IEnumerable<EmpresaModel> _listaEmpresas;
    /// <summary>
    /// The optional parameter named empleadoService supplies the company service; when it is null,
    /// an EmpresasService is built over the connection and configuration.
    /// </summary>
    public EmpresaFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, Configuracion configuracion, IDbConnection connection, IEmpresasService empleadoService = null)
    {
      _ParametrosBusquedaSQL = parametrosBusquedaSQL;
      _empresaService = empleadoService ?? new EmpresasService(connection, configuracion);
    }

    public ProcedenciaModel getAll()
    {
      ProcedenciaModel procedencia = new ProcedenciaModel();

      // The cast to IMasterService<EmpresaModel> throws InvalidCastException if an injected
      // IEmpresasService does not also implement that interface.
      _listaEmpresas = ((IMasterService<EmpresaModel>)_empresaService).getAll();
      procedencia.empresas = _listaEmpresas;
      return procedencia;
    }

    #region Dispose Method

    public void Dispose()
    {
      if (_listaEmpresas != null)
      {
        _listaEmpresas.ToList().Clear();
        _listaEmpresas = null;
      }

      GC.WaitForPendingFinalizers();
      GC.Collect(2);
    }
    #endregion

    public Task<ProcedenciaModel> getAllAsync()
    {
      return Task.FromResult(getAll());
    }

    /// <summary>
    /// Calls made through IProcedenciaFactory land in this explicit implementation instead of the
    /// public getAll; both run the same query and set the same field.
    /// </summary>
    ProcedenciaModel IProcedenciaFactory.getAll()
    {
      ProcedenciaModel procedencia = new ProcedenciaModel();

      _listaEmpresas = ((IMasterService<EmpresaModel>)_empresaService).getAll();
      procedencia.empresas = _listaEmpresas;
      return procedencia;
    }

    /// <summary>
    /// Forwards to the public getAllAsync, which runs the public getAll synchronously.
    /// </summary>
    Task<ProcedenciaModel> IProcedenciaFactory.getAllAsync()
    {
      return getAllAsync();
    }
  }
}
