/*
 * Asynchronous count that takes no filter, inherited by IBlackContribuyenteService.
 */
using System.Threading.Tasks;

namespace Negocio.src.Contratos.CRUD.Find.CountAsync
{
    public interface ICountAsync
    {
        Task<int> countAsync();
    }
}
