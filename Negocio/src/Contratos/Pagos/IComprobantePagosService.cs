/*
 * Declares the business contract for payment receipts, pairing ComprobantePago entities with
 * ComprobantePagosModel. It inherits master CRUD, listing, filtered listing, counting by
 * ParametrosBusquedaSQL and origin operations. Related-document and related-CFDI lookups come in
 * three forms each: async by uuid, sync by uuid, and sync with no uuid. The getListWhere helpers
 * take an already loaded sequence plus a uuid and return a List. Status and movement are read or
 * written one receipt at a time, keyed by uuid.
 */
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.CRUD;
using Negocio.src.Contratos.CRUD.Count;
using System.Collections.Generic;
using System.Threading.Tasks;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using Negocio.src.Contratos.Catalogos;
using CFDI.src;

namespace Negocio.src.Contratos.Pagos
{
    public interface IComprobantePagosService : IMasterServiceTemp<ComprobantePago, ComprobantePagosModel>, IGetAllAsyn<ComprobantePagosModel>, IGetAllWhereAsync<ComprobantePagosModel>, ICount<ParametrosBusquedaSQL>, IOrigenProcedenciaService
    {
        Task<IEnumerable<ComprobanteDocumentoRelacionadoResult>> FindUUIDDocumentoRelacionadoComprobanteAsync(string uuid);
        IEnumerable<ComprobanteDocumentoRelacionadoResult> FindUUIDDocumentoRelacionadoComprobante(string uuid);
        IEnumerable<ComprobanteDocumentoRelacionadoResult> FindUUIDDocumentoRelacionadoComprobante();
        Task<IEnumerable<ComprobanteCFDIRelacionadoResult>> FindUUIDCFDIRelacionadoComprobanteAsync(string uuid);
        IEnumerable<ComprobanteCFDIRelacionadoResult> FindUUIDCFDIRelacionadoComprobante(string uuid);
        IEnumerable<ComprobanteCFDIRelacionadoResult> FindUUIDCFDIRelacionadoComprobante();
        /// <summary>
        /// Returns nothing, so anything it finds can reach the caller only through the passed
        /// Comprobante or through shared state. findWhereDocumentoRelacionadoAsync is the awaitable
        /// form.
        /// </summary>
        void findWhereDocumentoRelacionado(Comprobante comprobante);
        void findWhereCFDIRelacionado(Comprobante comprobante);
        /// <summary>
        /// Paging defaults are desde 0 and hasta 100, and orderBy defaults to null. The
        /// one-argument overload below takes no paging parameters.
        /// </summary>
        IEnumerable<ComprobantePagosModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);
        IEnumerable<ComprobantePagosModel> getAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL);
        Task<IEnumerable<ComprobantePagosModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL);
        Task<IEnumerable<ComprobantePagosModel>> getAllWhereSinLimiteAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, int desde = 0, int hasta = 100, string orderBy = null);
        List<ComprobanteCFDIRelacionadoResult> getListWhereUUIDCFDIRelacionado(IEnumerable<ComprobanteCFDIRelacionadoResult> comprobanteCFDIRelacionadoResult, string uuid);
        List<ComprobanteDocumentoRelacionadoResult> getListWhereUUIDDocumentoRelacionado(IEnumerable<ComprobanteDocumentoRelacionadoResult> comprobanteDocumentoRelacionadoResuct, string uuid);
        bool delete(string uuid, string procedenciaListado);
        /// <summary>
        /// The new modifier hides an inherited member with this signature. A call made through a
        /// base interface reference binds to that base member, not to this one.
        /// </summary>
        new Task<int> addAsync(ComprobantePago value);
        Task<int> countAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL);
        Task findWhereCFDIRelacionadoAsync(Comprobante comprobanteMeta);
        Task findWhereDocumentoRelacionadoAsync(Comprobante comprobanteMeta);
        Task<bool> updateByTipoComprobantePagoAsync(string tipoComprobantePago, string uuid);
        
        bool updateMovimientoComprobantePago(string uuid, string movimiento);
        
        
        IEnumerable<ComprobantePagosModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        Task<bool> updateEstatusAsync(string uuid, string estatus);
        Task<string> getWhereEstatusAsync(string uuid);
        string getWhereEstatus(string uuid);
        bool updateEstatus(string uuid, string estatus);
    }
}
