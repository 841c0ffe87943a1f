/*
 * Declares data access for CFDI_LOCAL rows through the shared ICRUD, async where-query and async
 * insert contracts. It adds deletes by procedencia, RFC existence checks and RFC updates, status
 * reads and writes, lookups by UUID and by counterpart RFC, and searches driven by
 * ParametrosBusquedaSQL. Several operations come as a blocking and a Task-returning pair with
 * identical parameters, so changing one signature means changing its twin.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// CFDI que estan desde SAT, importados, creadas de esta app web, Misma BD para diferenciar tabla en procedencia del CFDI
    /// </summary>
    public interface ICFDI_LocalRepository :
        ICRUD<CFDI_LOCAL>,
        IFindWHereAsync<CFDI_LOCAL>,
        IAddAsync<CFDI_LOCAL>
    {
        /// <summary>
        /// Two deleteCascade overloads: this one takes only a procedencia, and the next adds a uuid
        /// alongside it.
        /// </summary>
        bool deleteCascade(string procedencia);
        bool deleteCascade(string uuid, string procedencia);

        /// <summary>
        /// Returns a CFDI_LOCAL rather than a bool, so callers inspect the returned record.
        /// </summary>
        CFDI_LOCAL isExistRFCEmisorAndRFCReceptor(string rfc);
        Task<CFDI_LOCAL> isExistRFCEmisorAndRFCReceptorAsync(string rfc);

        bool updateRFC(CFDI_LOCAL instance, string rfc);
        Task<bool> updateRFCAsync(CFDI_LOCAL instance, string rfc);



        /// <summary>
        /// All status values are strings, and findWhereEstatus reads back the status for one uuid
        /// as a string too.
        /// </summary>
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);

        string findWhereEstatus(string uuid);

        IEnumerable<CFDI_LOCAL> findWHereCliente(string rfc);

        IEnumerable<CFDI_LOCAL> findWHereProveedor(string rfcEmisor);

        IEnumerable<CFDI_LOCAL> findWHereEmpleado(string rfcEmisor);

        CFDI_LOCAL findOneUUID(string uuid);

        Task<CFDI_LOCAL> findOneUUIDAsync(string uuid);

        /// <summary>
        /// skip and take select a window of results, and countWHereFull over the same parameters
        /// gives the total. For example, 45 matches with take 20 means calls with skip 0, 20 and
        /// 40.
        /// </summary>
        Task<IEnumerable<CFDI_LOCAL>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC");
        int countWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL);
        IEnumerable<CFDI_LOCAL> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        Task<string> findWhereEstatusAsync(string uuid);
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);

        bool updateUsoCFDI(string uuid, string usoCFDI);

        /// <summary>
        /// Unpaged overload: with orderBy optional in both, a call passing only
        /// ParametrosBusquedaSQL binds here, since the paged form requires skip and take.
        /// </summary>
        Task<IEnumerable<CFDI_LOCAL>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        IEnumerable<CFDI_LOCAL> findAllWhereRFCEmisor(string rfcEmisor);

        IEnumerable<CFDI_LOCAL> findAllWhereRFCReceptor(string rfcEmisor);

        Task<CFDI_LOCAL> findOneAsync(string UUIDs);

        /// <summary>
        /// The four IVA totals share type double and a fixed order (Exento, Cero, Ocho, Dieciseis),
        /// so swapped arguments still compile.
        /// </summary>
        Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid,
                double totalTrasladadoIVAExento,
                double totalTrasladadoIVACero,
                double totalTrasladadoIVAOcho,
                double totalTrasladadoIVADieciseis);

        /// <summary>
        /// fechaCancelacion arrives as text like the other columns, and the Task twin follows with
        /// identical parameters.
        /// </summary>
        bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion);

        Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion);

        Task<IEnumerable<CFDI_LOCAL>> findWHereExportacionMasivaFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");



        bool update(CFDI_LOCAL instance);
        IEnumerable<CFDI_LOCAL> findWHere(string whereConditions);
        Task<IEnumerable<CFDI_LOCAL>> findAllAsync();
    }
}
