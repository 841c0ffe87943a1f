/*
 * Contract for black-listed credit records: master operations, single and multi-record async
 * lookups by one string, a getListWhereUUID over a caller-supplied sequence and an idGuid, and its
 * own async add and delete.
 */
using Common.src.Model.BlackList;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.BlackList
{
    public interface IBlackCreditoService :IMasterService<BlackCreditosModel>,
                                            IGetAsync<BlackCreditosModel>,
                                            IGetOneAllAsync<BlackCreditosModel> 
    {
        IEnumerable<BlackCreditosModel> getListWhereUUID(IEnumerable<BlackCreditosModel> creditos, string idGuid);

        new Task<bool> deleteAsync(string instance);

        Task<int> addAsync(BlackCreditosModel value);
    }
}
