/*
 * Reads the ImpuestosP elements of a Pagos20 payment into ImpuestosP objects and adds one to the
 * Pago for each element. deserializarPagoImpuestos walks the nodes.
 * deserializarElementosImpuestosP builds an ImpuestosP and fills it through two helpers, which
 * hand the RetencionP and TrasladoP entries to DeserializadorRetencion20 and
 * DeserializadorTraslado20. Missing containers or entries are skipped without logging, while
 * exceptions are logged and swallowed at each level. The node lists found last are kept in fields
 * so Dispose can release them.
 */
using CFDI.src.Complementos.Pago_;
using CFDI.src.Complementos.Pagos;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.Impuestos.Retenciones;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.Impuestos.Trasladados;
using Common.Loggin;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap.Impuestos
{
    /// <summary>
    /// Clase que convierte el xml Impuestos de Pagos,
    /// a la clase Impuestos.
    /// </summary>
    public class DeserializadorImpuestos20 : IDisposable
    {
        /// <summary>
        /// These are overwritten for each ImpuestosP node, so Dispose releases only the latest
        /// lists.
        /// </summary>
        private XmlNodeList _nodoRetencionesP= null;
        private XmlNodeList _nodoTrasladosP = null;
        private XmlNodeList _nodoRetenidoP = null;
        private XmlNodeList _nodoTrasladadoP = null;

        /// <summary>
        /// Deserializador que convierte un nodeXml a la clase Impuestos de Pagos.
        /// </summary>
        /// <param name="xPagoImpuesto">Nodo Imuestos de Documento relacionado del CFDI</param>
        ///  <param name="pago"> Dato tipo Pago donde se alamacenan los traslados y retenciones</param>
        public void deserializarPagoImpuestos(XmlNodeList xPagoImpuesto, Pago pago)
        {
            XmlNodeList nodoPagosElemento = null;
            foreach (XmlNode node in xPagoImpuesto)
            {
                // The one-item list holding the node itself matches the index-0 access in
                // deserializarElementosImpuestosP.
                nodoPagosElemento = node.SelectNodes(".");
                deserializarElementosImpuestosP(nodoPagosElemento, pago);
            }
        }
        public void deserializarElementosImpuestosP(XmlNodeList XImpuestos, Pago pago)
        {
            try
            {
                // Both searches cover every descendant of the ImpuestosP element that matches the
                // local name and the Pagos20 namespace.
                _nodoRetencionesP = ((XmlElement)XImpuestos[0]).GetElementsByTagName("RetencionesP", "http://www.sat.gob.mx/Pagos20");
                _nodoTrasladosP = ((XmlElement)XImpuestos[0]).GetElementsByTagName("TrasladosP", "http://www.sat.gob.mx/Pagos20");
                
                // A fresh ImpuestosP is made for each node, so a Pago with two ImpuestosP elements
                // gets two addImpuestoP calls. It is added even when neither container exists, and
                // also when a helper fails, because the helpers catch their own errors. Only a
                // failure before the add, such as the cast, keeps it out.
                ImpuestosP importeImpuestoPago = new ImpuestosP();
                if (_nodoRetencionesP.Count > 0)
                {
                    deserializarElementosRetencionP(_nodoRetencionesP, importeImpuestoPago);
                }
                if (_nodoTrasladosP.Count > 0)
                {
                    deserializarElementosImpuestosTrasladado(_nodoTrasladosP, importeImpuestoPago);
                }                
                pago.addImpuestoP(importeImpuestoPago);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Retenciones | Traslados | " + ex.Message);
            }
        }
        private void deserializarElementosRetencionP(XmlNodeList XImpuestos, ImpuestosP impuestosP)
        {
            try
            {
                // Only the first RetencionesP container is searched. A container without
                // RetencionP entries leaves impuestosP with no retentions and logs nothing.
                _nodoRetenidoP = ((XmlElement)XImpuestos[0]).GetElementsByTagName("RetencionP", "http://www.sat.gob.mx/Pagos20");
                
                if (_nodoRetenidoP.Count > 0)
                {
                    DeserializadorRetencion20 mapRetencion = new DeserializadorRetencion20();
                    mapRetencion.nodePagoRetenidos(_nodoRetenidoP, impuestosP);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Retencion | " + ex.Message);
            }
        }
        private void deserializarElementosImpuestosTrasladado(XmlNodeList XImpuestos, ImpuestosP impuestosP)
        {
            try
            {
                // Transfers follow the same pattern: only entries under the first TrasladosP
                // container are read, and if none are found nothing is added.
                _nodoTrasladadoP = ((XmlElement)XImpuestos[0]).GetElementsByTagName("TrasladoP", "http://www.sat.gob.mx/Pagos20");
                
                if (_nodoTrasladadoP.Count > 0)
                {
                    DeserializadorTraslado20 mapTraslado = new DeserializadorTraslado20();
                    mapTraslado.nodoPagoTraslados(_nodoTrasladadoP, impuestosP);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Traslado | " + ex.Message);
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Each stored node list is disposed through IDisposable; the fields keep their references
        /// afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoRetencionesP != null)
                {
                    ((IDisposable)_nodoRetencionesP).Dispose();
                }
                if (_nodoTrasladosP != null)
                {
                    ((IDisposable)_nodoTrasladosP).Dispose();
                }
                if (_nodoRetenidoP != null)
                {
                    ((IDisposable)_nodoRetenidoP).Dispose();
                }
                if (_nodoTrasladadoP != null)
                {
                    ((IDisposable)_nodoTrasladadoP).Dispose();
                }
            }
        }
    }
}
