/*
 * Contract for SAT document query records, built from the same base interfaces as the catalog
 * services. It splits the records into two groups, Csf and Oc. Each group has its own paged async
 * listing, its own async count and its own synchronous delete of all records.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Update;
using Common.src.Model.Documento_SAT;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Find;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Contratos.Catalogos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos.Documento_SAT
{
    public interface IConsultaDocumentoSATService : IMasterService<ConsultaDocumentoSATModel>,
                                                    IGetAllAsyn<ConsultaDocumentoSATModel>,
                                                    IGetAllWhereAsync<ConsultaDocumentoSATModel>,
                                                    ICountWhereAsync,
                                                    IUpdateBlackList<ConsultaDocumentoSATModel>,
                                                    CRUD.Count.ICount<ParametrosBusquedaSQL>,
                                                    IOrigenProcedenciaService,
                                                    IAddAsync<ConsultaDocumentoSATModel>
    {
        /// <summary>
        /// Optional arguments default to desde 0, hasta 100 and orderBy null; calling
        /// getAllCsfAsync(p) through this interface means getAllCsfAsync(p, 0, 100, null).
        /// </summary>
        Task<IEnumerable<ConsultaDocumentoSATModel>> getAllCsfAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);

        Task<IEnumerable<ConsultaDocumentoSATModel>> getAllOcAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);

        /// <summary>
        /// The count also accepts the paging arguments, with the same defaults as the listings.
        /// </summary>
        Task<int> countCsf(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);

        Task<int> countOc(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);

        /// <summary>
        /// Deletes every Csf record with no filter and reports a bool; deleteAllOC does the same
        /// for Oc.
        /// </summary>
        bool deleteAllCSF();

        bool deleteAllOC();

    }

}
