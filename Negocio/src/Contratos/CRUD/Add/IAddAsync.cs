/*
 * Generic contract for adding one item asynchronously, yielding an int.
 */
using System.Threading.Tasks;

namespace Negocio.src.Contratos.CRUD.Add
{
    public interface IAddAsync<T>
    {
        Task<int> addAsync(T t);
    }
}
