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
    /// <summary>
    /// Contract for the supplier catalog, mirroring the client and employee services member for
    /// member. It has master operations, async plain and filtered listing, counting, sync and async
    /// black-list updates, delete and update by origin, and async add.
    /// </summary>
    public interface IProveedorService : IMasterService<ProveedorModel>,
                                        IGetAllAsyn<ProveedorModel>,
                                        IGetAllWhereAsync<ProveedorModel>,
                                        ICountWhereAsync,
                                        IUpdateBlackList<ProveedorModel>,
                                        CRUD.Count.ICount<ParametrosBusquedaSQL>,
                                        IOrigenProcedenciaService,
                                        IAddAsync<ProveedorModel>
    {
        Task<bool> updateBlackListUpdateAsync(ProveedorModel instance);
        /// <summary>
        /// Synchronous filtered listing without paging; orderBy defaults to null when called
        /// through this interface.
        /// </summary>
        IEnumerable<ProveedorModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);

        bool updateProcedencia(string rfc, string procedencia);

        /// <summary>
        /// Deletes by rfc, qualified by procedenciaListado, and reports a bool.
        /// </summary>
        bool deleteRFC(string rfc, string procedenciaListado);

        /// <summary>
        /// Marked new, so calls through this interface bind here even if a base interface declares
        /// getAsync.
        /// </summary>
        new Task<ProveedorModel> getAsync(string id);
    }
}
