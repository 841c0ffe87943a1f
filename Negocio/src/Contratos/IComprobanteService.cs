/*
 * Declares the service for comprobante headers stored per uuid and origin, on top of the shared
 * temp-table CRUD, origin-scoped deletes and async insert. It adds single-record lookups by uuid
 * with or without an origin, status and cancellation updates in sync and async forms, and listings
 * by origin or by version.
 */
using Common.src.Contractos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades;
using Common.src.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Negocio.src.Contratos
{
    public interface IComprobanteService
           : IMasterService_CFDI<Comprobante, ComprobanteModel>
           , IMasterServiceTemp<Comprobante, ComprobanteModel>
           , IGetUUIDTipoProcedencia<ComprobanteModel> //Este metodo se utiliza para el adaptador
           , CRUD.Find.IGetListWhereProcedencia<ComprobanteModel>
           , IAddAsync<Comprobante> //Add: devuelve el Id con InserID
    {
        ComprobanteModel getByFirstOrDefault(string uuid, string TipoProcedencia);
        /// <summary>
        /// Overload that picks from a caller-supplied collection instead of taking only the keys.
        /// </summary>
        ComprobanteModel getByFirstOrDefault(IEnumerable<ComprobanteModel> comprobantes, string uuid, string TipoProcedencia);
        /// <summary>
        /// Matches on uuid alone within the supplied collection; there is no origin parameter.
        /// </summary>
        ComprobanteModel getByFirstOrDefaultSinProcedencia(IEnumerable<ComprobanteModel> comprobantes, string uuid);
        bool updateMotivoDescuentoYDescuento(string uuid, string motivoDescuento, double descuento);
        /// <summary>
        /// The cancellation date is a nullable DateTime here, while updateColumnas takes it as a
        /// string.
        /// </summary>
        bool updateEstatusYFechaCancelacion(string uuid, string status, DateTime? fechaCancelacion);
        Task<ComprobanteModel> getByFirstOrDefaultAsync(string uuid, string TipoProcedencia);
        Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion);
        bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion);
        Task<string> getWhereEstatusAsync(string uuid);
        bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion);
        bool isUUID(string uuid);
        string getWhereEstatus(string uuid);
        IEnumerable<ComprobanteModel> getAllSoloProcedenciaUUID(string uuid, string procedencia);
        IEnumerable<ComprobanteModel> getAllProcedenciaCFDIFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL ParametrosBusquedaSQL);
        /// <summary>
        /// Yields a ComprobanteModel, whereas findAllVersionFullAsync yields Comprobante entities.
        /// </summary>
        Task<ComprobanteModel> getAsync(string Id);
        Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis);
        /// <summary>
        /// Filters by a version string and returns entities, not models.
        /// </summary>
        Task<IEnumerable<Comprobante>> findAllVersionFullAsync(string version);
    }
}
