/*
 * Contract for stored ConsultaWSSATModel records: master operations, paged async listing and a
 * synchronous count over search parameters. It separates CIEC listings and counts from FIEL counts
 * and tracks an IsDescargaZIP value per UUID in sync and async form. It also redeclares add, get,
 * update and delete with new.
 */
using Common.src.Model.Certificados;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace Negocio.src.Contratos.Certificados
{
    public interface IConsultasWSSATService : IMasterService<ConsultaWSSATModel>,
                                                IGetAllWhereAsync<ConsultaWSSATModel>,
                                                CRUD.Count.ICount<ParametrosBusquedaSQL>
    {
        IEnumerable<ConsultaWSSATModel> findAllWhereEstatus();

        /// <summary>
        /// Defaults desde 0, hasta 100 and orderBy null apply when the call goes through this
        /// interface and those arguments are left out.
        /// </summary>
        Task<IEnumerable<ConsultaWSSATModel>> findAllCIECAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL,int desde = 0, int hasta = 100, string orderBy = null);

        bool updateIsDescargaZIP(string UUID,string IsDescargaZIP);

        new Task<int> addAsync(ConsultaWSSATModel value);

        new Task<ConsultaWSSATModel> getAsync(string id);

        new Task<bool> updateAsync(ConsultaWSSATModel value);

        Task<IEnumerable<ConsultaWSSATModel>> findAllWhereEstatusAsync();

        Task<bool> updateIsDescargaZIPAsync(string UUID, string IsDescargaZIP);

        new Task<bool> deleteAsync(string uuid);

        /// <summary>
        /// The count takes the same paging arguments and defaults as findAllCIECAsync; countFIEL
        /// below has the same shape.
        /// </summary>
        Task<int> countCIEC(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);

        Task<int> countFIEL(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);

        /// <summary>
        /// Asynchronous delete of every CIEC record, reporting a bool.
        /// </summary>
        Task<bool> deleteAllCIEC();
    }
}
