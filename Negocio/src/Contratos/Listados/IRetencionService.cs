/*
 * Declares the Retencion service contract: the inherited listing and async-add interfaces plus a
 * uuid lookup, filtered listings driven by ParametrosBusquedaSQL, and a count that takes the same
 * search parameters.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Negocio.src.Contratos.Listados {
    /// <summary>
    /// Interface para IMasterServiceCondicionListado que ayudara a gestionar metodos especificos
    /// para la entidad Retencion
    /// </summary>
    public interface IRetencionService : IMasterServiceCondicionListados<Common.src.Entidades.Retencion, ParametrosBusquedaSQL, RetencionModel>
        , IAddAsync<Common.src.Entidades.Retencion>
    {
        //FUNCIONES CRUD
        IEnumerable<RetencionModel> findAll();
        Task<IEnumerable<RetencionModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL);
        Task<IEnumerable<RetencionModel>> getAllWhereIsRelacionadoAsync();
        RetencionModel getRetencion(string uuid);
        IEnumerable<RetencionModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL,
            string orderBy = null);
        Task<int> countAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        /// <summary>
        /// Async counterpart of findAllWhereFull with identical parameters, orderBy defaulting to
        /// null in both; countAsync accepts the same pair, so one set of arguments can be passed to
        /// each.
        /// </summary>
        Task<IEnumerable<RetencionModel>> findAllWhereFullAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL,
            string orderBy = null);
    }
}
