/*
 * Turns the Traslado elements under a CFDI 4.0 Traslados node into Impuesto objects and appends
 * each to a shared ImporteImpuesto. deserializarTrasladados looks inside the first Traslados
 * element and hands the matches to deserializarTraslado, which copies Impuesto, TasaOCuota,
 * Importe, Base and TipoFactor from each. The class does not declare IDisposable, but its public
 * Dispose releases the stored node list and is called directly by DeserializadorImpuesto40.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V40.ImpuestoMap.TrasladadoMap
{
    public class DerializadorTrasladados40
    {
        private XmlNodeList _nodoTraslado = null;
        public void deserializarTrasladados(XmlNodeList XTrasladados, ImporteImpuesto impuesto)
        {
            try
            {
                // GetElementsByTagName matches Traslado elements at any depth below the first
                // Traslados element, and only in the CFDI 4.0 namespace.
                this._nodoTraslado = ((XmlElement)XTrasladados[0]).GetElementsByTagName("Traslado", "http://www.sat.gob.mx/cfd/4");
                if ( this._nodoTraslado.Count > 0)
                {
                    // When no Traslado is found nothing is added, leaving impuesto's transferred
                    // list as it was.
                    this.deserializarTraslado(this._nodoTraslado, impuesto);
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
                // One Impuesto is created per Traslado element and added in document order.
                foreach (XmlElement XTras in XTraslado)
                {
                    double tasacouta = 0;
                    double importe = 0;
                    double baseImpuesto = 0;
                    string tipoFactor = "";
                    // Each entry gets its own placeholder Concepto built from zeros, an empty
                    // string and "N/A".
                    Concepto concepto = new Concepto(0, 0, "", "N/A");
                    // GetAttribute returns an empty string when Impuesto is absent, so the name
                    // may be empty but is never null.
                    string impuestoNombre = XTras.GetAttribute("Impuesto");
                    tasacouta = XMLDocumentUtil.isAttributeOptionalDouble(XTras, "TasaOCuota");
                    importe = XMLDocumentUtil.isAttributeOptionalDouble(XTras, "Importe");
                    baseImpuesto = XMLDocumentUtil.isAttributeOptionalDouble(XTras, "Base");
                    tipoFactor = XMLDocumentUtil.isAttributeOptional(XTras, "TipoFactor");


                    Impuesto trasladado = new Impuesto(impuestoNombre, concepto);
                    // Unlike withheld entries, transferred entries also carry the rate or quota
                    // taken from TasaOCuota.
                    trasladado.setTasaCouta(tasacouta);
                    trasladado.setImporte(importe);
                    trasladado.setTipoFactor(tipoFactor);
                    trasladado.setBase(baseImpuesto);

                    impuesto.addTrasladado(trasladado);
                }
            }
            catch (Exception e)
            {
                // An error stops the remaining entries and is rethrown, so the caller does not keep
                // a cut-short list.
                LoggerService.LogError("Error en Deserializar Impuestos | Trasladados | Trasladado | V40 | " + e.Message, TipoLog.LOG_INFO);
                throw;
            }
        }

        //IDisposable
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose managed state (managed objects)
                if (this._nodoTraslado != null)
                {
                    ((IDisposable)this._nodoTraslado).Dispose();
                }
            }
        }
    }
}
