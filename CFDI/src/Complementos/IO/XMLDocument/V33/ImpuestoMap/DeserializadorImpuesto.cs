/*
 * Turns the comprobante-level Impuestos element into an ImporteImpuesto in two steps, which the
 * caller runs in order. First deserializarImpuesto reads the two totals and creates the object.
 * Then deserializarImpuestosElemets finds the Retenciones and Traslados groups and hands them to
 * DeserializadorRetenidos and DerializadorTrasladados, which add their entries to that same
 * object. The node lists and child readers from the last call are kept in fields so Dispose can
 * release them.
 */
using CFDI.src.Complementos.IO.XMLDocument.V33.Impuesto.RetenidoMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.Impuesto.TrasladadoMap;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.ImpuestoMap
{
    public class DeserializadorImpuesto : IDisposable
    {
        private XmlNodeList _nodoRetenciones = null;
        private XmlNodeList _nodoTraslados = null;

        private DerializadorTrasladados _trasladados = null;
        private DeserializadorRetenidos _retenidos = null;

        /// <summary>
        /// The comprobante argument is not read here. If XImpuesto holds several elements, the
        /// totals of the last one win; with an empty list both totals stay 0. On an exception the
        /// error is logged and null is returned.
        /// </summary>
        public ImporteImpuesto deserializarImpuesto(XmlNodeList XImpuesto, Comprobante comprobante)
        {
            ImporteImpuesto i = null;
            try
            {
                double retenido = 0;
                double trasladado = 0;
                foreach (XmlElement elemento in XImpuesto)
                {
                    retenido = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "TotalImpuestosRetenidos");
                    trasladado = XMLDocumentUtil.isAttributeOptionalDouble(elemento, "TotalImpuestosTrasladados");
                }
                // The constructor takes the transferred total first and the withheld total second,
                // the reverse of the order in which they are read above.
                i = new ImporteImpuesto(trasladado, retenido);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Impuestos | V33 | " + e.Message, TipoLog.LOG_INFO);
            }
            return i;
        }

        public void deserializarImpuestosElemets(XmlNodeList XImpuesto, Comprobante comprobante, ImporteImpuesto impuesto)
        {
            try
            {
                // Both searches start at XImpuesto[0], so the list must be non-empty, and each
                // matches at any depth below it. Withholdings are read before transfers, and each
                // group is read only when it is present; an exception from either reader is
                // rethrown to the caller.
                _nodoRetenciones = ((XmlElement)XImpuesto[0]).GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/cfd/3");
                _nodoTraslados = ((XmlElement)XImpuesto[0]).GetElementsByTagName("Traslados", "http://www.sat.gob.mx/cfd/3");
                if (_nodoRetenciones.Count > 0)
                {
                    deserializarRetenidos(_nodoRetenciones, impuesto);
                }
                if (_nodoTraslados.Count > 0)
                {
                    deserializarTrasladados(_nodoTraslados, impuesto);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void deserializarTrasladados(XmlNodeList XTrasladados, ImporteImpuesto impuesto)
        {
            // A new reader is created on each call and kept in _trasladados so Dispose can release
            // it.
            _trasladados = new DerializadorTrasladados();
            _trasladados.deserializarTrasladados(XTrasladados, impuesto);
        }

        private void deserializarRetenidos(XmlNodeList XRetenidos, ImporteImpuesto impuesto)
        {
            // A new reader is created on each call and kept in _retenidos so Dispose can release
            // it.
            _retenidos = new DeserializadorRetenidos();
            _retenidos.deserializarRetenidos(XRetenidos, impuesto);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The child readers are disposed and then set to null, so a second Dispose skips them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoRetenciones != null)
                {
                    ((IDisposable)_nodoRetenciones).Dispose();
                }
                if (_nodoTraslados != null)
                {
                    ((IDisposable)_nodoTraslados).Dispose();
                }
                if (_trasladados != null)
                {
                    _trasladados.Dispose();
                    _trasladados = null;
                }
                if (_retenidos != null)
                {
                    _retenidos.Dispose();
                    _retenidos = null;
                }
            }
        }
    }
}
