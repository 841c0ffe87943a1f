/*
 * Declares the business contract for CFDI records downloaded from SAT, shaped like the local CFDI
 * service. It covers paged listing, counting, existence checks and cascade deletes, with CFDI_SAT
 * as the stored entity and CFDISatModel as the result type. Filters travel in
 * ParametrosBusquedaSQL. Insertion comes from an addAsync declared directly in this interface,
 * which yields an int, instead of from IAddAsync.
 */
using Common;
using Common.src.Entidades;
using Common.src.Model;
using Common.src.Model.Parametros;
using Negocio.Contractos;
using Negocio.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Negocio.src.Contratos.CRUD.Find.CountAsync;
using Negocio.src.Contratos.CRUD.Find.GetAsync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos
{
    public interface ICFDISATService :
        IMasterServiceCondicionListados<
            CFDI_SAT,
                ParametrosBusquedaSQL,
                CFDISatModel>
        , IMasterService<CFDI_SAT>
        , IGetAllAsyn<CFDISatModel>
        , IGetAllWhereAsync<
            CFDISatModel
            > //método que me faltaba para que tuviera todos los métodos del CFDISAT
        , ICountAsync
        , ICountWhereAsync
    {
        //Extenciones solo de CFDISAT
        // "Todos los CFDI de un cliente en específico
        IEnumerable<CFDISatModel> findAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        //Comprobar que existe el RFC 
        CFDISatModel isExistRFCEmisorAndRFCReceptor(string rfc);
        Task<CFDISatModel> isExistRFCEmisorAndRFCReceptorAsync(string rfc);
        //actualizar Cliente
        bool updateRFC(CFDISatModel instance, string rfc);
        Task<bool> updateRFCAsync(CFDISatModel instance, string rfc);
        //actualizar estatus
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);
        string getWhereEstatus(string uuid);
        Task<IEnumerable<CFDISatModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL);
        IEnumerable<CFDISatModel> getAllWhereCliente(string rfc);
        IEnumerable<CFDISatModel> getAllWhereProveedor(string rfc);
        IEnumerable<CFDISatModel> getAllWhereEmpleado(string rfc);
        Task<string> getWhereEstatusAsync(string uuid);
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);
        IEnumerable<CFDISatModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        Task<IEnumerable<CFDISatModel>> findAllWhereFullAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        Task<bool> isExistAsync(string value);
        /// <summary>
        /// Returns the CFDI_SAT entity, not the model type that the list queries return.
        /// </summary>
        Task<CFDI_SAT> getAsync(string Id);
        /// <summary>
        /// Declared here rather than inherited through IAddAsync, which the local CFDI service uses
        /// instead.
        /// </summary>
        Task<int> addAsync(CFDI_SAT value);
        /// <summary>
        /// Async form of the deleteCascadeCFDI inherited from IMasterServiceCondicionListados,
        /// keyed by uuid.
        /// </summary>
        Task<bool> deleteCascadeCFDIAsync(string uuid);
        /// <summary>
        /// Stores four traslado totals as double values for the document uuid, one per IVA bucket
        /// named in the parameters.
        /// </summary>
        Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis);
        /// <summary>
        /// Async counterpart of the inherited count, with the same search parameters and optional
        /// orderBy.
        /// </summary>
        Task<int> countAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        //actualiza solo uso CFDI
        bool updateUsoCFDI(string uuid, string usoCFDI);
    }
}
