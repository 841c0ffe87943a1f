/*
 * Builds one ImporteImpuesto from a list of ImpuestosLocales nodes. Each node's RetencionesLocales
 * and TrasladosLocales lists go to their own deserializers, which fill that same ImporteImpuesto.
 * The two node lists found last are kept in fields so that Dispose can release them; the class
 * holds no other state between calls.
 */
using CFDI.src.IO.XMLDocument.Complementos.ImpuestoLocalMap.ImpuestoRetenidoMap;
using CFDI.src.IO.XMLDocument.Complementos.ImpuestoLocalMap.ImpuestoTrasladadoMap;
using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.ImpuestoLocalMap
{
    /// <summary>
    /// Reads the ImpuestosLocales complement into an ImporteImpuesto: its version, its two totals
    /// and every RetencionesLocales and TrasladosLocales entry. A missing required total throws to
    /// the caller.
    /// </summary>
    public class DeserializadorImpuestoLocal : IDisposable
    {
        /// <summary>
        /// Both searches below match on this namespace as well as the local name, so elements with
        /// the same name in another namespace are ignored.
        /// </summary>
        private const string NAME_SPACE_IMPLOCAL = "http://www.sat.gob.mx/implocal";
        private XmlNodeList _nodoRetencionesLocales = null;
        private XmlNodeList _nodoTrasladosLocales = null;

        public ImporteImpuesto deserializarImpuestoLocal(XmlNodeList XImpuestosLocales)
        {
            ImporteImpuesto impuestoLocal = new ImporteImpuesto();
            // Every node overwrites Version and both totals, so with more than one
            // ImpuestosLocales node the last node's values win, while entries from all nodes are
            // added to the same object.
            foreach (XmlElement element in XImpuestosLocales)
            {
                impuestoLocal.Version = XMLDocumentUtil.isAttributeRequired(element, "version");
                impuestoLocal.setTotalImpuestoRetenido(XMLDocumentUtil.isAttributeRequiredDouble(element, "TotaldeRetenciones"));
                impuestoLocal.setTotalImpuestoTrasladado(XMLDocumentUtil.isAttributeRequiredDouble(element, "TotaldeTraslados"));

                // GetElementsByTagName searches every descendant, not only direct children. The
                // field is replaced on each pass, so only the last list is left for Dispose.
                _nodoRetencionesLocales = element.GetElementsByTagName("RetencionesLocales", NAME_SPACE_IMPLOCAL);
                if (_nodoRetencionesLocales.Count > 0)
                {
                    new DeserializadorImpuestoRetenido().nodeImpuestoLocalRetenido(_nodoRetencionesLocales, impuestoLocal);
                }
                _nodoTrasladosLocales = element.GetElementsByTagName("TrasladosLocales", NAME_SPACE_IMPLOCAL);
                if (_nodoTrasladosLocales.Count > 0)
                {
                    // Transferred entries are written into the same ImporteImpuesto as the
                    // withheld ones above.
                    new DeserializadorImpuestoTrasladado().nodeImpuestoLocalRetenido(_nodoTrasladosLocales, impuestoLocal);
                }
            }
            return impuestoLocal;
        }

        /// <summary>
        /// Releases the node lists left by the last call and nulls the fields, so a second Dispose
        /// finds nothing more to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoRetencionesLocales != null)
                {
                    ((IDisposable)_nodoRetencionesLocales).Dispose();
                    _nodoRetencionesLocales = null;
                }
                if (_nodoTrasladosLocales != null)
                {
                    ((IDisposable)_nodoTrasladosLocales).Dispose();
                    _nodoTrasladosLocales = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
