/*
 * Stores each payment of a payments complement and then that payment's related documents and tax
 * groups. For every payment a new GUID is created, and the payment is mapped with the document
 * UUID, the parent pagos id and the origin, then saved. That GUID is then passed to
 * LoadDocumentoRelacionado20 and LoadPagoImpuestos20 so their rows link to it. Payments are
 * processed one after another in list order. A failure anywhere is logged and rethrown, and
 * earlier payments are not undone here.
 */
using System;
using System.Threading.Tasks;
using Common.src.Enum;
using System.Data;
using System.Collections.Generic;
using CFDI.src.Complementos.Pago_;
using Common.Loggin;
using Negocio.Servicio.PagoService;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mappers.CFDIApi.Pagos;
using Common.src.Model.Configuraciones;

namespace Negocio.src.Agregados.CFDI.Pagos20Adapter
{
    public class LoadPago20
    {
        IDbConnection _conection;
        private readonly Configuracion configuracion;

        /// <summary>
        /// Chosen once in the constructor, whereas the child loaders are created fresh for each
        /// payment and build their own services.
        /// </summary>
        private IPagoService _pagoService;

        public LoadPago20(
            IDbConnection connection,
            Configuracion configuracion,
            IPagoService pagoService = null
            )
        {
            _conection = connection;
            this.configuracion = configuracion;

            _pagoService = pagoService != null ? pagoService : new PagoService(_conection, configuracion);
        }

        public void load( List<Pago> pagoCFDI, string idPagos, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var x in pagoCFDI)
                {
                    var guid = Guid.NewGuid();

                    var pago = PagoExtension.MapingCFDIToModel(
                        x,
                        UUID,
                        idPagos,
                        TipoProcedencia,
                        guid.ToString()
                        );

                    _pagoService.add(pago);

                    // Child loaders are created only when the list has items; a null list from
                    // getDocumentosRelacionados would throw here and go to the catch.
                    if (x.getDocumentosRelacionados().Count > 0)
                    {
                        LoadDocumentoRelacionado20 loadDocumentoRelacionado = new LoadDocumentoRelacionado20(_conection, configuracion);
                        // Every related document of this payment receives the payment date taken
                        // from its detalle pago.
                        loadDocumentoRelacionado.load(x.getDocumentosRelacionados(), guid.ToString(), TipoProcedencia, UUID, x.getDetallePago().getFechaPago());
                    }

                    // The synchronous path reads the tax groups from getImporteImpuesto and the
                    // asynchronous one from getImpuestoP, each going to the matching overload of
                    // LoadPagoImpuestos20.
                    if (x.getImporteImpuesto().Count > 0)
                    {
                        LoadPagoImpuestos20 loadImpuestos = new LoadPagoImpuestos20(_conection, configuracion);
                        loadImpuestos.load(x.getImporteImpuesto(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and passed on, so the caller learns that payments after
                // the failing one are not stored.
                LoggerService.LogError(ex.Message,TipoLog.LOG_INFO);
                throw;
            }
        }

        public async Task loadAsync( List<Pago> pagoCFDI, string idPagos, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                foreach (var pagox in pagoCFDI)
                {
                    var guid = Guid.NewGuid();

                    var pago = PagoExtension.MapingCFDIToModel(
                        pagox,
                        UUID,
                        idPagos,
                        TipoProcedencia,
                        guid.ToString()
                        );


                    // The payment is stored before its children, which receive its GUID as their
                    // parent id.
                    await _pagoService.addAsync(pago);


                    var metodPago = pagox.getDetallePago().getMetodoPago();

                    if (pagox.getDocumentosRelacionados().Count > 0)
                    {
                        LoadDocumentoRelacionado20 loadDocumentoRelacionado = new LoadDocumentoRelacionado20(_conection, configuracion);
                        await loadDocumentoRelacionado.loadAsync(pagox.getDocumentosRelacionados(), guid.ToString(), TipoProcedencia, UUID, pagox.getDetallePago().getFechaPago());
                    }

                    if (pagox.getImpuestoP().Count > 0)
                    {
                        LoadPagoImpuestos20 loadPagoImpuestos = new LoadPagoImpuestos20(_conection, configuracion);
                        await loadPagoImpuestos.loadAsync(pagox.getImpuestoP(), guid.ToString(), TipoProcedencia, UUID);
                    }

                }
            }
            catch (Exception ex)
            {
                // LoadPagoImpuestos20.loadAsync also logs before rethrowing, so a failure inside a
                // tax group is logged twice on its way up.
                LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
                throw;
            }
        }
    }
}
