/*
 * Turns each transferred-tax node into an Impuesto tied to the given concepto and adds it to that
 * concepto. Base, Impuesto and TipoFactor are required. TasaOCuota and Importe are read as
 * optional values.
 */
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;
using CFDI.src;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.Impuesto.TrasladadoMap
{
    public class DeserializarConceptoTrasladado
    {
        /// <summary>
        /// Kept across calls; it is cleared before each node, so a node whose parse fails returns
        /// null and is not added.
        /// </summary>
        private CFDI.src.Impuesto _impuesto;

        public void nodoTrasladados(XmlNodeList nodoConceptoImpuestoTraslados, CFDI.src.Concepto concepto)
        {
            // Parse errors are already caught inside deserializador, so only an exception from
            // addTrasladado can reach this catch, and it goes back to the caller unchanged.
            try
            {
                foreach (XmlNode nodo in nodoConceptoImpuestoTraslados)
                {
                    // A null result means the node failed to parse. It is skipped, and the nodes
                    // after it are still processed.
                    src.Impuesto impuesto = deserializador(nodo, concepto);
                    if (impuesto != null)
                        concepto.addTrasladado(impuesto);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }


        public CFDI.src.Impuesto deserializador(XmlNode XTrasladado, CFDI.src.Concepto concepto)
        {
           
            try
            {
                _impuesto = null;
                double tasaOCuota = 0.0;
                double importe = 0.0;
                double Base = XMLDocumentUtil.isAttributeRequiredDouble(XTrasladado, "Base");
                string Impuesto = XMLDocumentUtil.isAttributeRequired(XTrasladado, "Impuesto");
                string TipoFactor = XMLDocumentUtil.isAttributeRequired(XTrasladado, "TipoFactor");
                tasaOCuota = XMLDocumentUtil.isAttributeOptionalDouble(XTrasladado, "TasaOCuota");
                importe = XMLDocumentUtil.isAttributeOptionalDouble(XTrasladado, "Importe");


                // The rate goes into the constructor, while base, factor type and amount are set
                // afterwards on the new object.
                _impuesto = new CFDI.src.Impuesto(Impuesto, concepto, tasaOCuota);
                _impuesto.setBase(Base);
                _impuesto.setTipoFactor(TipoFactor);
                _impuesto.setImporte(importe);
            }
            catch(Exception e)
            {
                LoggerService.LogError("Error en Deserializar Concepto | Impuestos | Trasladado | V33 | " + e.Message, TipoLog.LOG_INFO);
            }
           // When a required read throws, the field still holds the null set at the start of the
           // try, so the caller sees null.
           return _impuesto;
        }

    }
}
