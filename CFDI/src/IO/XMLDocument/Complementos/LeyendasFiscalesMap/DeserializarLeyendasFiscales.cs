/*
 * Builds one LeyendasFiscales object from a list of XML elements, taking each element's version
 * and handing its Leyenda elements to DeserializadorLeyenda, which adds them to that same object.
 * The field keeps only the most recent Leyenda list looked up, so that Dispose can release it.
 */
using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.LeyendasFiscalesMap
{
    /// <summary>
    /// Reads the LeyendasFiscales complement: its version and every Leyenda below it.
    /// </summary>
    public class DeserializarLeyendasFiscales : IDisposable
    {
        private XmlNodeList _nodoLeyenda = null;

        /// <summary>
        /// All LeyendasFiscales nodes write into one object; the version of the last one is kept.
        /// </summary>
        public CFDI.src.Complementos.LeyendasFiscales.LeyendasFiscales mapLeyendasFiscales(XmlNodeList XLeyendasFiscales)
        {
            CFDI.src.Complementos.LeyendasFiscales.LeyendasFiscales leyendasFiscales = new CFDI.src.Complementos.LeyendasFiscales.LeyendasFiscales();
            foreach (XmlElement element in XLeyendasFiscales)
            {
                leyendasFiscales.setVersion(XMLDocumentUtil.isAttributeRequired(element, "version"));
                // The lookup is namespace-qualified, so Leyenda elements in any other namespace
                // are ignored; it searches all descendants, not only direct children.
                _nodoLeyenda = element.GetElementsByTagName("Leyenda", "http://www.sat.gob.mx/leyendasFiscales");
                // An element with no Leyenda elements contributes only its version.
                if (_nodoLeyenda.Count > 0)
                {
                    new DeserializadorLeyenda().nodeLeyenda(_nodoLeyenda, leyendasFiscales);
                }
            }
            return leyendasFiscales;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) releases nothing, because the node list is managed state.
            if (disposing && _nodoLeyenda != null)
            {
                ((IDisposable)_nodoLeyenda).Dispose();
                _nodoLeyenda = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
