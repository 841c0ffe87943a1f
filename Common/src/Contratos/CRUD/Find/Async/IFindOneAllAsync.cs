/*
 * Asynchronously returns the sequence of T rows matching one key text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.src.Contratos.CRUD.Find.Async
{
    public interface IFindOneAllAsync<T>
    {
        Task<IEnumerable<T>> findOneAllAsync(string value);
    }
}
