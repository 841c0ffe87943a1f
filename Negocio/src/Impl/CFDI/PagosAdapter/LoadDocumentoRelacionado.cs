/*
 * Stores the documents a payment settles. Each entry is mapped with the document UUID, origin type
 * and parent payment id, stamped with the payment date passed in, and added through a
 * DocumentoRelacionado service. Unlike most loaders in this document, errors are logged and then
 * rethrown, so LoadPago's handler sees them too.
 */
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.Servicio.PagoService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.PagosAdapter
{
    public class LoadDocumentoRelacionado
    {
        private IDbConnection _conection;
        private IDocumentoRelacionadoService _documentoRelacionadoService;
        public LoadDocumentoRelacionado(IDbConnection connection,Configuracion configuracion, IDocumentoRelacionadoService? documentoRelacionadoService = null)
        {
            _conection = connection;
            // The configuration is used only to build the default service and is not kept.
            _documentoRelacionadoService = null == documentoRelacionadoService ? new DocumentoRelacionadoService(_conection, configuracion) : documentoRelacionadoService;
        }

        /// <summary>
        /// Every row gets the payment date passed in, overwriting whatever the mapping set; a
        /// failure stops the loop, is logged and is passed on to the caller.
        /// </summary>
        public void load(List<global::CFDI.src.Complementos.Pagos.DocumentoRelacionado> documentoRelacionadoCFDI, string IdGuidPago, TipoProcedencia TipoProcedencia, string UUID,DateTime fechaPago)
        {
            try
            {
                foreach (var documentoRelacionado in documentoRelacionadoCFDI)
                {
                    // IdGuidPago is the id LoadPago generated for the payment row, linking every
                    // document to that payment.
                    var documentoRelacionadoMaping = DocumentoRelacionadosExtension.MapingCFDIToModel(documentoRelacionado, UUID, TipoProcedencia, IdGuidPago);
                    documentoRelacionadoMaping.FechaPago = fechaPago;
                    _documentoRelacionadoService.add(documentoRelacionadoMaping);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Same as load, but each add is awaited in list order. The payment date still overrides
        /// the mapped value, and failures are logged and rethrown.
        /// </summary>
        public async Task loadAsync(List<global::CFDI.src.Complementos.Pagos.DocumentoRelacionado> documentoRelacionadoCFDI, string IdGuidPago, TipoProcedencia TipoProcedencia, string UUID, DateTime fechaPago)
        {
            try
            {
                foreach (var documentoRelacionado in documentoRelacionadoCFDI)
                {
                    var documentoRelacionadoMaping = DocumentoRelacionadosExtension.MapingCFDIToModel(documentoRelacionado, UUID, TipoProcedencia, IdGuidPago);
                    documentoRelacionadoMaping.FechaPago = fechaPago;
                    await _documentoRelacionadoService.addAsync(documentoRelacionadoMaping);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(ex.Message);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

    }


}
