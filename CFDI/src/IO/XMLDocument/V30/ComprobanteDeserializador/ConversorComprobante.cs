/*
 * Fills a CFDI comprobante header from its XML node list. For each node it reads the required and
 * optional attributes through XMLDocumentUtil and groups them into FolioFiscal, DetallePago and
 * Divisa objects. It then pushes those objects and the remaining scalar values into the caller's
 * Comprobante. The comprobante itself is never created here; all output goes through its setters,
 * so the caller owns the instance and gets the same one back.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;



namespace CFDI.src.IO.XMLDocument.V30.ComprobanteDeserializador
{
    public class ConversorComprobante
    {
        /// <summary>
        /// The caller's Comprobante is filled in place and the same instance is returned. An error
        /// is logged and rethrown, so the caller never takes an unread header for a good one.
        /// </summary>
        public Comprobante deserializadorComprobante(XmlNodeList XComprobante,Comprobante comprobante)
        {
            
            // Any exception from an attribute read, a constructor or a setter ends the whole loop,
            // so no later node is processed.
            try
            {
              
                // With several nodes, each one overwrites the same setters and the last node's
                // values win. An empty list leaves the comprobante untouched and returns it as
                // passed in.
                foreach (XmlElement nodoComprobante in XComprobante)
                {

                    // Every attribute of a node is read before any object is built or any setter
                    // runs, so a failing read leaves the comprobante with no value from that node.
                    string version = XMLDocumentUtil.isAttributeRequired(nodoComprobante, "version");
                    DateTime fecha = XMLDocumentUtil.isAttributeRequiredDateTime(nodoComprobante, "fecha");
                    string sellBase64 = XMLDocumentUtil.isAttributeRequired(nodoComprobante, "sello");
                    string formaPago = XMLDocumentUtil.isAttributeRequired(nodoComprobante, "formaDePago");
                    string numeroCertificado = XMLDocumentUtil.isAttributeRequired(nodoComprobante, "noCertificado");
                    string certificadoBase64 = XMLDocumentUtil.isAttributeRequired(nodoComprobante, "certificado");
                    double subTotal = XMLDocumentUtil.isAttributeRequiredDouble(nodoComprobante, "subTotal");
                    double total = XMLDocumentUtil.isAttributeRequiredDouble(nodoComprobante, "total");
                    string tipoComprobante = XMLDocumentUtil.isAttributeRequired(nodoComprobante, "tipoDeComprobante");

                    // folio fiscal
                    string serie = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "serie");
                    string folio = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "folio");

                    //Detalle pago
                    string condicionPago = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "condicionesDePago");
                    // descuento is optional but read as a double; whatever
                    // isAttributeOptionalDouble yields for a missing attribute goes straight into
                    // divisa.setDescuento.
                    double descuento = XMLDocumentUtil.isAttributeOptionalDouble(nodoComprobante, "descuento");
                    string motivoDescuento = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "motivoDescuento");
                    // These lookups use capitalised names (TipoCambio, Moneda, NumCtaPago,
                    // LugarExpedicion) while the others are camelCase. XML attribute names are
                    // case-sensitive, so each string must match the document exactly.
                    string tipoCambio = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "TipoCambio");
                    string tipoMoneda = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "Moneda");
                    string numeroCuentaPago = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "NumCtaPago");
                    string folioFicalOriginal = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "FolioFiscalOrig");
                    string serieFolioFiscalOriginal = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "SerieFolioFiscalOrig");
                    string fechaFolioFiscalOriginal = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "FechaFolioFiscalOrig");
                    string montoFolioFiscalOriginal = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "MontoFolioFiscalOrig");
                    string metodoDePago = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "metodoDePago");
                    string lugarExpedicion = XMLDocumentUtil.isAttributeOptional(nodoComprobante, "LugarExpedicion");

                    //Construccion de Folio fiscal 
                    FolioFiscal folioFiscal = new FolioFiscal(folio, serie);


                    //Construccion de detale de pago
                    DetallePago detalle = new DetallePago(formaPago, metodoDePago);
                    
                    // Condiciones de pago and the account number go in through setters, not the
                    // constructor, which only takes formaPago and metodoDePago.
                    detalle.setCondicionPago(condicionPago);
                    detalle.setNumeroCuentaPago(numeroCuentaPago);

                    //Construccion de Divisa
                    Divisa divisa = new Divisa(subTotal, total);
                    divisa.setDescuento(descuento);

                    // The grouped objects are set first and the scalar fields after. All come from
                    // the same node, so the comprobante reflects one node at a time.
                    comprobante.setFolioFiscal(folioFiscal);
                    comprobante.setDivisa(divisa);
                    comprobante.setDetallePago(detalle);
                    comprobante.setversion(version);
                    comprobante.setFecha(fecha);
                    comprobante.setSello(sellBase64);
                    comprobante.setNumeroCertificado(numeroCertificado);
                    comprobante.setCertficado(certificadoBase64);
                    comprobante.setMoneda(tipoMoneda);
                    comprobante.setTipoCambio(tipoCambio);
                    comprobante.setLugarExpedido(lugarExpedicion);
                    comprobante.setMotivoDescuento(motivoDescuento);
                    comprobante.setTipoComprobante(tipoComprobante);

                }
                
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | V30 | " + ex.Message, TipoLog.LOG_INFO);
                // A bare throw rethrows the original exception with its stack trace, after the
                // message has been logged.
                throw;
            }
            // This is the same reference the caller passed in, filled in place.
            return comprobante;
        }

    }
}
