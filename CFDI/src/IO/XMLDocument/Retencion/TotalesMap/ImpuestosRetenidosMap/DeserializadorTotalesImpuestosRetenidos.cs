/*
 * Converts ImpRetenidos nodes into TotalesImpuestoRetenido objects and adds them to a
 * TotalesRetencion. nodoTotalesImpuestosRetenidos calls deserializador once per node and skips
 * null results. deserializador reads BaseRet, ImpuestoRet, MontoRet and TipoPagoRet and keeps the
 * object it is building in the _impuesto field, which it returns.
 */
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;
using System;
using System.Xml;
using static System.Convert;

namespace CFDI.src.IO.XMLDocument.Retencion.TotalesMap.ImpuestosRetenidosMap
{
    public class DeserializadorTotalesImpuestosRetenidos
    {
        /// <summary>
        /// Per-instance slot, reset at the start of every deserializador call; its value when the
        /// call ends is what the call returns.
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
                TotalesImpuestoRetenido Irt = deserializador(subNodoImpuestoRetenidos, totales);
                if (Irt != null)
                    totales.addImpuestosRetenido(Irt);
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
                double Base= Convert.ToDouble(XMLDocumentUtil.isAttributeOptionalDouble(XRetenido, "BaseRet"));
                string impuesto = XMLDocumentUtil.isAttributeOptional(XRetenido, "ImpuestoRet");
                double monto= XMLDocumentUtil.isAttributeOptionalDouble(XRetenido, "MontoRet");
                string TipoPagoRet = XMLDocumentUtil.isAttributeOptional(XRetenido, "TipoPagoRet");
 
                 // If one of the setters below throws, _impuesto is already assigned when the
                 // catch runs, so the partly set object is returned and added instead of null.
                 _impuesto = new TotalesImpuestoRetenido(Base,impuesto,monto,TipoPagoRet,totales);
                _impuesto.setBaseRet(Base);
                _impuesto.setImpuestoRet(impuesto);
                _impuesto.setMontoRet(monto);
                _impuesto.setTipoPagoRet(TipoPagoRet);


            }
            catch (Exception error)
            {
                LoggerService.LogError("Error en Deserializar Totales  | Impuestos | Retenido | V20 | " + error.Message, TipoLog.LOG_INFO);
            }


            return _impuesto;


        }

    }
}
