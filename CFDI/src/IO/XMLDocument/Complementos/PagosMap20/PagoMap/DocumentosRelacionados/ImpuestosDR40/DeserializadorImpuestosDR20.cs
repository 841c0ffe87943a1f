/*
 * Reads the ImpuestosDR elements of a Pagos20 related document and adds their withheld
 * (RetencionDR) and transferred (TrasladoDR) entries to a DocumentoRelacionado.
 * deserializarPagoImpuestos walks each ImpuestosDR node, and deserializarElementosImpuestosDR
 * looks for the RetencionesDR and TrasladosDR containers beneath it. Two private helpers then pass
 * the entry elements to DeserializadorRetencionDR20 and DeserializadorTrasladoDR20. Errors are
 * logged and swallowed at each level. The lists found most recently are kept in fields for
 * Dispose; the class does not declare IDisposable, so callers must call Dispose directly rather
 * than through a using block.
 */
using CFDI.src.Complementos.Pagos;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.DocumentosRelacionados.ImpuestosDR20.RetencionesDR;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.DocumentosRelacionados.ImpuestosDR20.TrasladosDR;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.DocumentosRelacionados.ImpuestosDR40
{
    /// <summary>
    /// Clase que convierte el xml Impuestos de Pagos,
    /// a la clase Impuestos.
    /// </summary>
    public class DeserializadorImpuestosDR20
    {
        /// <summary>
        /// Each of these is overwritten for every ImpuestosDR node, so it refers only to the list
        /// found last.
        /// </summary>
        private XmlNodeList _nodoRetencionesDR = null;
        private XmlNodeList _nodoTrasladosDR = null;
        private XmlNodeList _nodoRetenidoDR = null;
        private XmlNodeList _nodoTrasladadoDR = null;
        /// <summary>
        /// Deserializador que convierte un nodeXml a la clase Impuestos de Pagos.
        /// </summary>
        /// <param name="xPagoImpuesto">Nodo Imuestos de Documento relacionado del CFDI</param>
        ///  <param name="pago"> Documento relacionado donde se alamacenan los traslados y retenciones</param>
        public void deserializarPagoImpuestos(XmlNodeList xPagoImpuesto, DocumentoRelacionado pago)
        {
            XmlNodeList nodoPagosElemento = null;
            foreach (XmlNode node in xPagoImpuesto)
            {
                // This wraps the node in a one-item list because the element reader takes its
                // target from index 0.
                nodoPagosElemento = node.SelectNodes(".");
                deserializarElementosImpuestosDR(nodoPagosElemento, pago);
            }
        }
        public void deserializarElementosImpuestosDR(XmlNodeList XImpuestos, DocumentoRelacionado importeImpuesto)
        {
            try
            {
                // Both searches cover all descendants of the ImpuestosDR element. A container
                // counts only if its local name and the Pagos20 namespace both match.
                _nodoRetencionesDR = ((XmlElement)XImpuestos[0]).GetElementsByTagName("RetencionesDR", "http://www.sat.gob.mx/Pagos20");
                _nodoTrasladosDR = ((XmlElement)XImpuestos[0]).GetElementsByTagName("TrasladosDR", "http://www.sat.gob.mx/Pagos20");
                
                // Either container may be absent, in which case it is skipped. A failure while
                // reading retentions is caught inside its helper, so transfers are still read.
                if (_nodoRetencionesDR.Count > 0)
                {
                    deserializarElementosImpuestosRetenidoDR(_nodoRetencionesDR, importeImpuesto);
                }
                if (_nodoTrasladosDR.Count > 0)
                {
                    deserializarElementosImpuestosTrasladadoDR(_nodoTrasladosDR, importeImpuesto);
                }                
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Retenciones | Traslados | " + ex.Message);
            }
        }
        private void deserializarElementosImpuestosRetenidoDR(XmlNodeList XImpuestos, DocumentoRelacionado importeImpuestos)
        {
            try
            {
                // Only entries below the first RetencionesDR container are read. Any later
                // RetencionesDR containers under the same ImpuestosDR are not visited.
                _nodoRetenidoDR = ((XmlElement)XImpuestos[0]).GetElementsByTagName("RetencionDR", "http://www.sat.gob.mx/Pagos20");
                // Unlike the payment-level reader, a container with no RetencionDR entry is
                // treated as an error. The exception thrown here is caught by this method's own
                // catch, so it is logged twice and the caller carries on.
                if (!(_nodoRetenidoDR.Count > 0))
                {
                    LoggerService.LogError("El nodo Retencion es requerido ");
                    throw new System.Exception("El nodo Retencion es requerido");
                }

                DeserializadorRetencionDR20 deserializadorRetencion = new DeserializadorRetencionDR20();
                deserializadorRetencion.nodeRetencionDR(_nodoRetenidoDR, importeImpuestos);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos RetencionDR | " + ex.Message);
            }
        }

        private void deserializarElementosImpuestosTrasladadoDR(XmlNodeList XImpuestos, DocumentoRelacionado importeImpuesto)
        {
            try
            {
                // As with retentions, only the first TrasladosDR container is searched.
                _nodoTrasladadoDR = ((XmlElement)XImpuestos[0]).GetElementsByTagName("TrasladoDR", "http://www.sat.gob.mx/Pagos20");
                
                // An empty TrasladosDR container is logged twice and then ignored, and nothing is
                // added to the document.
                if (!(_nodoTrasladadoDR.Count > 0))
                {
                    LoggerService.LogError("El nodo Traslado es requerido de complemento Pagos");
                    throw new System.Exception("El nodo Traslado es requerido");
                }

                DeserializadorTrasladoDR20 deserializadorTraslado = new DeserializadorTrasladoDR20();
                deserializadorTraslado.nodoTrasladoDR(_nodoTrasladadoDR, importeImpuesto);
                
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos TrasladoDR | " + ex.Message);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases the four node lists through IDisposable without setting the fields to null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoRetencionesDR != null)
                {
                    ((IDisposable)_nodoRetencionesDR).Dispose();
                }
                if (_nodoTrasladosDR != null)
                {
                    ((IDisposable)_nodoTrasladosDR).Dispose();
                }
                if (_nodoRetenidoDR != null)
                {
                    ((IDisposable)_nodoRetenidoDR).Dispose();
                }
                if (_nodoTrasladadoDR != null)
                {
                    ((IDisposable)_nodoTrasladadoDR).Dispose();
                }
            }
        }
    }
}
