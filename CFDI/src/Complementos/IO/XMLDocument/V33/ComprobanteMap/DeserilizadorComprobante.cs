/*
 * Reads each element in the list and copies its attributes onto the caller's comprobante, which is
 * then returned. Required and optional attributes are read through XMLDocumentUtil, and some are
 * grouped first: folio and serie into a FolioFiscal, payment form, method and terms into a
 * DetallePago, and subtotal, total and discount into a Divisa. If the list holds several elements,
 * each one overwrites the values set by the one before it, so the last element wins. If the list
 * is empty, the comprobante comes back untouched.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;
using CFDI.src;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.ComprobanteMap
{
    public class DeserilizadorComprobante
    {
        public Comprobante DComprobante(XmlNodeList XComprobante, Comprobante comprobante)
        {
            try
            {

                foreach (XmlElement el in XComprobante)
                {

                    string Version = XMLDocumentUtil.isAttributeRequired(el, "Version");
                    DateTime Fecha = XMLDocumentUtil.isAttributeRequiredDateTime(el, "Fecha");
                    string Sello = XMLDocumentUtil.isAttributeRequired(el, "Sello");
                    string NoCertificado = XMLDocumentUtil.isAttributeRequired(el, "NoCertificado");
                    string Certificado = XMLDocumentUtil.isAttributeRequired(el, "Certificado");
                    double subtotal = XMLDocumentUtil.isAttributeRequiredDouble(el, "SubTotal");
                    string Moneda = XMLDocumentUtil.isAttributeRequired(el, "Moneda");
                    double Total = XMLDocumentUtil.isAttributeRequiredDouble(el, "Total");
                    string TipoDeComprobante = XMLDocumentUtil.isAttributeRequired(el, "TipoDeComprobante");
                    string LugarExpedicion = XMLDocumentUtil.isAttributeRequired(el, "LugarExpedicion");

                    // Optional attributes are read only after every required one has been read, so
                    // a missing required attribute stops the element before anything is set on the
                    // comprobante.
                    string Serie = XMLDocumentUtil.isAttributeOptional(el, "Serie");
                    string Folio = XMLDocumentUtil.isAttributeOptional(el, "Folio");
                    string FormaDePago = XMLDocumentUtil.isAttributeOptional(el, "FormaPago");
                    string condicionesDePago = XMLDocumentUtil.isAttributeOptional(el, "CondicionesDePago");
                    double descuento = XMLDocumentUtil.isAttributeOptionalDouble(el, "Descuento");
                    string TipoDeCambio = XMLDocumentUtil.isAttributeOptional(el, "TipoCambio");
                    string MetodoPago = XMLDocumentUtil.isAttributeOptional(el, "MetodoPago");
                    string confirmacion = XMLDocumentUtil.isAttributeOptional(el, "Confirmacion");

                    // Folio goes first and Serie second, which is the reverse of how they are read
                    // above.
                    FolioFiscal folioFiscal = new FolioFiscal(Folio, Serie);
                    DetallePago detallePago = new DetallePago(FormaDePago, MetodoPago);
                    detallePago.setCondicionPago(condicionesDePago);
                    // Divisa is built from subtotal and total only; the discount is set separately
                    // so that it can stay optional.
                    Divisa divisa = new Divisa(subtotal, Total);
                    divisa.setDescuento(descuento);

                    comprobante.setversion(Version);
                    comprobante.setFolioFiscal(folioFiscal);

                    // Any error from setFecha is swallowed here, so a rejected date leaves the
                    // fecha unset and the rest of the element is still copied.
                    try
                    {
                        comprobante.setFecha(Convert.ToDateTime(Fecha));
                    }
                    catch (Exception)
                    {
                    }

                    comprobante.setSello(Sello);
                    comprobante.setDetallePago(detallePago);
                    comprobante.setNumeroCertificado(NoCertificado);
                    comprobante.setCertficado(Certificado);
                    comprobante.setDivisa(divisa);
                    comprobante.setMoneda(Moneda);
                    // The exchange rate is passed on as the raw attribute string and is not parsed
                    // into a number.
                    comprobante.setTipoCambio(TipoDeCambio);
                    comprobante.setTipoComprobante(TipoDeComprobante);
                    comprobante.setConfiracion(confirmacion);
                    comprobante.setLugarExpedido(LugarExpedicion);

                    // This runs once per element, after all of its setters have succeeded.
                    LoggerService.LogDebug("Deserializando el nodo Comprobantes de la versión 3.3", TipoLog.LOG_INFO);
                }
            }
            catch (Exception e)
            {
                // A missing required attribute ends the whole loop here and is rethrown, so the
                // caller never takes an unread header for a good one.
                LoggerService.LogError("Error en Deserializar Comprobante  | V33 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }

            return comprobante;
        }
    }
}
