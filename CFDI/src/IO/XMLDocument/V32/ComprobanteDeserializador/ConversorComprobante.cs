/*
 * Reads the attributes of comprobante elements and copies them onto a Comprobante the caller
 * supplies. Some values are first grouped into FolioFiscal, DetallePago and Divisa objects, and
 * the rest go straight to the comprobante's setters. The same object that was passed in is
 * returned. Unlike the other converters, errors are logged and then propagated.
 */
using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.ComprobanteDeserializador
{
    /// <summary>
    /// Esta es una clase especial para la deserializacion del comprovante, es relativamente pequeña por los
    /// atributos requeridos como los opcionales, por esa razon se maneja en una clase aparte
    /// </summary>
    public class ConversorComprobante
    {
        /// <summary>
        /// Método Concreto para la deserialización del comprobante.
        /// </summary>
        /// <param name="XComprobante">Obtiene los nodos en una lista de nodos</param>
        /// <param name="comprobante">Obtiene los atributos requeridos y opcionales mediante un foreach</param>
        /// <returns>Retorna el objeto comprobante ya deserializado de XML a objeto</returns>
        public Comprobante deserializadorComprobante(XmlNodeList XComprobante, Comprobante comprobante)
        {
            try
            {
                // The foreach casts every item to XmlElement, so a non-element item throws
                // InvalidCastException, which is caught below. Every element writes to the same
                // comprobante, so with two elements the second one's values replace the first's.
                // With an empty list the comprobante comes back unchanged.
                foreach (XmlElement nodo in XComprobante)
                {
                    //atributos requeridos comprovante
                    string version = XMLDocumentUtil.isAttributeRequired(nodo, "version");
                    DateTime fecha = XMLDocumentUtil.isAttributeRequiredDateTime(nodo, "fecha");
                    string sello = XMLDocumentUtil.isAttributeRequired(nodo, "sello");
                    string formDePago = XMLDocumentUtil.isAttributeRequired(nodo, "formaDePago");
                    string numCertificado = XMLDocumentUtil.isAttributeRequired(nodo, "noCertificado");
                    string certificado = XMLDocumentUtil.isAttributeRequired(nodo, "certificado");
                    double subTotal = XMLDocumentUtil.isAttributeRequiredDouble(nodo, "subTotal");
                    double total = XMLDocumentUtil.isAttributeRequiredDouble(nodo, "total");
                    string tipoDeComprovante = XMLDocumentUtil.isAttributeRequired(nodo, "tipoDeComprobante");
                    string metodoDePago = XMLDocumentUtil.isAttributeRequired(nodo, "metodoDePago");
                    // XML attribute names are case-sensitive, so this capitalized name must match
                    // the document exactly, unlike the lower-case names above.
                    string lugarExpedicion = XMLDocumentUtil.isAttributeRequired(nodo, "LugarExpedicion");
                    string serie = XMLDocumentUtil.isAttributeOptional(nodo, "serie");
                    string folio = XMLDocumentUtil.isAttributeOptional(nodo, "folio");

                    string condicionesPago = XMLDocumentUtil.isAttributeOptional(nodo, "condicionesDePago");
                    double descuento = XMLDocumentUtil.isAttributeOptionalDouble(nodo, "descuento");
                    string motivoDescuento = XMLDocumentUtil.isAttributeOptional(nodo, "motivoDescuento");
                    // The exchange rate stays a string and is passed on without being parsed as a
                    // number.
                    string TipoCambio = XMLDocumentUtil.isAttributeOptional(nodo, "TipoCambio");
                    string Moneda = XMLDocumentUtil.isAttributeOptional(nodo, "Moneda");
                    string numCuentaPago = XMLDocumentUtil.isAttributeOptional(nodo, "NumCtaPago");

                    // These four attributes describe an original fiscal folio and are stored on
                    // the comprobante as separate fields.
                    string folioOriginal = XMLDocumentUtil.isAttributeOptional(nodo, "FolioFiscalOrig");
                    string serieOriginal = XMLDocumentUtil.isAttributeOptional(nodo, "SerieFolioFiscalOrig");
                    // The optional date is nullable, so a missing attribute can be passed on as
                    // null. The optional amounts on this line's neighbours are plain doubles.
                    DateTime? fechaOri = XMLDocumentUtil.isAttributeOptionalDateTime(nodo, "FechaFolioFiscalOrig");
                    double montoOri = XMLDocumentUtil.isAttributeOptionalDouble(nodo, "MontoFolioFiscalOrig");

                    // The constructor takes folio first and serie second, which is the reverse of
                    // the order they are read above.
                    FolioFiscal folioFiscal = new FolioFiscal(folio, serie);
                    DetallePago detallePago = new DetallePago(formDePago, metodoDePago);
                    detallePago.setCondicionPago(condicionesPago);
                    detallePago.setNumeroCuentaPago(numCuentaPago);

                    Divisa divisa = new Divisa(subTotal, total);
                    divisa.setDescuento(descuento);

                    // All attributes of this element are read before any setter runs. If a read
                    // throws on the first element, the comprobante is left untouched.
                    comprobante.setFolioFiscal(folioFiscal);
                    comprobante.setDivisa(divisa);
                    comprobante.setDetallePago(detallePago);
                    comprobante.setversion(version);
                    comprobante.setFecha(fecha);
                    comprobante.setSello(sello);
                    comprobante.setNumeroCertificado(numCertificado);
                    comprobante.setCertficado(certificado);
                    comprobante.setMoneda(Moneda);
                    comprobante.setTipoCambio(TipoCambio);
                    comprobante.setLugarExpedido(lugarExpedicion);
                    comprobante.setMotivoDescuento(motivoDescuento);
                    comprobante.setTipoComprobante(tipoDeComprovante);
                    comprobante.setFolioFiscalOriginal(folioOriginal);
                    comprobante.setSerieFolioFiscalOriginal(serieOriginal);
                    comprobante.setFechaFolioFiscalOriginal(fechaOri);
                    comprobante.setMontFolioFiscalOriginal(montoOri);
                }
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so the caller never takes an unread header for
                // a good one.
                Common.Loggin.LoggerService.LogError("Error en Deserializar Comprobantes  | V32 | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
                // A bare throw rethrows the same exception and keeps its original stack trace for
                // the caller.
                throw;
            }
            // Only reached when every element was read without an exception.
            return comprobante;
        }
    }
}
