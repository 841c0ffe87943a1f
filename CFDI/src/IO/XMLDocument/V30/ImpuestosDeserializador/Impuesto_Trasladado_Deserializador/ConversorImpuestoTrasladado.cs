using CFDI.src.Utils;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V30.ImpuestosDeserializador.Impuesto_Trasladado_Deserializador
{
    /// <summary>
    /// Esta clase fue mas generica y rapida que las anteriores, solo utiliza metodos para "Impuesto.
    /// </summary>
    public class ConversorImpuestoTrasladado
    {
        /// <summary>
        /// Extrae los nodos  de trasladado o impuestos  y los sete en el impuesto
        /// </summary>
        /// <param name="NodoImpuestosTrasladado">Extrae los nodos de una lista de nodos</param>
        /// <param name="impuesto">Obtiene los atributos y los setea en el objeto impuesto</param>
        public  void nodoImpuestosTrasladados(XmlNodeList NodoImpuestosTrasladado, ImporteImpuesto impuesto)
        {
            // One transferred tax is added per node; a node that fails yields null and is skipped.
            foreach (XmlNode nodo in NodoImpuestosTrasladado)
            {
                Impuesto trasladado = deserializador(nodo);
                if (trasladado != null)
                    impuesto.addTrasladado(trasladado);
            }
        }
        /// <summary>
        /// Retorna el impuesto trasladado comtempla dos impuestos con impuesto y tasa
        /// </summary>
        /// <param name="XImpuestoTrasladado">Obtine los atributos del nodo XML</param>
        /// <returns>Retorna el objeto impuesto.</returns>
        public Impuesto deserializador(XmlNode XImpuestoTrasladado)
        {
            Impuesto impuesto = null;

            try
            {
                // All three attributes are required; a missing or non-numeric importe or tasa
                // throws here.
                string strimpuesto = XMLDocumentUtil.isAttributeRequired(XImpuestoTrasladado, "impuesto");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(XImpuestoTrasladado, "importe");
                double tasa = XMLDocumentUtil.isAttributeRequiredDouble(XImpuestoTrasladado, "tasa");


                // The tax name and rate go to the constructor, and the amount is set after.
                impuesto = new Impuesto(strimpuesto, tasa);
                impuesto.setImporte(importe);
            }
            catch (Exception e)
            {
                // The error is logged without rethrowing, and the method returns null.
                Common.Loggin.LoggerService.LogError("Error en Deserializar Comprobantes  | Impuestos | Trasladado | V30 | " + e.Message , Common.src.Enum.TipoLog.LOG_INFO);
            }


            return impuesto;
        }
    }
}
