/*
 * Reads the tax summary of a CFDI 4.0 document in two steps that a caller runs in order.
 * deserializarImpuesto builds an ImporteImpuesto from the totals attributes, then
 * deserializarImpuestosElemets fills that same object with the withheld and transferred tax lines.
 * The lines are read by DeserializadorRetenidos40 and DerializadorTrasladados40, which add their
 * entries to the shared ImporteImpuesto. The node lists and sub-readers found along the way stay
 * in fields until Dispose releases them.
 */
using CFDI.src.IO.XMLDocument.V40.ImpuestoMap.RetenidoMap;
using CFDI.src.IO.XMLDocument.V40.ImpuestoMap.TrasladadoMap;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V40.ImpuestoMap
{
    public class DeserializadorImpuesto40 : IDisposable
    {
        //Propiedades
        private XmlNodeList _nodoRetenciones = null;
        private XmlNodeList _nodoTraslados = null;
        /// <summary>
        /// Created on each call that finds Traslados and kept only so Dispose can release it;
        /// _retenidos below is handled the same way for Retenciones.
        /// </summary>
        private DerializadorTrasladados40 _trasladados = null;
        private DeserializadorRetenidos40 _retenidos = null;

        public ImporteImpuesto deserializarImpuesto(XmlNodeList XImpuesto, Comprobante comprobante)
        {
            ImporteImpuesto importeImpuesto = null;
            try
            {
                double totalRetenidos = 0; 
                double totalTrasladados = 0; 

                // Each Impuestos element overwrites both totals, so with several elements the last
                // one's values are kept; with an empty list both stay 0 and the result is
                // ImporteImpuesto(0, 0).
                foreach (XmlElement XImp in XImpuesto)
                {
                    totalRetenidos = XMLDocumentUtil.isAttributeOptionalDouble(XImp, "TotalImpuestosRetenidos");
                    totalTrasladados = XMLDocumentUtil.isAttributeOptionalDouble(XImp, "TotalImpuestosTrasladados");
                }
                importeImpuesto = new ImporteImpuesto(totalTrasladados, totalRetenidos);

            }
            catch (Exception ex)
            {
                // On any failure the error is logged and null is returned instead of throwing, so
                // callers must allow for a null ImporteImpuesto.
                LoggerService.LogError("Error en Deserializar Impuestos | V40 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return importeImpuesto;
        }

        /// <summary>
        /// Only the first Impuestos element is searched, so an empty list makes XImpuesto[0] null
        /// and the call throws. Retenciones are handled before Traslados, and both add into
        /// impuesto, which must not be null when either section is present.
        /// </summary>
        public void deserializarImpuestosElemets(XmlNodeList XImpuesto, Comprobante comprobante, ImporteImpuesto impuesto)
        {
            try
            {
                this._nodoRetenciones = ((XmlElement)XImpuesto[0]).GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/cfd/4");
                this._nodoTraslados = ((XmlElement)XImpuesto[0]).GetElementsByTagName("Traslados", "http://www.sat.gob.mx/cfd/4");

                if (this._nodoRetenciones.Count > 0)
                {
                    deserializarRetenidos(this._nodoRetenciones, impuesto);
                }
                if (this._nodoTraslados.Count > 0)
                {
                    deserializarTrasladados(this._nodoTraslados, impuesto);
                }

            }
            catch (Exception)
            {
                // Rethrown without logging here, leaving the caller to report it.
                throw;
            }

        }

        private void deserializarTrasladados(XmlNodeList XTrasladados, ImporteImpuesto impuesto)
        {
            this._trasladados = new DerializadorTrasladados40();
            this._trasladados.deserializarTrasladados(XTrasladados, impuesto);
        }

        private void deserializarRetenidos(XmlNodeList XRetenidos, ImporteImpuesto impuesto)
        {
            this._retenidos = new DeserializadorRetenidos40();
            this._retenidos.deserializarRetenidos(XRetenidos, impuesto);
        }

        //IDisposable
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Sub-readers are set to null after disposal, while the node list fields keep their
            // references.
            if (disposing)
            {
                // dispose managed state (managed objects)
                if (this._nodoRetenciones != null)
                {
                    ((IDisposable)this._nodoRetenciones).Dispose();
                }
                if (this._nodoTraslados != null)
                {
                    ((IDisposable)this._nodoTraslados).Dispose();
                }
                if (this._trasladados != null)
                {
                    this._trasladados.Dispose();
                    this._trasladados = null;
                }
                if (this._retenidos != null)
                {
                    this._retenidos.Dispose();
                    this._retenidos = null;
                }
            }
        }
    }
}
