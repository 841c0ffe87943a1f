/*
 * Asynchronous lookup that maps one string to a sequence of items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.CRUD.Find.GetAsync
{
    public interface IGetOneAllAsync<T>
    {
        Task<IEnumerable<T>> getOneAlllAsync(string value);
    }
}
