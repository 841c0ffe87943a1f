/*
 * Chooses a concrete report factory from the TipoProcedencia already set on the search parameters,
 * runs it, and returns its ProcedenciaModel. The chosen factory is stored in cfdiFactory so
 * Dispose can dispose it. The two constructors differ only in whether they supply a TipoVersion
 * for the CFDI and withholding factories or a TipoCatalogo for the catalogue factories.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;

using System.Threading.Tasks;
using System.Data;

namespace Reporteador.src.Impl.Utils
{
  public class ProcedenciaFactory : IProcedenciaFactory
  {
    private readonly ParametrosBusquedaSQL parametrosBusquedaSQL;
    private readonly IDbConnection connection;
    private IProcedenciaFactory cfdiFactory;
    private TipoVersion TipoVersion;
    private readonly Configuracion configuracion;
    private TipoCatalogo TipoCatalogo;

    /// <summary>
    /// TipoCatalogo is left at its default here, so a Catalogo or BancosCatalogo request built with
    /// this constructor passes that default to CatalogoFactory.
    /// </summary>
    public ProcedenciaFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, IDbConnection connection, TipoVersion TipoVersion, Configuracion configuracion, IProcedenciaFactory cfdiFactory = null)
    {
      this.parametrosBusquedaSQL = parametrosBusquedaSQL;
      this.connection = connection;
      this.TipoVersion = TipoVersion;
      this.configuracion = configuracion;
      this.cfdiFactory = cfdiFactory;
    }

    /// <summary>
    /// TipoVersion keeps its default in this constructor, and that default reaches the CFDI and
    /// withholding factories if TipoProcedencia selects one of them.
    /// </summary>
    public ProcedenciaFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, IDbConnection connection, TipoCatalogo TipoCatalogo, Configuracion configuracion, IProcedenciaFactory cfdiFactory = null)
    {
      this.parametrosBusquedaSQL = parametrosBusquedaSQL;
      this.connection = connection;
      this.TipoCatalogo = TipoCatalogo;
      this.configuracion = configuracion;
      this.cfdiFactory = cfdiFactory;
    }

    public void Dispose()
    {
      if (cfdiFactory != null)
      {
        cfdiFactory.Dispose();
      }
    }

    public ProcedenciaModel getAll()
    {
      ProcedenciaModel procedenciaModel = null;
      // Each matching case overwrites cfdiFactory, including one passed to the constructor. A
      // TipoProcedencia with no case returns null and leaves cfdiFactory unchanged.
      switch (parametrosBusquedaSQL.TipoProcedencia)
      {
        case TipoProcedencia.LISTADO_SAT:
          cfdiFactory = new CFDI_SATFactory(parametrosBusquedaSQL, connection, TipoVersion, configuracion);
          procedenciaModel = cfdiFactory.getAll();
          break;
        case TipoProcedencia.LISTADO_LOCAL:
          cfdiFactory = new CFDI_LocalFactory(parametrosBusquedaSQL, connection, TipoVersion, configuracion);
          procedenciaModel = cfdiFactory.getAll();
          break;
        case TipoProcedencia.LISTADO_TODOS:
          cfdiFactory = new CFDI_TodosFactory(parametrosBusquedaSQL, connection, TipoVersion, configuracion);
          procedenciaModel = cfdiFactory.getAll();
          break;
        case TipoProcedencia.Retenciones:
          cfdiFactory = new RetencionFactory(parametrosBusquedaSQL, connection, TipoVersion, configuracion);
          procedenciaModel = cfdiFactory.getAll();
          break;
        // Catalogo and BancosCatalogo both go through CatalogoFactory.select(), and the factory it
        // returns is then run.
        case TipoProcedencia.Catalogo:
          cfdiFactory = new CatalogoFactory(TipoCatalogo, parametrosBusquedaSQL, connection, configuracion).select();
          procedenciaModel = cfdiFactory.getAll();
          break;
        case TipoProcedencia.ComprobantePagos:
          cfdiFactory = new ComprobantePagoFactory(parametrosBusquedaSQL, configuracion, connection);
          // This case and the ConsultaDescargaXMLxRFCxCIEC case run their factory through
          // getAllAsync and wait on .Result, so any exception from the task surfaces wrapped in an
          // AggregateException.
          procedenciaModel = cfdiFactory.getAllAsync().Result;
          break;
        case TipoProcedencia.ListaNegra:
          cfdiFactory = new BlackListFactory(parametrosBusquedaSQL, connection , configuracion);
          procedenciaModel = cfdiFactory.getAll();
          break;
        case TipoProcedencia.CFDIRelacionado:
          cfdiFactory = new CFDIRelacionadoFactory(parametrosBusquedaSQL ,configuracion ,  connection);
          procedenciaModel = cfdiFactory.getAll();
          break;
        case TipoProcedencia.ConsultaDescargaXMLxRFCxCIEC:
          cfdiFactory = new ConsultaFactory(parametrosBusquedaSQL , connection , configuracion);
          procedenciaModel = cfdiFactory.getAllAsync().Result;
          break;

        case TipoProcedencia.BancosCatalogo:
          cfdiFactory = new CatalogoFactory(TipoCatalogo, parametrosBusquedaSQL, connection, configuracion).select();
          procedenciaModel = cfdiFactory.getAll();
          break;
      }
      return procedenciaModel;
    }


    /// <summary>
    /// Runs the synchronous dispatch on the calling thread, so the blocking waits inside getAll
    /// still happen there.
    /// </summary>
    public Task<ProcedenciaModel> getAllAsync()
    {
      return Task.FromResult(getAll());
    }
  }
}
