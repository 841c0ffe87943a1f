/*
 * Turns each local transferred-tax element of an XML node list into an Impuesto and adds it to an
 * ImporteImpuesto through addTrasladado. The list walker passes every node to deserializar.
 * deserializar reads ImpLocTrasladado, TasadeTraslado and Importe, builds the Impuesto with a new
 * Concepto and the rate, and then sets the amount.
 */
using System;
using Common.Loggin;
using Common.src.Enum;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Complementos.ImpuestoLocalMap.ImpuestoTrasladadoMap
{
    public class DeserializadorImpuestoTrasladado
    {   
        /// <summary>
        /// Método que Deserialializa los Nodos de Impuestos Locales Trasladados
        /// </summary>
        /// <param name="NodoTrasladadoLocales"></param>
        /// <param name="importeImpuesto"></param>
        public void nodeImpuestoLocalRetenido(XmlNodeList NodoTrasladadoLocales, ImporteImpuesto importeImpuesto) {
            foreach (XmlNode nodo in NodoTrasladadoLocales)
            {
                // A null from deserializar, returned when reading failed, is still passed to
                // addTrasladado.
                Impuesto rangoMontoLocal = deserializar(nodo);
                importeImpuesto.addTrasladado(rangoMontoLocal);
            }
        }

        /// <summary>
        /// Método que Deserializa los Impuestos Estatales Trasladados
        /// </summary>
        /// <param name="XImpuestoTrasladado"></param>
        /// <returns></returns>
        public Impuesto deserializar(XmlNode XImpuestoTrasladado)
        {
            Impuesto impuestoTrasladado = null;
            try
            {
                string impLocRetenido = XMLDocumentUtil.isAttributeRequired(XImpuestoTrasladado, "ImpLocTrasladado");
                double tasadeTraslado = XMLDocumentUtil.isAttributeRequiredDouble(XImpuestoTrasladado, "TasadeTraslado");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(XImpuestoTrasladado, "Importe");

                impuestoTrasladado = new Impuesto(impLocRetenido, new Concepto(), tasadeTraslado);
                impuestoTrasladado.setImporte(importe);
            }
            catch (Exception e) {
                // The failure is logged, not rethrown, so the method returns null to the loop
                // above.
                LoggerService.LogError("Error en Deserializar Complemento | ImpuestoLocal | Trasladado | " + e.Message, TipoLog.LOG_INFO);
            }

            return impuestoTrasladado;
        }
    }
}
