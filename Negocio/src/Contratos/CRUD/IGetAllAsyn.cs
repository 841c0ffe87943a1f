/*
 * Asynchronous listing with no filter argument, returning a sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.CRUD
{
    public interface IGetAllAsyn<T>
    {
        Task<IEnumerable<T>> getAllAsync();
    }
}
