/*
 * Reads a payment's related-document XML nodes and attaches one DocumentoRelacionado per node to
 * the given Pago. nodeDocumentoRelacionado walks the nodes in order and hands each one to
 * deserializar. deserializar reads the node's attributes by name and groups them into value
 * objects: payment method, folio and serie, currency with exchange rate, and the three amount
 * fields. It then assembles the document from them. Any exception while doing so is logged, and
 * null is returned in place of the document.
 */
using CFDI.src.Complementos.Pago_;
using CFDI.src.Complementos.Pagos;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.DocumentosRelacionados
{
    public class DeserializadorDocumentorRelacionado
    {


        /// <summary>
        /// Nodes are added in list order; a node whose parsing fails yields null, and that null is
        /// still passed to addDocumentosRelacionados.
        /// </summary>
        public void nodeDocumentoRelacionado(XmlNodeList NodoDocumentoRelacinados, Pago pago)
        {

            foreach (XmlNode xDocumentoRelacionado in NodoDocumentoRelacinados)
            {
                DocumentoRelacionado documentoRelacionado = deserializar(xDocumentoRelacionado);
                pago.addDocumentosRelacionados(documentoRelacionado);

            };
        }

        public DocumentoRelacionado deserializar(XmlNode xDocumentoRelacionado)
        {
            // Stays null unless every step of the try block completes, so the caller gets either a
            // fully assembled document or null.
            DocumentoRelacionado documentoRelacionado = null;
            try
            {
                string idDocumentoRelacionado = "";
				string serieRelacinada = "";
				string folioRelacionado = "";
				string monedaRelacionada = "";
				string tipoCambioRelacionada = "";
				string metodoPago = "";
				string numeroParcialidad = "";
				double impuestoSaldoAnterior = 0.0;
				double impuestoPagado = 0.0;
				double impuestoSaldoInsoluto = 0.0;

				// IdDocumento, MonedaDR and MetodoDePagoDR go through the required helper; the
				// other attributes use optional helpers, with the three Imp* amounts read as
				// doubles.
				idDocumentoRelacionado = XMLDocumentUtil.isAttributeRequired(xDocumentoRelacionado, "IdDocumento");
				serieRelacinada = XMLDocumentUtil.isAttributeOptional(xDocumentoRelacionado, "Serie");
				folioRelacionado = XMLDocumentUtil.isAttributeOptional(xDocumentoRelacionado, "Folio");
				monedaRelacionada = XMLDocumentUtil.isAttributeRequired(xDocumentoRelacionado, "MonedaDR");
				tipoCambioRelacionada = XMLDocumentUtil.isAttributeOptional(xDocumentoRelacionado, "TipoCambioDR");
				metodoPago = XMLDocumentUtil.isAttributeRequired(xDocumentoRelacionado, "MetodoDePagoDR");
				numeroParcialidad = XMLDocumentUtil.isAttributeOptional(xDocumentoRelacionado, "NumParcialidad");
				impuestoSaldoAnterior = XMLDocumentUtil.isAttributeOptionalDouble(xDocumentoRelacionado, "ImpSaldoAnt");
				impuestoPagado = XMLDocumentUtil.isAttributeOptionalDouble(xDocumentoRelacionado, "ImpPagado");
				impuestoSaldoInsoluto = XMLDocumentUtil.isAttributeOptionalDouble(xDocumentoRelacionado, "ImpSaldoInsoluto");

                // The payment method is the only value set on this DetallePago, and the same
                // instance is given both to the constructor and to setMetodoPagado.
                DetallePago detallePago = new DetallePago(null, null);
                detallePago.setMetodoPago(metodoPago);
                // Folio is passed first and serie second in this constructor call.
                FolioFiscal folioFiscal = new FolioFiscal(folioRelacionado, serieRelacinada);
                Monetario moneda = new Monetario(monedaRelacionada);
                moneda.setTipoCambio(tipoCambioRelacionada);
                // Previous balance, paid amount and outstanding balance for this related document
                // are kept together here and attached through setDetalleMontoPagado.
                ImporteImpuestos importeImpotosDRelacionado = new ImporteImpuestos();
                importeImpotosDRelacionado.setImpuestoSaldoAnterior(impuestoSaldoAnterior);
                importeImpotosDRelacionado.setImpuestoPagado(impuestoPagado);
                importeImpotosDRelacionado.setImpuestoSaldoInsoluto(impuestoSaldoInsoluto);

                documentoRelacionado = new DocumentoRelacionado(idDocumentoRelacionado, detallePago);
                documentoRelacionado.setMetodoPagado(detallePago);
                documentoRelacionado.setFolioFiscal(folioFiscal);
                documentoRelacionado.setMoneterio(moneda);
                documentoRelacionado.setNumeroParcialidad(numeroParcialidad);
                documentoRelacionado.setDetalleMontoPagado(importeImpotosDRelacionado);

            }
            catch (Exception e)
            {
                // The exception message is logged with the Pagos, Pago, DocumentoRelacionado path
                // as prefix and is not rethrown, so the loop goes on to the next node.
                LoggerService.LogError(
                   "Error en Deserializar Complemento | Pagos | Pago | DocumentoRelacionado |  " + e.Message,
                   TipoLog.LOG_INFO
                );
            }

            return documentoRelacionado;
        }




    }
}
