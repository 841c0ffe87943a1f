/*
 * Reads the transferred-tax entries of a version 3.3 Impuestos block into an ImporteImpuesto.
 * deserializarTrasladados searches the first Traslados element for Traslado elements in the cfdi
 * namespace and passes them to deserializarTraslado. That method turns each element into a
 * CFDI.src.Impuesto and adds it with addTrasladado. It follows the same steps as the withheld-tax
 * reader, but also reads TasaOCuota, and it keeps the found list in _nodoTraslado for Dispose.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.Impuesto.TrasladadoMap
{
    public class DerializadorTrasladados : IDisposable
    {
        private XmlNodeList _nodoTraslado = null;
        public void deserializarTrasladados(XmlNodeList XTrasladados, ImporteImpuesto impuesto)
        {
            try
            {
                // Only the first Traslados element is searched, and Traslado matches at any depth
                // below it. XTrasladados must hold at least one node, or the cast of a null entry
                // makes the call throw, and that exception is rethrown.
                _nodoTraslado = ((XmlElement)XTrasladados[0]).GetElementsByTagName("Traslado", "http://www.sat.gob.mx/cfd/3");
                if (_nodoTraslado.Count > 0)
                {
                    deserializarTraslado(_nodoTraslado, impuesto);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void deserializarTraslado(XmlNodeList XTraslado, ImporteImpuesto impuesto)
        {
            try
            {
                // TasaOCuota, Importe and Base go through the optional double reader, and
                // TipoFactor through the optional string reader. Impuesto uses GetAttribute, which
                // returns an empty string when the attribute is missing. If one element throws,
                // the loop stops, the error is logged, and the traslados already added remain in
                // impuesto.
                foreach (XmlElement elemento in XTraslado)
                {
                    double tasaOPago = 0;
                    double importe = 0;
                    double importeLibre = 0;
                    string tipoFactor = "";
                    var conceptoT = new CFDI.src.Concepto(0, 0, "", "N/A");
                    string impuestoT = elemento.GetAttribute("Impuesto");
                    tasaOPago = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "TasaOCuota");
                    importe = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "Importe");
                    importeLibre = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "Base");
                    tipoFactor = XMLDocumentUtil.isAttributeOptional(elemento, "TipoFactor");
                    var traslado = new CFDI.src.Impuesto(impuestoT, conceptoT, 0);
                    traslado.setTasaCouta(tasaOPago);
                    traslado.setImporte(importe);
                    traslado.setBase(importeLibre);
                    traslado.setTipoFactor(tipoFactor);
                    impuesto.addTrasladado(traslado);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Impuestos | Trasladados | Trasladado | V33 | " + e.Message, TipoLog.LOG_INFO);
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoTraslado != null)
                {
                    ((IDisposable)_nodoTraslado).Dispose();
                }
            }
        }
    }
}
