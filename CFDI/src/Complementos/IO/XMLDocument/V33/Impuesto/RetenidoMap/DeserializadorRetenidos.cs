/*
 * Reads the withheld-tax entries of a version 3.3 Impuestos block into an ImporteImpuesto.
 * deserializarRetenidos looks under the first Retenciones element for Retencion elements in the
 * cfdi namespace. It hands them to deserializarRetenido, which builds one CFDI.src.Impuesto per
 * element and adds it with addRetenido. The list it found is kept in _nodoRetencion so Dispose can
 * release it.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.Impuesto.RetenidoMap
{
    public class DeserializadorRetenidos : IDisposable
    {
        private XmlNodeList _nodoRetencion = null;
        /// <summary>
        /// Only XRetenidos[0] is searched, and GetElementsByTagName matches Retencion at any depth
        /// below it. The caller must pass a non-empty list, and any exception here is rethrown
        /// unchanged.
        /// </summary>
        public void deserializarRetenidos(XmlNodeList XRetenidos, ImporteImpuesto impuesto)
        {
            try
            {
                _nodoRetencion = ((XmlElement)XRetenidos[0]).GetElementsByTagName("Retencion", "http://www.sat.gob.mx/cfd/3");
                if (_nodoRetencion.Count > 0)
                {
                    deserializarRetenido(_nodoRetencion, impuesto);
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
                // Each element becomes a tax with a placeholder Concepto and a zero constructor
                // argument. Importe, Base and TipoFactor come from the optional-attribute readers.
                // An exception on one element ends the loop and is only logged, so entries added
                // before it stay in impuesto.
                foreach (XmlElement elemento in XRetenido)
                {
                    string tipoFactor = "";
                    double importe = 0;
                    double importeLibre = 0;
                    var conceptoT = new CFDI.src.Concepto(0, 0, "", "N/A");
                    string impuestoT = elemento.GetAttribute("Impuesto");
                    importe = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "Importe");
                    importeLibre = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "Base");
                    tipoFactor = XMLDocumentUtil.isAttributeOptional(elemento, "TipoFactor");
                    var retenido = new CFDI.src.Impuesto(impuestoT, conceptoT, 0);
                    retenido.setImporte(importe);
                    retenido.setTipoFactor(tipoFactor);
                    retenido.setBase(importeLibre);
                    impuesto.addRetenido(retenido);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Impuestos | Retenidos | Retenido | V33 | " + e.Message, TipoLog.LOG_INFO);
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
                if (_nodoRetencion != null)
                {
                    ((IDisposable)_nodoRetencion).Dispose();
                }
            }
        }
    }
}
