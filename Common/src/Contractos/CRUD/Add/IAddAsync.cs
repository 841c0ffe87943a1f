/*
 * Asynchronously inserts one T and resolves to an integer result.
 */
using System.Threading.Tasks;

namespace Common.src.Contractos.CRUD.Add
{
    public interface IAddAsync<T>
    {
        Task<int> addAsync(T t);
    }
}
