/*
 * Turns each local withheld-tax element of an XML node list into an Impuesto and adds it to an
 * ImporteImpuesto as a withheld amount. nodeImpuestoLocalRetenido walks the list and passes each
 * node to deserializar. deserializar reads the ImpLocRetenido name and the TasadeRetencion and
 * Importe numbers, builds the Impuesto with a new Concepto and the rate, and then sets its amount.
 */
using System;
using Common.Loggin;
using Common.src.Enum;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.Complementos.ImpuestoLocalMap.ImpuestoRetenidoMap
{    
    public class DeserializadorImpuestoRetenido
    {
        /// <summary>
        /// Método que Deserialializa los Nodos de Impuestos Locales
        /// </summary>
        /// <param name="NodoRetencionesLocales"></param>
        /// <param name="importeImpuesto"></param>
        public void nodeImpuestoLocalRetenido(XmlNodeList NodoRetencionesLocales, ImporteImpuesto importeImpuesto)
        {
            foreach (XmlNode nodo in NodoRetencionesLocales)
            {
                // When deserializar catches an exception it returns null, and that null is still
                // passed to addRetenido.
                Impuesto rangoMontoLocal = deserializar(nodo);
                importeImpuesto.addRetenido(rangoMontoLocal);
            }
        }

        /// <summary>
        /// Método que Deserializa los Impuestos Estatales Retenidos
        /// </summary>
        /// <param name="XImpuestoRetenido"></param>
        /// <returns></returns>
        public Impuesto deserializar(XmlNode XImpuestoRetenido)
        {
            Impuesto impuestoRetenido = null;
            try
            {

                //Obtenemos los Atributos del Nodo
                string impLocRetenido = XMLDocumentUtil.isAttributeRequired(XImpuestoRetenido, "ImpLocRetenido");
                double tasadeRetencion = XMLDocumentUtil.isAttributeRequiredDouble(XImpuestoRetenido, "TasadeRetencion");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(XImpuestoRetenido, "Importe");

                impuestoRetenido = new Impuesto(impLocRetenido, new Concepto(), tasadeRetencion);
                impuestoRetenido.setImporte(importe);
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown, so the caller gets null instead of an
                // exception.
                LoggerService.LogError("Error en Deserializar Complemento | ImpuestoLocal | Retenido | "+e.Message, TipoLog.LOG_INFO);
            }
            return impuestoRetenido;            
        }
    }
}
