/*
 * Reads the Impuestos elements of a payment-complement Pago into ImporteImpuesto objects and
 * attaches each one to the Pago. deserializarPagoImpuestos loops over the nodes:
 * deserializarPagoImpuesto reads the two total attributes, then deserializarElementosImpuestos
 * looks for Retenciones and Traslados containers. It hands their Retencion and Traslado children
 * to DeserializadorRetencion and DeserializadorTraslado. Each step logs and swallows its own
 * exceptions. The four node-list fields hold the results of the latest lookups, and these are what
 * Dispose releases.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src;
using CFDI.src.Complementos.Pago_;
using CFDI.src.Utils;
using CFDI.src.IO.XMLDocument;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.Impuestos.Retenciones;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.Impuestos.Trasladados;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap.Impuestos
{
    public class DeserializadorImpuestos : IDisposable
    {
        /// <summary>
        /// Container lists for Retenciones and Traslados found under the current Impuestos node.
        /// Each call to deserializarElementosImpuestos overwrites them.
        /// </summary>
        XmlNodeList _nodoRetenciones = null;
        XmlNodeList _nodoTraslados = null;

        /// <summary>
        /// Retencion and Traslado entries found under the first matching container. They are set
        /// only when that container exists.
        /// </summary>
        XmlNodeList _nodoRetenido = null;
        XmlNodeList _nodoTrasladado = null;

        /// <summary>
        /// Takes the Impuestos elements themselves. Each node yields one ImporteImpuesto, and these
        /// are added to pago in document order.
        /// </summary>
        public void deserializarPagoImpuestos(XmlNodeList xPagoImpuesto, CFDI.src.Complementos.Pago_.Pago pago)
        {
            XmlNodeList xPagoImpuestoElementos = null;
            foreach (XmlNode xPagoImpuestoNode in xPagoImpuesto)
            {
                // A one-item list holding just this node, because deserializarElementosImpuestos
                // reads item [0] as an XmlElement.
                xPagoImpuestoElementos = xPagoImpuestoNode.SelectNodes(".");
                ImporteImpuesto importeImpuestoTemp = deserializarPagoImpuesto(xPagoImpuestoNode);
                deserializarElementosImpuestos(xPagoImpuestoElementos, importeImpuestoTemp);
                pago.addImporteImpuesto(importeImpuestoTemp);
            }
        }

        /// <summary>
        /// Both totals are optional attributes. The result is null only if reading or setting them
        /// throws, and that exception is logged here.
        /// </summary>
        public ImporteImpuesto deserializarPagoImpuesto(XmlNode xPagoImpuesto)
        {
            ImporteImpuesto importeImpuesto = null;
            try
            {
                double totalImpuestoRetenido = 0;
                double totalImpuestoTrasladado = 0;

                totalImpuestoRetenido = XMLDocumentUtil.isAttributeOptionalDouble(xPagoImpuesto, "TotalImpuestosRetenidos");
                totalImpuestoTrasladado = XMLDocumentUtil.isAttributeOptionalDouble(xPagoImpuesto, "TotalImpuestosTrasladados");

                // The object is constructed with zero totals, and then both totals are set from
                // the attributes read above.
                importeImpuesto = new ImporteImpuesto(0, 0);
                importeImpuesto.setTotalImpuestoTrasladado(totalImpuestoTrasladado);
                importeImpuesto.setTotalImpuestoRetenido(totalImpuestoRetenido);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Pagos | Pago | Impuestos |" + ex.Message, TipoLog.LOG_INFO);
            }
            return importeImpuesto;
        }

        public void deserializarElementosImpuestos(XmlNodeList XImpuestos, ImporteImpuesto importeImpuesto)
        {
            try
            {
                // Both lookups run before either branch, and each matches descendants at any depth
                // in the Pagos namespace. Either container may be absent; its branch is then
                // skipped without any error.
                _nodoRetenciones = ((XmlElement)XImpuestos[0]).GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/Pagos");
                _nodoTraslados = ((XmlElement)XImpuestos[0]).GetElementsByTagName("Traslados", "http://www.sat.gob.mx/Pagos");
                if (_nodoRetenciones.Count > 0)
                {
                    deserializarElementosImpuestosRetenido(_nodoRetenciones, importeImpuesto);
                }
                if (_nodoTraslados.Count > 0)
                {
                    deserializarElementosImpuestosTrasladado(_nodoTraslados, importeImpuesto);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Retenciones | Traslados | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void deserializarElementosImpuestosRetenido(XmlNodeList XImpuestos, ImporteImpuesto importeImpuestos)
        {
            try
            {
                // Only the first Retenciones container is searched. If it has no Retencion
                // children, the throw below is caught by this method's own catch. The problem is
                // then logged twice, and importeImpuestos receives no retentions.
                _nodoRetenido = ((XmlElement)XImpuestos[0]).GetElementsByTagName("Retencion", "http://www.sat.gob.mx/Pagos");
                if (_nodoRetenido.Count > 0)
                {
                    DeserializadorRetencion mapRetenciones = new DeserializadorRetencion();
                    mapRetenciones.nodePagoRetenidos(_nodoRetenido, importeImpuestos);
                }
                else
                {
                    LoggerService.LogError("El nodo Retencion es requerido ", TipoLog.LOG_INFO);
                    throw new Exception("El nodo Retencion es requerido");
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Retencion | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void deserializarElementosImpuestosTrasladado(XmlNodeList XImpuestos, ImporteImpuesto importeImpuesto)
        {
            try
            {
                // Follows the same pattern as the retention path: only the first Traslados
                // container is searched, and an empty one is logged and swallowed in the same way.
                _nodoTrasladado = ((XmlElement)XImpuestos[0]).GetElementsByTagName("Traslado", "http://www.sat.gob.mx/Pagos");
                if (_nodoTrasladado.Count > 0)
                {
                    DeserializadorTraslado mapTraslado = new DeserializadorTraslado();
                    mapTraslado.nodoPagoTraslados(_nodoTrasladado, importeImpuesto);
                }
                else
                {
                    LoggerService.LogError("El nodo Traslado es requerido de complemento Pagos", TipoLog.LOG_INFO);
                    throw new Exception("El nodo Traslado es requerido");
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Traslado | " + ex.Message, TipoLog.LOG_INFO);

            }
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases whichever of the four lists the latest lookups assigned.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoRetenciones != null)
                {
                    ((IDisposable)this._nodoRetenciones).Dispose();
                }
                if (_nodoTraslados != null)
                {
                    ((IDisposable)this._nodoTraslados).Dispose();
                }
                if (_nodoRetenido != null)
                {
                    ((IDisposable)this._nodoRetenido).Dispose();
                }
                if (_nodoTrasladado != null)
                {
                    ((IDisposable)this._nodoTrasladado).Dispose();
                }
            }
        }
        #endregion
    }
}
