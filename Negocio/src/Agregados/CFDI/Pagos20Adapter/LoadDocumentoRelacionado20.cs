/*
 * Stores each related document of a payment and then the transferred and withheld tax lines under
 * it. Every document gets a new GUID. The mapper uses it as the document's own key, and
 * LoadPagoTrasladosDR and LoadPagoRetencionesDR use it as the parent key of the tax rows, so the
 * document row is added before its children. The caller's payment GUID, origin type and invoice
 * UUID are set on every row. load and loadAsync take the same steps, and both log a failure and
 * then rethrow it.
 */
using CFDI.src.Complementos.Pagos;
using System;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using CFDI.src.Complementos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Servicio.CFDI.PagoService;
using Common.src.Entidades.Pago;
using System.Collections.Generic;
using Negocio.Servicio.PagoService;
using Common.src.Entidades.Pago;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;

namespace Negocio.src.Agregados.CFDI.Pagos20Adapter
{
    /// <summary>
    /// Loads the related documents of a payment, with their transferred and withheld taxes.
    /// </summary>
    public class LoadDocumentoRelacionado20
    {
        private IDbConnection _conection;
        private IDocumentoRelacionadoService _documentoRelacionadoService;
        private Configuracion _configuracion;

        public LoadDocumentoRelacionado20(IDbConnection connection, Configuracion configuracion, IDocumentoRelacionadoService documentoRelacionadoService = null)
        {
            _conection = connection;
            // When no service is injected, a DocumentoRelacionadoService is built on the same
            // connection and configuration.
            _documentoRelacionadoService = documentoRelacionadoService ?? new DocumentoRelacionadoService(_conection, configuracion);
            _configuracion = configuracion;
        }

        /// <summary>
        /// Carfar en la BD la informacion del Cfdi Relacionado
        /// </summary>
        public void load(List<global::CFDI.src.Complementos.Pagos.DocumentoRelacionado> documentoRelacionadoCFDI, string IdGuidPago, TipoProcedencia TipoProcedencia, string UUID, DateTime fechaPago)
        {
            try
            {
                foreach (global::CFDI.src.Complementos.Pagos.DocumentoRelacionado documento in documentoRelacionadoCFDI)
                {
                    // A new GUID for each document links it to its own tax rows. For example, two
                    // documents in the list get two different keys, and each key is reused for
                    // that document's traslados and retenciones.
                    System.Guid guidDR = System.Guid.NewGuid();
                    var doc = documento.MapingCFDIToModelPago20(UUID, TipoProcedencia, IdGuidPago, guidDR.ToString());
                    // The payment date is set after mapping because the mapper call does not
                    // receive it.
                    doc.FechaPago = fechaPago;
                    _documentoRelacionadoService.add(doc);
                    // A tax loader is created only when the document has lines of that kind, so an
                    // empty list skips it.
                    if (documento.getTrasladosDR().Count > 0)
                    {
                        LoadPagoTrasladosDR loadTrasladado = new LoadPagoTrasladosDR(_conection, _configuracion);
                        loadTrasladado.load(documento.getTrasladosDR(), guidDR.ToString(), TipoProcedencia, UUID);
                    }
                    if (documento.getRetencionesDR().Count > 0)
                    {
                        LoadPagoRetencionesDR loadRetenido = new LoadPagoRetencionesDR(_conection, _configuracion);
                        loadRetenido.load(documento.getRetencionesDR(), guidDR.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The message is logged and the exception is rethrown with its original stack, so
                // the caller sees the failure. Rows added before the failure are not removed here.
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
                throw;
            }
        }

        /// <summary>
        /// Carfar Async en la BD la informacion del Cfdi Relacionado
        /// </summary>
        public async Task loadAsync(List<global::CFDI.src.Complementos.Pagos.DocumentoRelacionado> documentoRelacionadoCFDI, string IdGuidPago, TipoProcedencia TipoProcedencia, string UUID, DateTime fechaPago)
        {
            try
            {
                foreach (global::CFDI.src.Complementos.Pagos.DocumentoRelacionado documentoRelacionadox in documentoRelacionadoCFDI)
                {
                    System.Guid guidDR = System.Guid.NewGuid();
                    var documentoRelacionado = documentoRelacionadox.MapingCFDIToModelPago20(UUID, TipoProcedencia, IdGuidPago, guidDR.ToString());
                    documentoRelacionado.FechaPago = fechaPago;
                    // Each insert is awaited before the next step. The document row is therefore
                    // written before its tax rows, and documents are processed one at a time.
                    await _documentoRelacionadoService.addAsync(documentoRelacionado);

                    if (documentoRelacionadox.getTrasladosDR().Count > 0)
                    {
                        LoadPagoTrasladosDR loadTrasladado = new LoadPagoTrasladosDR(_conection, _configuracion);
                        await loadTrasladado.loadAsync(documentoRelacionadox.getTrasladosDR(), guidDR.ToString(), TipoProcedencia, UUID);
                    }
                    if (documentoRelacionadox.getRetencionesDR().Count > 0)
                    {
                        LoadPagoRetencionesDR loadRetenido = new LoadPagoRetencionesDR(_conection, _configuracion);
                        await loadRetenido.loadAsync(documentoRelacionadox.getRetencionesDR(), guidDR.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // As in load, the failure is logged and rethrown, not swallowed.
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
                throw;
            }
        }

    }
}
