/*
 * Reads a Pagos 2.0 payment complement into a Pagos object. mapPagos reads the Version attribute,
 * then deserializarElementosPagos finds the Pago and Totales descendants in the Pagos20 namespace.
 * It passes them to DeserializadorPago20 and DeserializadorTotales20. Both element kinds are
 * required, but a missing one is only logged: it stops further reading and is never thrown to the
 * caller.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src;
using CFDI.src.Utils;
using CFDI.src.IO.XMLDocument;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.PagoMap;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20.TotalesMap;
using CFDI.src.Complementos.Pagos;
using CFDI.src.Complementos.Pagos_;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap20
{
    public class DeserializadorPagos20 : IDisposable
    {
        XmlNodeList _nodoPago = null;
        XmlNodeList _nodoTotales = null;
        DeserializadorPago20 _mapPago = null;
        DeserializadorTotales20 _mapTotales = null;

        /// <summary>
        /// Returns null when xPagos is empty or when the Version read throws. In the empty case
        /// pagos stays null, and the element step fails on the missing item and only logs the
        /// error.
        /// </summary>
        public Pagos mapPagos(XmlNodeList xPagos)
        {
            Pagos pagos = null;
            try
            {
                // A new Pagos is created for each node, so with several nodes the returned object
                // carries the last node's Version. Elements, however, are read only from the first
                // node.
                foreach (XmlElement xPago in xPagos)
                {
                    string version = "";
                    version = XMLDocumentUtil.isAttributeRequired(xPago, "Version");
                    pagos = new Pagos();
                    pagos.setVersion(version);
                }
                deserializarElementosPagos(xPagos, pagos);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Complemento | Pagos | " + ex.Message, TipoLog.LOG_INFO);
            }
            return pagos;
        }

        public void deserializarElementosPagos(XmlNodeList XPagos, Pagos pagos)
        {
            try
            {
                // Searches all descendants of the first complement node. Pago is checked before
                // Totales, so when Pago is missing, Totales is never read.
                _nodoPago = ((XmlElement)XPagos[0]).GetElementsByTagName("Pago", "http://www.sat.gob.mx/Pagos20");
                _nodoTotales = ((XmlElement)XPagos[0]).GetElementsByTagName("Totales", "http://www.sat.gob.mx/Pagos20");

                if (_nodoPago.Count > 0)
                {
                    _mapPago = new DeserializadorPago20();
                    _mapPago.deserializarPagos(_nodoPago, pagos);
                }
                else
                {
                    LoggerService.LogError("El nodo Pago es requerido.", TipoLog.LOG_INFO);
                    // This throw is caught by the method's own catch. The caller therefore gets
                    // back a Pagos that has no payments.
                    throw new Exception("El nodo Pago es requerido.");
                }
                if (_nodoTotales.Count > 0)
                {
                    _mapTotales = new DeserializadorTotales20();
                    _mapTotales.deserializarPagos(_nodoTotales, pagos);
                }
                else
                {
                    LoggerService.LogError("El nodo Totales es requerido.", TipoLog.LOG_INFO);
                    throw new Exception("El nodo Totales es requerido.");
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar elementos Pagos | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the Pago node list and the Pago reader kept from the latest call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoPago != null)
                {
                    ((IDisposable)this._nodoPago).Dispose();
                }
                if (_mapPago != null)
                {
                    _mapPago.Dispose();
                    _mapPago = null;
                }
            }
        }
        #endregion
    }
}
