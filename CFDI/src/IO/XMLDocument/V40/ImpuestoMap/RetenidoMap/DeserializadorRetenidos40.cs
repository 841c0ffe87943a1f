/*
 * Turns the Retencion elements under a CFDI 4.0 Retenciones node into Impuesto objects and appends
 * each to a shared ImporteImpuesto. deserializarRetenidos finds the entries inside the first
 * Retenciones element, and deserializarRetenido copies the Impuesto, Importe, Base and TipoFactor
 * attributes of each one. The found node list is kept in a field so Dispose can release it.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V40.ImpuestoMap.RetenidoMap
{
    public class DeserializadorRetenidos40 : IDisposable
    {
        // Propiedades
        private XmlNodeList _nodoRetencion = null;

        public void deserializarRetenidos(XmlNodeList XRetenidos, ImporteImpuesto impuesto)
        {
            try
            {
                // GetElementsByTagName matches Retencion elements at any depth below the first
                // Retenciones element, and only in the CFDI 4.0 namespace.
                this._nodoRetencion = ((XmlElement)XRetenidos[0]).GetElementsByTagName("Retencion", "http://www.sat.gob.mx/cfd/4");
                if (this._nodoRetencion.Count > 0)
                {
                    // When no Retencion is found nothing is added, and impuesto's withheld list
                    // stays as it was.
                    deserializarRetenido(this._nodoRetencion, impuesto);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        public void deserializarRetenido(XmlNodeList XRetenido, ImporteImpuesto impuesto)
        {
            try
            {
                // One Impuesto is created per Retencion element and added in document order.
                foreach (XmlElement XRetenid in XRetenido)
                {
                    string tipoFactor = "";
                    double importe = 0;
                    double baseImpuesto = 0;
                    // Each entry gets its own placeholder Concepto built from zeros, an empty
                    // string and "N/A".
                    Concepto concepto = new Concepto(0, 0, "", "N/A");
                    // GetAttribute returns an empty string when Impuesto is absent, so the name
                    // may be empty but is never null.
                    string impuestoNombre = XRetenid.GetAttribute("Impuesto");

                    importe = XMLDocumentUtil.isAttributeOptionalDouble(XRetenid, "Importe");
                    baseImpuesto = XMLDocumentUtil.isAttributeOptionalDouble(XRetenid, "Base");
                    // TasaOCuota is not read for withheld entries; only the traslado reader sets a
                    // rate.
                    tipoFactor = XMLDocumentUtil.isAttributeOptional(XRetenid, "TipoFactor");


                    Impuesto retenido = new Impuesto(impuestoNombre, concepto);
                    retenido.setImporte(importe);
                    retenido.setTipoFactor(tipoFactor);
                    retenido.setBase(baseImpuesto);

                    impuesto.addRetenido(retenido);
                }
            }
            catch (Exception e)
            {
                // An error stops the remaining entries and is rethrown, so the caller does not keep
                // a cut-short list.
                LoggerService.LogError("Error en Deserializar Impuestos | Retenidos | Retenido | V40 | " + e.Message, TipoLog.LOG_INFO);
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
                if (this._nodoRetencion != null)
                {
                    ((IDisposable)this._nodoRetencion).Dispose();
                }
            }
        }
    }
}
