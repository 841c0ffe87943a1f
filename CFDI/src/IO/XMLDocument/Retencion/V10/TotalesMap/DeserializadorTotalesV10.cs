/*
 * Fills the totals of a retention document under the version-1 namespace.
 * deserializarTotalesRetentencion walks the totals nodes and builds a TotalesRetencion with
 * deserializarTotales. It attaches the ImpRetenidos descendants of the current node through
 * DeserializadorTotalesImpuestosRetenidosV10, then stores the totals on the Retencion; no Divisa
 * is set here. Failures are logged and swallowed.
 */
using API.CFDI.src.Retenciones;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Retencion.V10.TotalesMap
{
    public class DeserializadorTotalesV10
    {
        public static String NAME_SPACE_RETENCION_1_0 = "http://www.sat.gob.mx/esquemas/retencionpago/1";
        /// <summary>
        /// Wraps the node being processed in a one-item list, because the retained-tax helper reads
        /// item 0 of the list it receives.
        /// </summary>
        private XmlNodeList _nodoTotales;
        private XmlNodeList _nodoImpuestosRteneidos;

        public void deserializarTotalesRetentencion(XmlNodeList nodoTotales, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                int posicion = 0;

                // Later nodes replace the totals stored by earlier ones, so the Retencion keeps
                // the last.
                foreach (System.Xml.XmlNode subNodepago in nodoTotales)
                {

                    // "." selects the context node, so for a Totales element this is a list
                    // holding just that element.
                    _nodoTotales = subNodepago.SelectNodes(".");

                    TotalesRetencion totales = deserializarTotales(nodoTotales);

                    // Taxes are added before setTotales runs, so the stored totals already contain
                    // them. A null totales makes the helper's add fail inside its own catch, and
                    // setTotales is then called with null.
                    deserializarElementoTotalesImpuestosRetenidos(_nodoTotales, totales);

                    retencion.setTotales(totales);

                    posicion++;
                }

            }
            catch (Exception error)
            {

                LoggerService.LogError("Error en el método: deserializar Totales |" + error.Message, TipoLog.LOG_INFO);
            }

        }

        public TotalesRetencion deserializarTotales(XmlNodeList XTotales)
        {
            TotalesRetencion CPagoTotales = null;
            try
            {
                foreach (XmlElement XComprobante in XTotales)
                {
                    double MontoTotOperacion = 0;
                    double MontoTotGrav= 0;
                    double MontoTotExent = 0;
                    double MontoTotRet = 0;
                    double UtilidadBimestral = 0;
                    double ISRCorrespondiente = 0;

                    // These attribute names start with a lowercase letter; XML names are
                    // case-sensitive, so an attribute spelled MontoTotOperacion does not match.
                    MontoTotOperacion = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "montoTotOperacion");
                    MontoTotGrav = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "montoTotGrav");
                    MontoTotExent= XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "montoTotExent");
                    MontoTotRet = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "montoTotRet");
                    

                    CPagoTotales = new TotalesRetencion();
                    CPagoTotales.setMontoTotOperacion(MontoTotOperacion);
                    CPagoTotales.setMontoTotGrav(MontoTotGrav);
                    CPagoTotales.setMontoTotExent(MontoTotExent);
                    CPagoTotales.setMontoTotRet(MontoTotRet);
                    // UtilidadBimestral and ISRCorrespondiente are never read from the node, so
                    // both are stored as their initial 0.
                    CPagoTotales.setUtilidadBimestral(UtilidadBimestral);
                    CPagoTotales.setISRCorrespondiente(ISRCorrespondiente);

                }
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Totales  | Retencion  V10 | " + error.Message, TipoLog.LOG_INFO);
            }
            return CPagoTotales;
        }

        /// <summary>
        /// Throws ArgumentNullException to the caller when totales is null; otherwise it delegates
        /// to the private retained-tax helper.
        /// </summary>
        public void deserializarElementosTotales(XmlNodeList xmlNodoConcepto, TotalesRetencion totales)
        {
            if (totales == null)
                throw new ArgumentNullException("Agrega un total al menos.");


            deserializarElementoTotalesImpuestosRetenidos(xmlNodoConcepto, totales);

        }

        /// <summary>
        /// Searches all descendants of the first node for ImpRetenidos in the version-1 namespace
        /// and passes the matches to a new DeserializadorTotalesImpuestosRetenidosV10. An empty
        /// list or a first item that is not an element throws, and the error is only logged.
        /// </summary>
        private void deserializarElementoTotalesImpuestosRetenidos(XmlNodeList xmlNodoTotal, TotalesRetencion totales)
        {
            try
            {
                _nodoImpuestosRteneidos = ((XmlElement)xmlNodoTotal[0]).GetElementsByTagName("ImpRetenidos", NAME_SPACE_RETENCION_1_0);

                if (_nodoImpuestosRteneidos.Count > 0)
                {
                    ImpuestosRetenidosMap.DeserializadorTotalesImpuestosRetenidosV10 deserializarTotalesImpuestosRetenidos =
                        new ImpuestosRetenidosMap.DeserializadorTotalesImpuestosRetenidosV10();

                    deserializarTotalesImpuestosRetenidos.nodoTotalesImpuestosRetenidos(_nodoImpuestosRteneidos, totales); ;
                }

            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en encontrar el nodo Impuestos retenidos | Totales | Retencion V10" + error.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
