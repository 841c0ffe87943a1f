/*
 * Asynchronously looks up a single T by one key text.
 */
using System.Threading.Tasks;

namespace Common.src.Contratos.CRUD.Find.Async
{
    public interface IFindOneAsync<T>
    {
        Task<T> findOneAsync(string value);
    }
}
