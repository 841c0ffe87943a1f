/*
 * Loads the receipts of the all-CFDI listing for the reports. getAll writes the listing origin and
 * the requested version into the shared search parameters, queries the listing service with them,
 * orders the result by date unless the search set its own ordering, and maps it to receipt models.
 * getAllAsync runs the same work synchronously and wraps the result in a completed task.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Listados;
using Negocio.src.Mappers;
using Negocio.src.Servicio;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Reporteador.src.Impl.Utils
{
    /// <summary>
    /// Loads the invoices of the listing of all CFDIs (SAT and local, cfdi_todos) for the reports,
    /// as CFDI_SATFactory and CFDI_LocalFactory load theirs.
    /// </summary>
    public class CFDI_TodosFactory : IProcedenciaFactory
    {
        private readonly ParametrosBusquedaSQL _ParametrosBusquedaSQL;
        private readonly ICFDITodosService _todosCFDIService;
        private readonly TipoVersion TipoVersion;

        public CFDI_TodosFactory(ParametrosBusquedaSQL parametrosBusquedaSQL, IDbConnection connection, TipoVersion TipoVersion, Configuracion configuracion, ICFDITodosService todosService = null)
        {
            _ParametrosBusquedaSQL = parametrosBusquedaSQL;
            this.TipoVersion = TipoVersion;
            // A service passed in is used as given; otherwise one is built on the connection and
            // configuration.
            _todosCFDIService = todosService ?? new CFDITodosService(connection, configuracion);
        }

        public ProcedenciaModel getAll()
        {
            ProcedenciaModel procedenciaModel = new ProcedenciaModel();
            // These writes change the caller's ParametrosBusquedaSQL object, so later users of it
            // see the listing origin and this version.
            _ParametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;
            _ParametrosBusquedaSQL.Version = ParseTipoVersion.parseSatTipoVersionToDescripcion(TipoVersion);
            _ParametrosBusquedaSQL.TipoVersion = TipoVersion;
            var listado = _todosCFDIService.findAllWhereFull(_ParametrosBusquedaSQL, _ParametrosBusquedaSQL.IsOrdernarASC_DESC);
            // A null listing leaves comprobantes unset on the returned model rather than failing.
            if (listado != null)
            {
                if (!_ParametrosBusquedaSQL.IsOrdernar)
                    listado = listado.OrderBy(s => s.Fecha);
                procedenciaModel.comprobantes = listado.MapingIEnumerableSatModelToComprobanteModel();
            }
            return procedenciaModel;
        }

        public Task<ProcedenciaModel> getAllAsync()
        {
            return Task.FromResult(getAll());
        }

        public void Dispose()
        {
        }
    }
}
