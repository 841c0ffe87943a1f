/*
 * Asynchronous filtered listing; calling getAllWhereAsync(p) through this interface means
 * getAllWhereAsync(p, 0, 100, null), using these defaults.
 */
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.CRUD.Find.GetAsync
{
    public interface IGetAllWhereAsync<T>
    {
        Task<IEnumerable<T>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL,int desde = 0,int hasta = 100,string orderBy = null);
    }
}
