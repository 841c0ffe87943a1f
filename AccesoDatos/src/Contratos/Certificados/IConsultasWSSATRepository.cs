/*
 * Declares persistence for ConsultasWSSAT records over ICRUD, with Task-based add, find, update
 * and delete. Status-filtered listing and the IsDescargaZIP update are offered in both blocking
 * and async forms. addAsync yields an int while updates and deletes yield bool.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.Certificados;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Certificados
{
    /// <summary>
    /// Consultar informacion masivo al SAT
    /// </summary>
    public interface IConsultasWSSATRepository
        : ICRUD<ConsultasWSSAT>
    {
        #region metodos asincronos

        Task<int> addAsync(ConsultasWSSAT value);

        Task<ConsultasWSSAT> findOneAsync(string UUIDs);

        Task<bool> updateAsync(ConsultasWSSAT instance);

        Task<IEnumerable<ConsultasWSSAT>> findAllWhereEstatusAsync();

        IEnumerable<ConsultasWSSAT> findAllWhereEstatus();

        /// <summary>
        /// IsDescargaZIP is passed as a string, not a bool, together with the UUID of the query to
        /// change.
        /// </summary>
        Task<bool> updateIsDescargaZIPAsync(string UUID, string IsDescargaZIP);

        bool updateIsDescargaZIP(string UUID, string IsDescargaZIP);

        Task<bool> deleteAsync(string instance);

        /// <summary>
        /// Removes by a tipoConsulta string instead of an id, and is Task-based only.
        /// </summary>
        Task<bool> deleteAllCIEC(string tipoConsulta);

        #endregion

        Task<IEnumerable<ConsultasWSSAT>> findAllAsync();
        bool update(ConsultasWSSAT instance);
    }
}
