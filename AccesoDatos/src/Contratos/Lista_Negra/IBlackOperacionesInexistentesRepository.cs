/*
 * Declares the contract for BlackOperacionesInexistentes records, joining generic CRUD with async
 * single-record and all-record finds, an int-returning async add and a bool-returning async delete
 * keyed by a string.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.ListaNegra;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Lista_Negra
{
    public interface IBlackOperacionesInexistentesRepository : ICRUD<BlackOperacionesInexistentes>, IFindOneAsync<BlackOperacionesInexistentes>, IFindOneAllAsync<BlackOperacionesInexistentes>
    {
        Task<int> addAsync(BlackOperacionesInexistentes value);
        Task<bool> deleteAsync(string instance);
    }
}
