/*
 * Declares the ComprobantePago storage contract. It extends generic CRUD, async where-search,
 * procedencia list lookup and the origin-based delete/update contract. Most lookups and status
 * operations come as a synchronous and a Task-returning pair with matching arguments, so an
 * implementation has to keep both forms consistent. Related-document and related-CFDI queries
 * return their own result models rather than ComprobantePago entities.
 */
using AccesoDatos.src.Contratos.OrigenProdencia;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.Pago;
using Common.src.Model.Parametros;
using Common.src.Model.Pago;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Pagos
{
    public interface IComprobantePagosRepository : ICRUD<ComprobantePago>, IFindWHereAsync<ComprobantePago>, IFindListProcedencia<ComprobantePago>, IOrigenProcedenciaRepository
    {
        Task<IEnumerable<ComprobanteDocumentoRelacionadoResult>> findUUIDDocumentoRelacionadoComprobanteAsync(string uuid);

        IEnumerable<ComprobanteDocumentoRelacionadoResult> findUUIDDocumentoRelacionadoComprobante(string uuid);

        Task<IEnumerable<ComprobanteCFDIRelacionadoResult>> findUUIDCFDIRelacionadoComprobanteAsync(string uuid);

        IEnumerable<ComprobanteCFDIRelacionadoResult> findUUIDCFDIRelacionadoComprobante(string uuid);

        /// <summary>
        /// These parameterless overloads of the related-document and related-CFDI queries take no
        /// uuid to narrow the result.
        /// </summary>
        IEnumerable<ComprobanteDocumentoRelacionadoResult> findUUIDDocumentoRelacionadoComprobante();

        IEnumerable<ComprobanteCFDIRelacionadoResult> findUUIDCFDIRelacionadoComprobante();

        Task<ComprobantePago> findOneAsync(string UUIDs);

        Task<bool> deleteAsync(string UUIDs);

        Task<int> addAsync(ComprobantePago value);

        /// <summary>
        /// Takes skip and take on top of the search parameters. orderBy defaults to "ASC" when
        /// omitted.
        /// </summary>
        Task<IEnumerable<ComprobantePago>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC");

        /// <summary>
        /// This has no skip or take, unlike both async variants.
        /// </summary>
        IEnumerable<ComprobantePago> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        /// <summary>
        /// This has the same signature as findWHereFullAsync, including skip, take and the "ASC"
        /// default.
        /// </summary>
        Task<IEnumerable<ComprobantePago>> findWHereFullSinLimiteAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC");

        /// <summary>
        /// Takes the new type first and the uuid second, the reverse of the other uuid-keyed
        /// updates.
        /// </summary>
        Task<bool> updateByTipoComprobantePagoAsync(string tipoComprobantePago, string uuid);

        bool updateMovimientoComprobantePago(string uuid, string movimiento);

        /// <summary>
        /// The status update pairs with updateEstatus, which takes the same two strings.
        /// </summary>
        Task<bool> updateEstatusAsync(string uuid, string estatus);

        Task<string> findWhereEstatusAsync(string uuid);

        string findWhereEstatus(string uuid);

        bool updateEstatus(string uuid, string estatus);

        bool update(ComprobantePago instance);
        Task<IEnumerable<ComprobantePago>> findAllAsync();
    }
}
