/*
 * Contract for black-listed nonexistent-operation records, shaped like the credit and location
 * services: master operations, async lookups by one string, and async add and delete.
 */
using Common.src.Model.BlackList;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.BlackList
{
    public interface IBlackOperacionesInexistentesService : IMasterService<BlackOperacionesInexistentesModel>,
                                                           IGetAsync<BlackOperacionesInexistentesModel>,
                                                           IGetOneAllAsync<BlackOperacionesInexistentesModel> 
    {
        /// <summary>
        /// Receives the sequence to search from the caller, together with idGuid, rather than
        /// building a query itself.
        /// </summary>
        IEnumerable<BlackOperacionesInexistentesModel> getListWhereUUID(IEnumerable<BlackOperacionesInexistentesModel> operaciones, string idGuid);

        new Task<bool> deleteAsync(string instance);

        Task<int> addAsync(BlackOperacionesInexistentesModel value);
    }
}
