/*
 * Declares the business contract for locally stored CFDI records. It takes the paged listing,
 * counting, existence checks and cascade deletes from IMasterServiceCondicionListados, and adds
 * async reads, async counts and IAddAsync. Records go in as CFDI_LOCAL entities and come back as
 * CFDILocalModel, with search filters carried in one ParametrosBusquedaSQL. Most operations come
 * as a synchronous and an async pair with the same parameters, keyed by the document uuid or by an
 * RFC.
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
    public interface ICFDILocalService :
        IMasterServiceCondicionListados<
            CFDI_LOCAL,
                ParametrosBusquedaSQL,
                CFDILocalModel>
        , IMasterService<CFDI_LOCAL>
        , IGetAllAsyn<CFDILocalModel>
        , IGetAllWhereAsync<
            CFDILocalModel
            > //método que me faltaba para que tuviera todos los métodos del CFDISAT
        , ICountAsync
        , ICountWhereAsync
        , IAddAsync<CFDI_LOCAL> //Add: devuelve el Id con InserID
    {
        //Extenciones solo de CFDILocal
        // "Todos los CFDI de un cliente en específico
        IEnumerable<CFDILocalModel> findAllWhere(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        //Comprobar que existe el RFC 
        CFDILocalModel isExistRFCEmisorAndRFCReceptor(string rfc); //Función para el patrón adapter temporal
        /// <summary>
        /// Async twin of isExistRFCEmisorAndRFCReceptor; like it, the answer is a CFDILocalModel
        /// rather than a bool.
        /// </summary>
        Task<CFDILocalModel> isExistRFCEmisorAndRFCReceptorAsync(string rfc);
        //actualizar Cliente
        bool updateRFC(CFDILocalModel instance, string rfc);
        Task<bool> updateRFCAsync(CFDILocalModel instance, string rfc);
        //actualizar estatus
        bool updateEstatus(string uuid, string estatus,string cancelable, string estatusCancelacion);
        string getWhereEstatus(string uuid);
        Task<IEnumerable<CFDILocalModel>> getAllWhereAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL);
        IEnumerable<CFDILocalModel> getAllWhereCliente(string rfc);
        IEnumerable<CFDILocalModel> getAllWhereProveedor(string rfc);
        IEnumerable<CFDILocalModel> getAllWhereEmpleado(string rfc);
        /// <summary>
        /// Neither this method nor findAllWhere above takes desde or hasta. C# drops base-interface
        /// candidates when a method declared here applies, so findAllWhere(p) and findAllWhere(p,
        /// orderBy) bind to the declaration in this interface. Only a call that also passes desde
        /// or hasta reaches the paged overload inherited from IMasterServiceCondicionListados.
        /// </summary>
        IEnumerable<CFDILocalModel> findAllWhereFull(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        Task<IEnumerable<CFDILocalModel>> findAllWhereFullAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
        Task<string> getWhereEstatusAsync(string uuid);
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);
        //actualiza solo uso CFDI
        bool updateUsoCFDI(string uuid,string usoCFDI);
        Task<bool> isCFDIUUIDLocalAsync(string Id);
        Task<bool> isExistAsync(string uuid);
        Task<CFDI_LOCAL> getAsync(string Id);
        Task<bool> isCFDILocalAsync(string Id);
        /// <summary>
        /// Stores four traslado totals as double values for the document identified by uuid, one
        /// per IVA bucket named in the parameters.
        /// </summary>
        Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis);
        /// <summary>
        /// Sets estatus, PAC and cancellation date in one call; fechaCancelacion arrives as a
        /// string here, unlike the DateTime? taken by
        /// IComprobanteService.updateEstatusYFechaCancelacion.
        /// </summary>
        bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        Task<IEnumerable<CFDILocalModel>> findAllWhereFullExportacionMasivaAsync(ParametrosBusquedaSQL ParametrosBusquedaSQL, string orderBy = null);
    }
}
