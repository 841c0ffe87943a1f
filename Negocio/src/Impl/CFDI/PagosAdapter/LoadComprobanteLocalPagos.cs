/*
 * Builds one ComprobantePago summary row from a parsed document's header and adds it through a
 * ComprobantePagosService. The row holds the UUID, issuer and receiver RFC and names, series and
 * folio, payment method, form and conditions, totals, date, currency and exchange rate. The
 * blocking and async variants copy the same fields, except that only the async one also copies
 * Movimiento. Both build a ComprobantePagosService from the stored connection and configuration at
 * insert time. A null document is ignored, and errors are logged with their message only.
 */
using CFDI.src;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Servicio.CFDI.PagoService;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Impl.CFDI.PagosAdapter
{
    public class LoadComprobanteLocalPagos
    {
        private IDbConnection _connection;
        private IComprobantePagosService _pagoService;
        private Configuracion _configuracion;

        public LoadComprobanteLocalPagos(IDbConnection connection, Configuracion configuracion, IComprobantePagosService? pagoService = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _pagoService = null == pagoService ? new ComprobantePagosService(_connection, configuracion) : pagoService;
        }

        public void load(global::CFDI.src.Comprobante comprobante)
        {
            try
            {
                // A null document produces no row and no log entry.
                if (comprobante != null)
                {
                    // getTimbreFiscal(), getEmisor() and getDivisa() are dereferenced without ?.
                    // after the call. A document lacking any of them throws, the error is logged,
                    // and no row is added. Status, TipoComprobantePago and ProcedenciaListado are
                    // fixed literals, identical in both variants.
                    var comprobantePago = new ComprobantePago
                    {
                        UUID = comprobante?.getTimbreFiscal().getUUID()?.getUUIDMayusculas(),
                        RFCEmisor = comprobante?.getEmisor().getRFC()?.getRFC(),
                        RazonSocialEmisor = comprobante?.getEmisor()?.getNombre(),
                        RFCReceptor = comprobante?.getReceptor()?.getRFC()?.getRFC(),
                        RazonSocialReceptor = comprobante?.getReceptor()?.getNombre(),
                        TipoComprobante = comprobante?.getTipoComprobante(),
                        MetodoPago = comprobante?.getDetallePago()?.getMetodoPago(),
                        Serie = comprobante?.getFolioFiscal()?.getSerie(),
                        Folio = comprobante?.getFolioFiscal()?.getFolio(),
                        FormaPago = comprobante?.getDetallePago()?.getFormaPago(),
                        CondicionPago = comprobante?.getDetallePago()?.getCondicionPago(),
                        Total = comprobante.getDivisa().getTotal(),
                        Subtotal = comprobante.getDivisa().getSubTotal(),
                        Fecha = comprobante.getFecha(),
                        Status = "",
                        Moneda = comprobante?.getMoneda(),
                        TipoCambio = comprobante?.getTipoCambio(),
                        TipoComprobantePago = "1",
                        ProcedenciaListado = "2"
                    };

                    // A new service instance is created for each call from the stored connection
                    // and configuration.
                    var pagos = new ComprobantePagosService(_connection, _configuracion);
                    pagos.add(comprobantePago);

                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the caller gets no signal that the row was not
                // stored.
                Common.Loggin.LoggerService.LogError(ex.Message);
            }
        }

        public async Task loadAsync(global::CFDI.src.Comprobante comprobante)
        {
            try
            {
                if (comprobante != null)
                {
                    // Same mapping as load, plus Movimiento copied from the document.
                    var comprobantePago = new ComprobantePago
                    {
                        UUID = comprobante?.getTimbreFiscal().getUUID()?.getUUIDMayusculas(),
                        RFCEmisor = comprobante?.getEmisor().getRFC()?.getRFC(),
                        RazonSocialEmisor = comprobante?.getEmisor()?.getNombre(),
                        RFCReceptor = comprobante?.getReceptor()?.getRFC()?.getRFC(),
                        RazonSocialReceptor = comprobante?.getReceptor()?.getNombre(),
                        TipoComprobante = comprobante?.getTipoComprobante(),
                        MetodoPago = comprobante?.getDetallePago()?.getMetodoPago(),
                        Serie = comprobante?.getFolioFiscal()?.getSerie(),
                        Folio = comprobante?.getFolioFiscal()?.getFolio(),
                        FormaPago = comprobante?.getDetallePago()?.getFormaPago(),
                        CondicionPago = comprobante?.getDetallePago()?.getCondicionPago(),
                        Total = comprobante.getDivisa().getTotal(),
                        Subtotal = comprobante.getDivisa().getSubTotal(),
                        Fecha = comprobante.getFecha(),
                        Status = "",
                        Moneda = comprobante?.getMoneda(),
                        TipoCambio = comprobante?.getTipoCambio(),
                        TipoComprobantePago = "1",
                        ProcedenciaListado = "2",
                        Movimiento = comprobante.Movimiento
                    };

                    IComprobantePagosService pagos = new ComprobantePagosService(_connection, _configuracion);
                    // The insert is awaited inside the try, so its failure is caught and logged
                    // like the blocking variant's.
                    await pagos.addAsync(comprobantePago);
                }
            }catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(ex.Message);
            }
           
        }
    }
}
