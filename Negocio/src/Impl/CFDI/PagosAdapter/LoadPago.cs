/*
 * Stores the payments of a payment complement. Each payment gets a new GUID, is mapped with the
 * document UUID, payments-group id and origin type, and is added. Its related documents and tax
 * amounts are then loaded with that GUID as their parent id. Related documents also receive the
 * date from getDetallePago().getFechaPago(). Errors are logged and rethrown, so the first failing
 * payment stops the rest and reaches the caller.
 */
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
    public class LoadPago
    {
        private IDbConnection _conection;
        private Configuracion configuracion;
        private IPagoService _pagoService;
        public LoadPago(IDbConnection connection, Configuracion configuracion, IPagoService? pagoService = null)
        {
            _conection = connection;
            this.configuracion = configuracion;
            // A null argument selects the default service over the same connection and
            // configuration.
            _pagoService = null == pagoService ? new PagoService(_conection, configuracion) : pagoService;
        }

        public void load(List<global::CFDI.src.Complementos.Pago_.Pago> pagoCFDI,string idPagos,TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach(var pago in pagoCFDI)
                {
                    // The GUID is the payment row's id and the parent id for its documents and
                    // taxes.
                    Guid guid = Guid.NewGuid();
                    var pagoMaping = PagoExtension.MapingCFDIToModel(pago, UUID, idPagos,TipoProcedencia,guid.ToString());
                    _pagoService.add(pagoMaping);

                    // Both child lists are tested by Count, so their getters must return a list
                    // rather than null.
                    if (pago.getDocumentosRelacionados().Count > 0)
                    {
                        var loadDocumentoRelacionado = new LoadDocumentoRelacionado(_conection, configuracion);
                        // getDetallePago() is dereferenced directly. A payment with related
                        // documents but no detail throws here, and the exception is logged and
                        // rethrown.
                        loadDocumentoRelacionado.load(pago.getDocumentosRelacionados(), guid.ToString(), TipoProcedencia, UUID,pago.getDetallePago().getFechaPago());
                    }

                    if (pago.getImporteImpuesto().Count > 0)
                    {
                        var loadPagoImpuestos = new LoadPagoImpuestos(_conection, configuracion);
                        // Tax amounts get the same payment GUID as parent id.
                        loadPagoImpuestos.load(pago.getImporteImpuesto(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(ex.Message);
                // The rethrow passes the failure on, after any rows already added for earlier
                // payments.
                throw;
            }
        }

        public async Task loadAsync(List<global::CFDI.src.Complementos.Pago_.Pago> pagoCFDI, string idPagos, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var pago in pagoCFDI)
                {
                    Guid guid = Guid.NewGuid();
                    var pagoMaping = PagoExtension.MapingCFDIToModel(pago, UUID, idPagos, TipoProcedencia, guid.ToString());
                    // The payment row is awaited before its documents and taxes are loaded.
                    await _pagoService.addAsync(pagoMaping);

                    if (pago.getDocumentosRelacionados().Count > 0)
                    {
                        var loadDocumentoRelacionado = new LoadDocumentoRelacionado(_conection, configuracion);
                        await loadDocumentoRelacionado.loadAsync(pago.getDocumentosRelacionados(), guid.ToString(), TipoProcedencia, UUID, pago.getDetallePago().getFechaPago());
                    }

                    if (pago.getImporteImpuesto().Count > 0)
                    {
                        var loadPagoImpuestos = new LoadPagoImpuestos(_conection, configuracion);
                        await loadPagoImpuestos.loadAsync(pago.getImporteImpuesto(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(ex.Message);
                throw;
            }
        }

    }
}
