/*
 * Declares search operations over Retencion entities on top of generic CRUD, async where-search
 * and async add. Full searches take ParametrosBusquedaSQL in synchronous and Task-returning forms,
 * with a matching count.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Retencion
{
    /// <summary>
    /// Repository for withholding certificates.
    /// </summary>
    public interface IRetencionRepository : ICRUD<Common.src.Entidades.Retencion>, IFindWHereAsync<Common.src.Entidades.Retencion>, IAddAsync<Common.src.Entidades.Retencion>
    {
        Task<IEnumerable<Common.src.Entidades.Retencion>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
        /// <summary>
        /// Takes the same search parameters as findWHereFull but no ordering, and returns the match
        /// count as an int.
        /// </summary>
        int countWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL);
        IEnumerable<Common.src.Entidades.Retencion> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
