/*
 * Declares the BlackLocalizaciones repository contract: generic CRUD, async single-record and
 * all-record finds, an async add returning an int and an async delete taking a string.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.ListaNegra;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Lista_Negra
{
    public interface IBlackLocalizacionesRepository : ICRUD<BlackLocalizaciones>, IFindOneAsync<BlackLocalizaciones>, IFindOneAllAsync<BlackLocalizaciones>
    {
        Task<int> addAsync(BlackLocalizaciones value);
        Task<bool> deleteAsync(string instance);
    }
}
