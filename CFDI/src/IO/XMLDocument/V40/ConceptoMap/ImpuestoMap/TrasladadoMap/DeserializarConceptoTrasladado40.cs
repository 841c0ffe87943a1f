/*
 * Turns each transferred-tax node of a CFDI 4.0 concept into an Impuesto and adds it to the
 * concepto, skipping nodes that fail to parse.
 */
using System;
using System.Xml;
using Common.Loggin;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.ImpuestoMap.TrasladadoMap
{
    public class DeserializarConceptoTrasladado40
    {
        Impuesto _impuesto;

        /// <summary>
        /// Metodo para extraer los nodos Trasladados
        /// </summary>
        /// <param name="nodoConceptoImpuestoTraslados">XMLNodeList</param>
        /// <param name="concepto">Concepto</param>
        public void nodoTrasladados(XmlNodeList nodoConceptoImpuestoTraslados, Concepto concepto)
        {
            try
            {
                // A failing node does not stop the loop. With three nodes where the second lacks
                // Base, the first and third are added.
                foreach (XmlNode nodo in nodoConceptoImpuestoTraslados)
                {
                    // On a parse error deserializador logs and returns null, and nothing is
                    // added.
                    Impuesto trasladados = deserializador(nodo,concepto);
                    if (trasladados != null)
                        concepto.addTrasladado(trasladados);
                }
            }
            catch (Exception)
            {
                // Only exceptions from addTrasladado or the enumeration reach here, since
                // deserializador catches its own; they propagate to the caller.
                throw;
            }

        }

        /// <summary>
        /// Metodod para extraer atributos Trasladados dentro de Concpeto | Impuestos
        /// </summary>
        /// <param name="XTrasladado">XMLNodoList</param>
        /// <param name="concepto">Tipo concepto</param>
        /// <returns>Retornar _impuesto</returns>
        public Impuesto deserializador(XmlNode XTrasladado, Concepto concepto)
        {
            try
            {
                double tasaOCuota = 0;
                double importe = 0;

                // Base, Impuesto and TipoFactor are required; a missing one throws and sends this
                // node to the catch.
                double @base = XMLDocumentUtil.isAttributeRequiredDouble(XTrasladado, "Base");
                String impuesto = XMLDocumentUtil.isAttributeRequired(XTrasladado, "Impuesto");
                String TipoFactor = XMLDocumentUtil.isAttributeRequired(XTrasladado, "TipoFactor");
                // TasaOCuota and Importe are read as optional, unlike in the retained-tax
                // deserializer, where both are required.
                tasaOCuota = XMLDocumentUtil.isAttributeOptionalDouble(XTrasladado, "TasaOCuota");
                importe = XMLDocumentUtil.isAttributeOptionalDouble(XTrasladado, "Importe");

                this._impuesto = new Impuesto(impuesto, concepto, tasaOCuota);
                this._impuesto.setBase(@base);
                this._impuesto.setTipoFactor(TipoFactor);
                this._impuesto.setImporte(importe);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Concepto | Impuestos | Trasladado | V40 | " + e.Message);
                // The field is cleared so that a failed node returns null, not the previous node's
                // Impuesto.
                this._impuesto = null;
            }
            return _impuesto;
        }
    }
}
