/*
 * Contract for black-listed location records, built like the credit service: master operations,
 * single and multi-record async lookups by one string, a getListWhereUUID over a supplied sequence
 * and an idGuid, and async add and delete.
 */
using Common.src.Model.BlackList;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.BlackList
{
    public interface IBlackLocalizacionesService : IMasterService<BlackLocalizacionesModel>, 
                                                   IGetAsync<BlackLocalizacionesModel>,
                                                   IGetOneAllAsync<BlackLocalizacionesModel> 
    {
        IEnumerable<BlackLocalizacionesModel> getListWhereUUID(IEnumerable<BlackLocalizacionesModel> localizaciones, string idGuid);

        new Task<bool> deleteAsync(string instance);

        Task<int> addAsync(BlackLocalizacionesModel value);
    }
}
