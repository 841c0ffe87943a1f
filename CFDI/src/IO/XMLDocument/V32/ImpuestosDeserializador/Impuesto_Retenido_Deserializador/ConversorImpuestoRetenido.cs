/*
 * Turns retained-tax nodes into Impuesto objects and adds them to an ImporteImpuesto.
 * nodoImpuestosRetenidos runs the loop and calls deserializador for each node. A node that fails
 * is logged and left out, so the remaining nodes are still added.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.ImpuestosDeserializador.Impuesto_Retenido_Deserializador
{
    public class ConversorImpuestoRetenido
    {
        public void nodoImpuestosRetenidos(XmlNodeList NodoImpuestosRetenido, ImporteImpuesto impuesto)
        {
            foreach (XmlNode xmlNode in NodoImpuestosRetenido)
            {
                // A node that fails to parse yields null here and is skipped.
                Impuesto impuestoRetenido = deserializador(xmlNode);
                if (impuestoRetenido != null)
                    impuesto.addRetenido(impuestoRetenido);
            }
        }

        public Impuesto deserializador(XmlNode XComprobante)
        {
            Impuesto impuestoRetenido = null;
            try
            {
                var impuesto = XMLDocumentUtil.isAttributeRequired(XComprobante, "impuesto");
                var importe = XMLDocumentUtil.isAttributeRequiredDouble(XComprobante, "importe");
                // No rate attribute is read for retained taxes, so the Impuesto is built with rate
                // 0, and the amount read above is set afterwards.
                impuestoRetenido = new Impuesto(impuesto, 0);
                impuestoRetenido.setImporte(importe);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Impuestos | Retenido | V32 | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return impuestoRetenido;
        }
    }
}
