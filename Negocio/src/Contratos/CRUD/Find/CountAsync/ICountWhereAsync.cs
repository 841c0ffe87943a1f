/*
 * Asynchronous count filtered by ParametrosBusquedaSQL, inherited by several catalog, black-list
 * and SAT document services.
 */
using Common.src.Model.Parametros;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.CRUD.Find.CountAsync
{
    public interface ICountWhereAsync
    {
        Task<int> countWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL);
    }
}
