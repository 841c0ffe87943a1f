/*
 * Declares data access for CFDI_TODOS rows via ICRUD, async where-queries and
 * IOrigenProcedenciaRepository. It has no cascade delete and no counterpart-RFC listings, but does
 * declare updateAsync, which the local and SAT repositories lack. Members cover RFC checks and
 * updates, status access, parameterised searches with counts, and column and usage updates. Most
 * come as blocking and Task-returning pairs.
 */
using AccesoDatos.src.Contratos.OrigenProdencia;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// CFDI que estan desde SAT, importados, creadas de esta app web
    /// </summary>
    public interface ICFDI_TodosRepository :
        ICRUD<CFDI_TODOS>,
        IFindWHereAsync<CFDI_TODOS>,
        IOrigenProcedenciaRepository
    {

        /// <summary>
        /// Returns a CFDI_TODOS record rather than a bool, so callers examine the returned value.
        /// </summary>
        CFDI_TODOS isExistRFCEmisorAndRFCReceptor(string rfc);
        Task<CFDI_TODOS> isExistRFCEmisorAndRFCReceptorAsync(string rfc);

        bool updateRFC(CFDI_TODOS instance, string rfc);
        Task<bool> updateRFCAsync(CFDI_TODOS instance, string rfc);

        /// <summary>
        /// Status, cancelable flag and cancellation status are all strings keyed by uuid.
        /// </summary>
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);


        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);

        string findWhereEstatus(string uuid);

        Task<string> findWhereEstatusAsync(string uuid);


        /// <summary>
        /// skip and take page the results, and countWHereFull or countWHereFullAsync with the same
        /// parameters gives the total to size pages.
        /// </summary>
        Task<IEnumerable<CFDI_TODOS>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC");
        int countWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL);
        IEnumerable<CFDI_TODOS> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        /// <summary>
        /// A call with only ParametrosBusquedaSQL binds to this unpaged overload, since orderBy is
        /// optional in both.
        /// </summary>
        Task<IEnumerable<CFDI_TODOS>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        #region Metodos asincronos

        Task<int> addAsync(CFDI_TODOS value);

        Task<bool> updateAsync(CFDI_TODOS instance);

        Task<CFDI_TODOS> findOneAsync(string UUIDs);

        Task<bool> deleteAsync(string instance);

        /// <summary>
        /// Four doubles in the order Exento, Cero, Ocho, Dieciseis, and a wrong order compiles
        /// silently.
        /// </summary>
        Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid,
                double totalTrasladadoIVAExento,
                double totalTrasladadoIVACero,
                double totalTrasladadoIVAOcho,
                double totalTrasladadoIVADieciseis);

        Task<int> countWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL);


        bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion);

        Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion);

        #endregion

        bool updateUsoCFDI(string uuid, string usoCFDI);

        bool update(CFDI_TODOS instance);
        IEnumerable<CFDI_TODOS> findWHere(string whereConditions);
        Task<IEnumerable<CFDI_TODOS>> findAllAsync();
    }
}
