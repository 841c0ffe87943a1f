/*
 * Asynchronous lookup of one item by a string, through getAAsync.
 */
using System.Threading.Tasks;

namespace Negocio.src.Contratos.CRUD.Find.GetAsync
{
    public interface IGetAsync<T>
    {
        Task<T> getAAsync(string value);
    }
}
