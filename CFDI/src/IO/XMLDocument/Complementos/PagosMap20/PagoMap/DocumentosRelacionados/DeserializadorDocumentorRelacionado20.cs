/*
 * Converts the DoctoRelacionado nodes of one Pagos 2.0 payment into DocumentoRelacionado objects
 * and adds each to the Pago. For every node, deserializar reads the attributes and builds the
 * folio, currency and balance objects around the document. It then hands any ImpuestosDR child to
 * DeserializadorImpuestosDR20, which writes into the same document. Errors are logged, not
 * rethrown, so one bad node does not stop the others.
 */
using CFDI.src.Complementos.Pago_;
using CFDI.src.Complementos.Pagos;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.DocumentosRelacionados.ImpuestosDR40;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.DocumentosRelacionados
{
    /// <summary>
    /// Maps each DoctoRelacionado node of a Pagos 2.0 payment onto a DocumentoRelacionado attached
    /// to the given Pago, with its ImpuestosDR.
    /// </summary>
    public class DeserializadorDocumentorRelacionado20
    {
        public void nodeDocumentoRelacionado(XmlNodeList NodoDocumentoRelacinados, Pago pago)
        {
            // Each node's result is handed to the payment in the order the list yields the nodes.
            foreach (XmlNode xDocumentoRelacionado in NodoDocumentoRelacinados)
            {
                DocumentoRelacionado documentoRelacionado = deserializar(xDocumentoRelacionado);
                pago.addDocumentosRelacionados(documentoRelacionado);
            }
        }

        /// <summary>
        /// Returns null, after logging, when a required attribute is missing. Version 2.0 carries
        /// no MetodoDePagoDR, so the payment detail stays empty.
        /// </summary>
        public DocumentoRelacionado deserializar(XmlNode xDocumentoRelacionado)
        {
            DocumentoRelacionado documentoRelacionado = null;
            try
            {
                // All attributes are read before any object is built. A missing IdDocumento,
                // MonedaDR, NumParcialidad, ObjetoImpDR or any of the three balances therefore
                // skips construction entirely.
                string idDocumentoRelacionado = XMLDocumentUtil.isAttributeRequired(xDocumentoRelacionado, "IdDocumento");
                string serieRelacinada = XMLDocumentUtil.isAttributeOptional(xDocumentoRelacionado, "Serie");
                string folioRelacionado = XMLDocumentUtil.isAttributeOptional(xDocumentoRelacionado, "Folio");
                string monedaRelacionada = XMLDocumentUtil.isAttributeRequired(xDocumentoRelacionado, "MonedaDR");
                double equivalenciaDR = XMLDocumentUtil.isAttributeOptionalDouble(xDocumentoRelacionado, "EquivalenciaDR");
                string numeroParcialidad = XMLDocumentUtil.isAttributeRequired(xDocumentoRelacionado, "NumParcialidad");
                double impuestoSaldoAnterior = XMLDocumentUtil.isAttributeRequiredDouble(xDocumentoRelacionado, "ImpSaldoAnt");
                double impuestoPagado = XMLDocumentUtil.isAttributeRequiredDouble(xDocumentoRelacionado, "ImpPagado");
                double impuestoSaldoInsoluto = XMLDocumentUtil.isAttributeRequiredDouble(xDocumentoRelacionado, "ImpSaldoInsoluto");
                string objetoImpDR = XMLDocumentUtil.isAttributeRequired(xDocumentoRelacionado, "ObjetoImpDR");

                // Both payment-method parts are passed as null; only the document-level amounts
                // below carry values.
                DetallePago detallePago = new DetallePago(null, null);
                // The constructor takes the folio before the serie, the reverse of the order in
                // which they were read.
                FolioFiscal folioFiscal = new FolioFiscal(folioRelacionado, serieRelacinada);
                Monetario moneda = new Monetario(monedaRelacionada);
                // The three balances are stored as read: 1000 before, 400 paid and 600 left are
                // kept as given, with no check that before minus paid equals what is left.
                ImporteImpuestos importeImpotosDRelacionado = new ImporteImpuestos();
                importeImpotosDRelacionado.setImpuestoSaldoAnterior(impuestoSaldoAnterior);
                importeImpotosDRelacionado.setImpuestoPagado(impuestoPagado);
                importeImpotosDRelacionado.setImpuestoSaldoInsoluto(impuestoSaldoInsoluto);

                documentoRelacionado = new DocumentoRelacionado(idDocumentoRelacionado, detallePago);
                documentoRelacionado.setFolioFiscal(folioFiscal);
                documentoRelacionado.setMoneterio(moneda);
                documentoRelacionado.setEquivalenciaDR(equivalenciaDR);
                documentoRelacionado.setNumeroParcialidad(numeroParcialidad);
                documentoRelacionado.setDetalleMontoPagado(importeImpotosDRelacionado);
                documentoRelacionado.setObjetoImpDR(objetoImpDR);

                // The search covers all descendants and matches the Pagos 2.0 namespace, so only
                // ImpuestosDR elements of that version are mapped.
                XmlNodeList nodoImpuestosDR = ((XmlElement)xDocumentoRelacionado).GetElementsByTagName("ImpuestosDR", "http://www.sat.gob.mx/Pagos20");
                if (nodoImpuestosDR.Count > 0)
                {
                    DeserializadorImpuestosDR20 mapImpuestosDR = new DeserializadorImpuestosDR20();
                    mapImpuestosDR.deserializarPagoImpuestos(nodoImpuestosDR, documentoRelacionado);
                    // The mapper is disposed right after use. If deserializarPagoImpuestos throws,
                    // this line is skipped and the catch below runs.
                    mapImpuestosDR.Dispose();
                }
            }
            catch (Exception e)
            {
                // documentoRelacionado is assigned before the ImpuestosDR step, so a throw there
                // still returns the built document; only earlier throws return null.
                LoggerService.LogError(
                   "Error en Deserializar Complemento | Pagos20 | Pago | DoctoRelacionado | " + e.Message,
                   TipoLog.LOG_INFO
                );
            }
            return documentoRelacionado;
        }
    }
}
