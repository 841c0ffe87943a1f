/*
 * Contract for the logo catalog. It is built from the same base interfaces as the client, employee
 * and supplier services, but lacks their rfc-keyed members and the async black-list update.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Update;
using Common.src.Model.Catalogos;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Catalogos
{
    public interface ILogoService : IMasterService<LogoModel>,
                                    IGetAllAsyn<LogoModel>,
                                    IGetAllWhereAsync<LogoModel>,
                                    ICountWhereAsync,
                                    IUpdateBlackList<LogoModel>,
                                    CRUD.Count.ICount<ParametrosBusquedaSQL>,
                                    IOrigenProcedenciaService,
                                    IAddAsync<LogoModel>
    {
        /// <summary>
        /// Synchronous filtered listing with no paging arguments; orderBy defaults to null when
        /// called through this interface.
        /// </summary>
        IEnumerable<LogoModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);

        /// <summary>
        /// Marked new, so calls through this interface bind here even if a base declares getAsync.
        /// </summary>
        new Task<LogoModel> getAsync(string id);
    }
}
