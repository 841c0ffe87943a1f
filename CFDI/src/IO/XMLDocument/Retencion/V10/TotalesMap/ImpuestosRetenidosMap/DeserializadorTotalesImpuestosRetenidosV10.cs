/*
 * Turns ImpRetenidos nodes into TotalesImpuestoRetenido objects and adds them to a
 * TotalesRetencion, reading BaseRet, Impuesto, montoRet and TipoPagoRet.
 * nodoTotalesImpuestosRetenidos drives deserializador once per node and adds only non-null
 * results. deserializador keeps its work in the _impuesto field, which each call resets before
 * reading.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;
using static System.Convert;

namespace CFDI.src.IO.XMLDocument.Retencion.V10.TotalesMap.ImpuestosRetenidosMap
{
    public class DeserializadorTotalesImpuestosRetenidosV10
    {
        /// <summary>
        /// Shared by every call on one instance; each deserializador call replaces it, and its
        /// value at the end of the call is the return value.
        /// </summary>
        private TotalesImpuestoRetenido _impuesto;

        /// <summary>
        /// deserializador clears its field first, so a node that fails to parse returns null and
        /// is not added.
        /// </summary>
        public void nodoTotalesImpuestosRetenidos(XmlNodeList nodoConceptoImpuestoRetenidos, TotalesRetencion totales)
        {
            foreach (XmlNode subNodoImpuestoRetenidos in nodoConceptoImpuestoRetenidos)
            {
                TotalesImpuestoRetenido irt = deserializador(subNodoImpuestoRetenidos, totales);
                if (irt != null)
                    totales.addImpuestosRetenido(irt);
            }
        }



        /// <summary>
        ///  Deserializa cada impuesto retenido.
        /// </summary>
        /// <param name="XRetenido"></param>
        /// <returns></returns>
        public TotalesImpuestoRetenido deserializador(XmlNode XRetenido, TotalesRetencion totales)
        {

            try
            {
                _impuesto = null;
                double Base= ToDouble(XMLDocumentUtil.isAttributeOptionalDouble(XRetenido, "BaseRet"));
                // The tax type is read from Impuesto and the amount from montoRet; because XML
                // names are case-sensitive, attributes named ImpuestoRet or MontoRet are not read.
                string impuesto = XMLDocumentUtil.isAttributeOptional(XRetenido, "Impuesto");
                double monto= XMLDocumentUtil.isAttributeOptionalDouble(XRetenido, "montoRet");
                string TipoPagoRet = XMLDocumentUtil.isAttributeOptional(XRetenido, "TipoPagoRet");
 
                 // If a setter below throws, the catch runs with _impuesto already set, so the
                 // partly filled object is returned and added, not null.
                 _impuesto = new TotalesImpuestoRetenido(Base,impuesto,monto,TipoPagoRet,totales);
                _impuesto.setBaseRet(Base);
                _impuesto.setImpuestoRet(impuesto);
                _impuesto.setMontoRet(monto);
                _impuesto.setTipoPagoRet(TipoPagoRet);


            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Totales  | Impuestos | Retenido | V10 | " + error.Message, TipoLog.LOG_INFO);
            }


            return _impuesto;


        }

    }
}
