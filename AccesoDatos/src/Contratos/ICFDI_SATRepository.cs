/*
 * Declares data access for CFDI_SAT rows through ICRUD, procedencia listing and async where-query
 * contracts. Unlike the local repository it declares its own Task<int> addAsync instead of
 * inheriting IAddAsync, and it has no findOneUUID. It adds cascade deletes, RFC checks and
 * updates, status access, counterpart-RFC lookups, parameterised searches with counts, and column
 * updates. Many members appear as a sync and Task pair with matching parameters.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// CFDI que estan desde SAT, importados, creadas de esta app web, Misma BD para sat
    /// 
    /// antes era por el origen CFDI, ahora es solo de CFDI_SAT;
    /// 
    /// </summary>
    public interface ICFDI_SATRepository :
        ICRUD<CFDI_SAT>,
        IFindListProcedencia<CFDI_SAT>,
        IFindWHereAsync<CFDI_SAT>
    {

        /// <summary>
        /// The one-argument overload takes only procedencia, and the second adds a uuid before it.
        /// </summary>
        bool deleteCascade(string procedencia);
        bool deleteCascade(string uuid, string procedencia);

        /// <summary>
        /// Returns the matching CFDI_SAT itself rather than a bool, in both sync and Task forms.
        /// </summary>
        CFDI_SAT isExistRFCEmisorAndRFCReceptor(string rfc);
        Task<CFDI_SAT> isExistRFCEmisorAndRFCReceptorAsync(string rfc);

        bool updateRFC(CFDI_SAT instance, string rfc);
        Task<bool> updateRFCAsync(CFDI_SAT instance, string rfc);


        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);

        string findWhereEstatus(string uuid);

        IEnumerable<CFDI_SAT> findWHereCliente(string rfc);

        IEnumerable<CFDI_SAT> findWHereProveedor(string rfcEmisor);

        IEnumerable<CFDI_SAT> findWHereEmpleado(string rfcEmisor);

        Task<string> findWhereEstatusAsync(string uuid);
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);

        /// <summary>
        /// Paged search, where skip is the offset and take the page size. countWHereFull or
        /// countWHereFullAsync with the same parameters supplies the total, e.g. 45 rows at take 20
        /// need skip 0, 20 and 40.
        /// </summary>
        Task<IEnumerable<CFDI_SAT>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC");
        int countWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL);
        IEnumerable<CFDI_SAT> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        /// <summary>
        /// With orderBy optional on both overloads, a call with just ParametrosBusquedaSQL resolves
        /// to this unpaged form.
        /// </summary>
        Task<IEnumerable<CFDI_SAT>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        IEnumerable<CFDI_SAT> findAllWhereRFCEmisor(string rfcEmisor);

        IEnumerable<CFDI_SAT> findAllWhereRFCReceptor(string rfcEmisor);

        Task<CFDI_SAT> findOneAsync(string UUIDs);



        #region Metodos asincronos

        Task<int> addAsync(CFDI_SAT value);

        Task<bool> deleteAsync(string instance);

        /// <summary>
        /// Takes a string named instance plus a procedencia, matching the two-argument
        /// deleteCascade shape.
        /// </summary>
        Task<bool> deleteCascadeAsync(string instance, string procedencia);

        /// <summary>
        /// Four doubles in the fixed order Exento, Cero, Ocho, Dieciseis, so a swapped argument is
        /// not caught at compile time.
        /// </summary>
        Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid,
            double totalTrasladadoIVAExento,
            double totalTrasladadoIVACero,
            double totalTrasladadoIVAOcho,
            double totalTrasladadoIVADieciseis);

        Task<int> countWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL);


        /// <summary>
        /// Status, certifier and cancellation date are all passed as strings.
        /// </summary>
        bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion);

        Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion);

        #endregion


        bool updateUsoCFDI(string uuid, string usoCFDI);

        bool update(CFDI_SAT instance);
        IEnumerable<CFDI_SAT> findWHere(string whereConditions);
        Task<IEnumerable<CFDI_SAT>> findAllAsync();
    }
}
