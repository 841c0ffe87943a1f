/*
 * Turns transferred-tax nodes into Impuesto objects, reading a tasa for each as well as impuesto
 * and importe. nodoImpuestosTrasladados calls deserializador for each node and adds each non-null
 * result through addTrasladado. A failing node is logged and skipped without stopping the loop.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.ImpuestosDeserializador.Impuesto_Trasladado_Deserializador
{
    public class ConversorImpuestoTrasladado
    {
        public void nodoImpuestosTrasladados(XmlNodeList NodoImpuestosTrasladado, ImporteImpuesto impuesto)
        {
            foreach (XmlNode xmlNode in NodoImpuestosTrasladado)
            {
                // A node that fails to parse yields null here and is skipped.
                Impuesto impuestoTrasladado = deserializador(xmlNode);
                if (impuestoTrasladado != null)
                    impuesto.addTrasladado(impuestoTrasladado);
            }
        }

        public Impuesto deserializador(XmlNode XImpuestoTrasladado)
        {
            Impuesto impuestoTrasladado = null;
            try
            {
                var impuesto = XMLDocumentUtil.isAttributeRequired(XImpuestoTrasladado, "impuesto");
                var importe = XMLDocumentUtil.isAttributeRequiredDouble(XImpuestoTrasladado, "importe");
                // All three reads come before anything is built, so if the tasa read throws, no
                // Impuesto is made for this node even when impuesto and importe were read.
                var tasa = XMLDocumentUtil.isAttributeRequiredDouble(XImpuestoTrasladado, "tasa");
                // The rate goes in through the constructor and the amount through setImporte.
                impuestoTrasladado = new Impuesto(impuesto, tasa);
                impuestoTrasladado.setImporte(importe);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Impuestos | Trasladado | V32 | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return impuestoTrasladado;
        }
    }
}
