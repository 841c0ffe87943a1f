/*
 * Contract for the employee catalog, with the same base interfaces and extra members as the client
 * service. It combines master operations, async and filtered listing, counting, sync and async
 * black-list updates, delete and update by origin, and async add.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Update;
using Common.src.Model.Catalogos;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Catalogos
{
    public interface IEmpleadoService : IMasterService<EmpleadoModel>,
                                        IGetAllAsyn<EmpleadoModel>,
                                        IGetAllWhereAsync<EmpleadoModel>,
                                        ICountWhereAsync,
                                        IUpdateBlackList<EmpleadoModel>,
                                        CRUD.Count.ICount<ParametrosBusquedaSQL>,
                                        IOrigenProcedenciaService,
                                        IAddAsync<EmpleadoModel>
    {
        Task<bool> updateBlackListUpdateAsync(EmpleadoModel instance);
        /// <summary>
        /// Synchronous filtered listing without paging; only orderBy is optional, defaulting to
        /// null.
        /// </summary>
        IEnumerable<EmpleadoModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);

        /// <summary>
        /// Changes the procedencia of the record keyed by rfc and reports a bool.
        /// </summary>
        bool updateProcedencia(string rfc, string procedencia);

        bool deleteRFC(string rfc, string procedenciaListado);

        /// <summary>
        /// Marked new, so calls through this interface bind here even if a base interface declares
        /// getAsync.
        /// </summary>
        new Task<EmpleadoModel> getAsync(string id);
    }
}
