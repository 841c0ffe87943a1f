/*
 * Contract for the client catalog: shared master operations, async plain and filtered listing,
 * filtered counting, black-list updates in sync and async form, and a synchronous count. It also
 * has delete and update by origin, an async add, and changes keyed by rfc.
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
   public interface IClienteService :IMasterService<ClienteModel>,
                                     IGetAllAsyn<ClienteModel>,
                                     IGetAllWhereAsync<ClienteModel>,
                                     ICountWhereAsync,
                                     IUpdateBlackList<ClienteModel>,
                                     CRUD.Count.ICount<ParametrosBusquedaSQL>,
                                     IOrigenProcedenciaService,
                                     IAddAsync<ClienteModel>
    {
        Task<bool> updateBlackListUpdateAsync(ClienteModel instance);
        /// <summary>
        /// Synchronous counterpart of getAllWhereAsync with no paging arguments; orderBy defaults
        /// to null when called through this interface.
        /// </summary>
        IEnumerable<ClienteModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);

        bool updateProcedencia(string rfc, string procedencia);

        /// <summary>
        /// Deletes by rfc, qualified by procedenciaListado, and reports a bool.
        /// </summary>
        bool deleteRFC(string rfc,string procedenciaListado);

        /// <summary>
        /// Marked new, so calls through this interface bind here even if a base interface declares
        /// getAsync.
        /// </summary>
        new Task<ClienteModel> getAsync(string id);
    }
}
