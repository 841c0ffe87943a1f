/*
 * Fills the totals of a retention document and its retained-tax lines.
 * deserializarTotalesRetentencion walks the totals nodes and builds a TotalesRetencion for each
 * through deserializarTotales. It then attaches the ImpRetenidos descendants through
 * DeserializadorTotalesImpuestosRetenidos and stores a Divisa and the totals on the Retencion.
 * Every failure is logged and swallowed, so the Retencion can be left without totals or currency.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using API.CFDI.src.Retenciones;

namespace CFDI.src.IO.XMLDocument.Retencion.TotalesMap
{
    public class DeserializadorTotales
    {
        public static String NAME_SPACE_RETENCION_2_0 = "http://www.sat.gob.mx/esquemas/retencionpago/2";
        /// <summary>
        /// Holds a one-item list around the node being processed, because the retained-tax helper
        /// takes a list and reads only its item 0.
        /// </summary>
        private XmlNodeList _nodoTotales;
        private XmlNodeList _nodoImpuestosRteneidos;

        public void deserializarTotalesRetentencion(XmlNodeList nodoTotales, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                int posicion = 0;

                // Each node overwrites the Divisa and totals stored by the previous one, so with
                // several nodes the Retencion keeps the last.
                foreach (System.Xml.XmlNode subNodepago in nodoTotales)
                {

                    // The XPath "." selects the context node itself, so for a Totales element this
                    // yields a list whose only item, _nodoTotales[0], is that same element.
                    _nodoTotales = subNodepago.SelectNodes(".");

                    TotalesRetencion totales = deserializarTotales(nodoTotales);

                    // Retained taxes are added before setTotales runs, so the stored totals object
                    // already contains them.
                    deserializarElementoTotalesImpuestosRetenidos(_nodoTotales, totales);

                    // If deserializarTotales returned null, getMontoTotOperacion throws here and
                    // the outer catch logs it, so neither a Divisa nor totals is set. Otherwise
                    // the Divisa receives MontoTotOperacion for both constructor arguments and a
                    // zero discount.
                    Divisa divisa = new Divisa(totales.getMontoTotOperacion(), totales.getMontoTotOperacion());
                    divisa.setDescuento(0);
                    retencion.setDivisa(divisa);

                    retencion.setTotales(totales);

                    posicion++;
                }

            }
            catch (Exception error)
            {

                LoggerService.LogError("Error en el método: Totales |" + error.Message, TipoLog.LOG_INFO);
            }

        }

        /// <summary>
        /// Reads the six amount attributes of each element into a new TotalesRetencion, and the
        /// last element wins. An empty list returns null. On failure the method returns the last
        /// object assigned, which may have only some amounts set.
        /// </summary>
        public TotalesRetencion deserializarTotales(XmlNodeList XTotales)
        {
            TotalesRetencion CPagoTotales = null;
            try
            {
                foreach (XmlElement XComprobante in XTotales)
                {
                    double MontoTotOperacion = 0;
                    double MontoTotGrav = 0;
                    double MontoTotExent = 0;
                    double MontoTotRet = 0;
                    double UtilidadBimestral = 0;
                    double ISRCorrespondiente = 0;
                                        
                    MontoTotOperacion = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "MontoTotOperacion");
                    MontoTotGrav = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "MontoTotGrav");
                    MontoTotExent = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "MontoTotExent");
                    MontoTotRet = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "MontoTotRet");
                    UtilidadBimestral = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "UtilidadBimestral");
                    ISRCorrespondiente = XMLDocumentUtil.isAttributeOptionalDouble(XComprobante, "ISRCorrespondiente");

                    CPagoTotales = new TotalesRetencion();
                    CPagoTotales.setMontoTotOperacion(MontoTotOperacion);
                    CPagoTotales.setMontoTotGrav(MontoTotGrav);
                    CPagoTotales.setMontoTotExent(MontoTotExent);
                    CPagoTotales.setMontoTotRet(MontoTotRet);
                    CPagoTotales.setUtilidadBimestral(UtilidadBimestral);
                    CPagoTotales.setISRCorrespondiente(ISRCorrespondiente);                 

                }
            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Totales  | Retencion | " + error.Message, TipoLog.LOG_INFO);
            }
            return CPagoTotales;
        }

        /// <summary>
        /// Adds retained taxes to an existing totals object. Unlike the other methods here, the
        /// null check throws ArgumentNullException straight to the caller instead of logging it.
        /// </summary>
        public void deserializarElementosTotales(XmlNodeList xmlNodoConcepto, TotalesRetencion totales)
        {
            if (totales == null)
                throw new ArgumentNullException("Agrega un total al menos.");


            deserializarElementoTotalesImpuestosRetenidos(xmlNodoConcepto, totales);

        }

        /// <summary>
        /// Looks up ImpRetenidos in the version-2 namespace among all descendants of the list's
        /// first node, and hands every match to a new DeserializadorTotalesImpuestosRetenidos,
        /// which adds them to totales. An empty list makes xmlNodoTotal[0] null; the resulting
        /// exception is only logged.
        /// </summary>
        private void deserializarElementoTotalesImpuestosRetenidos(XmlNodeList xmlNodoTotal, TotalesRetencion totales)
        {
            try
            {
                _nodoImpuestosRteneidos = ((XmlElement)xmlNodoTotal[0]).GetElementsByTagName("ImpRetenidos", NAME_SPACE_RETENCION_2_0);

                if (_nodoImpuestosRteneidos.Count > 0)
                {
                    ImpuestosRetenidosMap.DeserializadorTotalesImpuestosRetenidos deserializarTotalesImpuestosRetenidos =
                        new ImpuestosRetenidosMap.DeserializadorTotalesImpuestosRetenidos();

                    deserializarTotalesImpuestosRetenidos.nodoTotalesImpuestosRetenidos(_nodoImpuestosRteneidos, totales); ;
                }

            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en encontrar el nodo Impuestos retenidos | Totales | Retencion" + error.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
