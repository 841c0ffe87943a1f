/*
 * Reads the retained taxes of a comprobante into an ImporteImpuesto. nodoImpuestosRetenidos loops
 * over the nodes, and deserializador builds one Impuesto per node from its impuesto name and
 * importe. A node whose read fails is logged and becomes null, which the loop skips.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V30.ImpuestosDeserializador.Impuesto_Retenido_Deserializador
{
    public class ConversorImpuestoRetenido
    {

        /// <summary>
        /// Each retenido node is deserialized and added in document order; a node that fails to
        /// parse yields null and is skipped.
        /// </summary>
        public void nodoImpuestosRetenidos(XmlNodeList NodoImpuestosRetenido, ImporteImpuesto impuesto)
        {
            // An empty list leaves impuesto unchanged.
            foreach (XmlNode nodo in NodoImpuestosRetenido)
            {
                Impuesto impuestoRetenido = deserializador(nodo);
                if (impuestoRetenido != null)
                    impuesto.addRetenido(impuestoRetenido);
            }
        }
        public Impuesto deserializador(XmlNode XComprobante)
        {
            Impuesto impuestoRetenido = null;
            try
            {
                string impuesto = XMLDocumentUtil.isAttributeRequired(XComprobante, "impuesto");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(XComprobante, "importe");


                // The Impuesto is constructed with 0 as its second argument; the parsed importe is
                // applied afterwards through setImporte.
                impuestoRetenido = new Impuesto(impuesto, 0);
                impuestoRetenido.setImporte(importe);


            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes  | Impuestos | Retenido | V30 | " + ex.Message, TipoLog.LOG_INFO);

            }
            return impuestoRetenido;
        }
    }
}
