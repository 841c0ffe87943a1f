using System;
using System.Xml;
using Common.Loggin;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.ImpuestoMap.RetenidoMap
{
    /// <summary>
    /// Reads the withheld-tax nodes of a Concepto. The last built Impuesto is kept in a field
    /// across calls.
    /// </summary>
    public class DeserializadorConceptoRetenido40
    {
        Impuesto _impuesto;

        /// <summary>
        /// Metodo para extraer nodos Retenidos de Concepto | Impuesto
        /// </summary>
        /// <param name="nodoConceptoImpuestoRetenidos"></param>
        /// <param name="concepto"></param>
        public void nodoConceptoRetenido(XmlNodeList nodoConceptoImpuestoRetenidos, Concepto concepto)
        {
            foreach (XmlNode nodo in nodoConceptoImpuestoRetenidos)
            {
                // On failure null is returned and nothing is added to the
                // Concepto.
                Impuesto retenidos = deserializador(nodo,concepto);
                if (retenidos != null)
                    concepto.addRetenido(retenidos);
            }
        }

        /// <summary>
        /// Metodos para extraer atributos de nodos retenido en Concepto | Impuesto
        /// </summary>
        /// <param name="XRetenido"></param>
        /// <param name="concepto"></param>
        /// <returns></returns>
        public Impuesto deserializador(XmlNode XRetenido, Concepto concepto)
        {
            try
            {
                double @base = Convert.ToDouble(XMLDocumentUtil.isAttributeRequired(XRetenido, "Base"));
                String impuesto = XMLDocumentUtil.isAttributeRequired(XRetenido, "Impuesto");
                String TipoFactor = XMLDocumentUtil.isAttributeRequired(XRetenido, "TipoFactor");
                // Both TasaOCuota and Importe are required for withheld taxes, so a missing one
                // aborts this node and falls into the catch.
                double tasaOCuota = XMLDocumentUtil.isAttributeRequiredDouble(XRetenido, "TasaOCuota");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(XRetenido, "Importe");

                this._impuesto = new Impuesto(impuesto, concepto, tasaOCuota);
                this._impuesto.setBase(@base);
                this._impuesto.setTipoFactor(TipoFactor);
                this._impuesto.setImporte(importe);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Concepto | Impuestos | Retenido | V40 | " + e.Message);
                this._impuesto = null;
            }
            return _impuesto;
        }
    }
}
