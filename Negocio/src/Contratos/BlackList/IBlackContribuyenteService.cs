/*
 * Declares the service contract for black-listed taxpayer records. It combines the shared master
 * operations with async listing, filtered listing, plain and filtered async counting, a
 * synchronous count over ParametrosBusquedaSQL, and the delete and update by origin from
 * IOrigenProcedenciaService. Cascading deletes are declared alongside, each in its own form.
 */
using Common.src.Model.BlackList;
using Negocio.Contractos;
using Negocio.src.Contratos.Catalogos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.BlackList
{
    public interface IBlackContribuyenteService : IMasterService<BlackContribuyentesModel>,
                                                  IGetAllAsyn<BlackContribuyentesModel>,
                                                  IGetAllWhereAsync<BlackContribuyentesModel>,
                                                  ICountAsync,
                                                  ICountWhereAsync,
                                                  CRUD.Count.ICount<Common.src.Model.Parametros.ParametrosBusquedaSQL>,
                                                  IOrigenProcedenciaService
    {
        bool deleteCascada(string value);

        bool deleteAllCascada();

        IEnumerable<BlackContribuyentesModel> getAllWhere(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);

        /// <summary>
        /// Marked new, so a call through this interface binds to this declaration even if a base
        /// interface declares the same getAsync.
        /// </summary>
        new Task<BlackContribuyentesModel> getAsync(string Id);

        Task<bool> deleteCascadaAsync(string value);

        Task<int> addAsync(BlackContribuyentesModel value);
    }
}
