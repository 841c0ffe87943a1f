/*
 * Asynchronously returns the T rows selected by a where-condition text the caller supplies.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.src.Contratos.CRUD.Find.Async
{
    public interface IFindWHereAsync<T>
    {
        Task<IEnumerable<T>> findWHereAsync(string whereConditions);
    }
}
