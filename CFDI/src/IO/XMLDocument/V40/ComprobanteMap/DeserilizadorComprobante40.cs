/*
 * Fills a Comprobante with the header attributes of a version 4.0 CFDI root element. For each
 * element, required attributes are read through the required helpers and optional ones through the
 * optional helpers, with dates and amounts converted by typed helpers. The values are then grouped
 * into FolioFiscal, DetallePago and Divisa objects and written through the setters. The caller
 * supplies the Comprobante, which is filled in place and also returned.
 */
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V40.ComprobanteMap
{
    public class DeserilizadorComprobante40
    {
        /// <summary>
        /// Every element in the list is read in turn and writes to the same object, so with several
        /// nodes the last one wins. Any exception is logged and rethrown, so the caller never takes
        /// an unread header for a good one.
        /// </summary>
        public Comprobante DComprobante(XmlNodeList  XComprobante,Comprobante comprobante)
        {
            try
            {
                
                // Each node is cast to XmlElement, and an empty list leaves the comprobante as it
                // came in.
                foreach (XmlElement element in XComprobante)
                {
                    // Atributos Obligatorios
                    string comprobanteVersion = XMLDocumentUtil.isAttributeRequired(element, "Version");
                    DateTime comprobanteFecha = XMLDocumentUtil.isAttributeRequiredDateTime(element, "Fecha");
                    string comprobanteSello = XMLDocumentUtil.isAttributeRequired(element, "Sello");
                    string comprobanteNoCertificado = XMLDocumentUtil.isAttributeRequired(element, "NoCertificado");
                    string comprobanteCertificado = XMLDocumentUtil.isAttributeRequired(element, "Certificado");
                    double comprobanteSubTotal = XMLDocumentUtil.isAttributeRequiredDouble(element, "SubTotal");
                    string comprobanteMoneda = XMLDocumentUtil.isAttributeRequired(element, "Moneda");
                    double comprobanteTotal = XMLDocumentUtil.isAttributeRequiredDouble(element, "Total");
                    string comprobanteTipoComprobante = XMLDocumentUtil.isAttributeRequired(element, "TipoDeComprobante");
                    string comprobanteLugarExpedicion = XMLDocumentUtil.isAttributeRequired(element, "LugarExpedicion");
                    string comprobanteExportacion = XMLDocumentUtil.isAttributeRequired(element, "Exportacion");
                    // Atributos Opcionales
                    string comprobanteSerie = XMLDocumentUtil.isAttributeOptional(element, "Serie");
                    string comprobanteFolio = XMLDocumentUtil.isAttributeOptional(element, "Folio");
                    string comprobanteFormaPago = XMLDocumentUtil.isAttributeOptional(element, "FormaPago");
                    string comprobanteCondicionesPago = XMLDocumentUtil.isAttributeOptional(element, "CondicionesDePago");
                    // Descuento goes through the optional numeric helper, so its value when the
                    // attribute is absent comes from that helper.
                    double comprobanteDesuento = XMLDocumentUtil.isAttributeOptionalDouble(element, "Descuento");
                    // TipoCambio stays a string, unlike the double amounts, and is passed to
                    // setTipoCambio unconverted.
                    string comprobanteTipoCambio = XMLDocumentUtil.isAttributeOptional(element, "TipoCambio");
                    string comprobanteMetodoPago = XMLDocumentUtil.isAttributeOptional(element, "MetodoPago");
                    string comprobanteConfirmmacion = XMLDocumentUtil.isAttributeOptional(element, "Confirmacion");

                    // All attributes are read before the first setter runs, so if a read throws,
                    // this element writes none of its values.
                    FolioFiscal _FolioFiscal = new FolioFiscal(comprobanteFolio, comprobanteSerie);
                    DetallePago _DetallePago = new DetallePago(comprobanteFormaPago, comprobanteMetodoPago);
                    _DetallePago.setCondicionPago(comprobanteCondicionesPago);
                    // Divisa is built from SubTotal and Total, and the optional Descuento is added
                    // afterwards with a setter.
                    Divisa _Divisa = new Divisa(comprobanteSubTotal, comprobanteTotal);
                    _Divisa.setDescuento(comprobanteDesuento);

                    comprobante.setversion(comprobanteVersion);
                    comprobante.setFolioFiscal(_FolioFiscal);
                    // comprobanteFecha is already a DateTime, so Convert.ToDateTime returns it as
                    // it is. Any exception from setFecha is ignored, so the remaining fields are
                    // still written.
                    try
                    {
                        comprobante.setFecha(Convert.ToDateTime(comprobanteFecha));
                    }catch(Exception)
                    {

                    }
                    comprobante.setSello(comprobanteSello);
                    comprobante.setDetallePago(_DetallePago);

                    comprobante.setNumeroCertificado(comprobanteNoCertificado);
                    comprobante.setCertficado(comprobanteCertificado);

                    comprobante.setDivisa(_Divisa);
                    comprobante.setMoneda(comprobanteMoneda);
                    comprobante.setTipoCambio(comprobanteTipoCambio);

                    comprobante.setTipoComprobante(comprobanteTipoComprobante);
                    comprobante.setConfiracion(comprobanteConfirmmacion);
                    comprobante.setLugarExpedido(comprobanteLugarExpedicion);
                    comprobante.setExportatcion(comprobanteExportacion);

                    // Logged once for each element read.
                    LoggerService.LogDebug("Deserializando el nodo Comprobantes de la versión 4.0", Common.src.Enum.TipoLog.LOG_INFO);

                }
            }catch(Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobante  | V40 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
                throw;
            }
            

            // The same instance that was passed in is returned, so callers may use either
            // reference.
            return comprobante;

        }
    }

}
