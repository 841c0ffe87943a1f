/*
 * Reads a Pagos complement. mapPagos builds the Pagos object from the Version attribute.
 * deserializarElementosPagos then finds Pago descendants in the Pagos namespace and hands them to
 * DeserializadorPago, which fills that same object. deserializarElementosPagos20 follows the same
 * path but takes the namespace from the first element and adds a totals pass. Errors are logged
 * and swallowed, so callers receive a partial or null object instead of an exception.
 */
using CFDI.src.IO.XMLDocument.Complementos.PagosMap.PagoMap;
using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos.PagosMap
{
    public class DeserializadorPagos : IDisposable
    {

        private XmlNodeList _nodoPago = null;
        private DeserializadorPago _mapPago = null;
        private PagosMap20.TotalesMap.DeserializadorTotales20 _mapTotales = null;
        /// <summary>
        /// A new Pagos is created for each element, so with several elements only the last one's
        /// Version survives, while children are read from the first element. With an empty list,
        /// pagosV10 stays null and XPagos[0] is null. The failure in deserializarElementosPagos is
        /// then logged there, and null is returned.
        /// </summary>
        public CFDI.src.Complementos.Pagos_.Pagos mapPagos(XmlNodeList xPagos)
        {
            CFDI.src.Complementos.Pagos_.Pagos pagosV10 = null;
            try
            {
                foreach (XmlElement XPago in xPagos)
                {
                    string version = "";
                    version = XMLDocumentUtil.isAttributeRequired(XPago, "Version");
                    pagosV10 = new CFDI.src.Complementos.Pagos_.Pagos();
                    pagosV10.setVersion(version);
                }
                deserializarElementosPagos(xPagos, pagosV10);
                
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar Complemento | Pagos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return pagosV10;
        }

        public void deserializarElementosPagos(XmlNodeList XPagos, CFDI.src.Complementos.Pagos_.Pagos pagos)
        {
            try
            {
                // The search covers all descendants of the first Pagos element, so Pago elements
                // at any depth are collected.
                _nodoPago = ((XmlElement)XPagos[0]).GetElementsByTagName("Pago", "http://www.sat.gob.mx/Pagos");
                if (_nodoPago.Count > 0)
                {
                    _mapPago = new DeserializadorPago();
                    _mapPago.deserializarPagos(_nodoPago,pagos);
                }
                else
                {
                    Common.Loggin.LoggerService.LogError("El nodo Pago es requerido.", Common.src.Enum.TipoLog.LOG_INFO);
                    // This throw is caught by the catch just below. The caller therefore sees no
                    // exception, only two log entries.
                    throw new Exception("El nodo Pago es requerido.");
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar elementos Pagos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarElementosPagos20(XmlNodeList XPagos, CFDI.src.Complementos.Pagos_.Pagos pagos)
        {
            try
            {
                // The namespace comes from the first element itself, so this method serves any
                // Pagos version whose Pago children share the parent's namespace.
                _nodoPago = ((XmlElement)XPagos[0]).GetElementsByTagName("Pago", ((XmlElement)XPagos[0]).NamespaceURI);
                if (_nodoPago.Count > 0)
                {
                    _mapPago = new DeserializadorPago();
                    _mapPago.deserializarPagos(_nodoPago, pagos);

                    // The totals pass runs after the Pago pass, over the same Pago list and the
                    // same Pagos object.
                    _mapTotales = new PagosMap20.TotalesMap.DeserializadorTotales20();
                    _mapTotales.deserializarPagos(_nodoPago, pagos);
                }
                else
                {
                    Common.Loggin.LoggerService.LogError("El nodo Pago es requerido.", Common.src.Enum.TipoLog.LOG_INFO);
                    throw new Exception("El nodo Pago es requerido.");
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en Deserializar elementos Pagos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        #region "DISPOSABLE"
        /// <summary>
        /// This releases the Pago list and the Pago mapper when they are present.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(_nodoPago != null)
                {
                    ((IDisposable)_nodoPago).Dispose();
                }
                if(_mapPago != null)
                {
                    _mapPago.Dispose();
                    _mapPago = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
