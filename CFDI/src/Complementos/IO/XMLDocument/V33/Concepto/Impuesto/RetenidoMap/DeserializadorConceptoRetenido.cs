using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;
using CFDI.src;

namespace CFDI.src.Complementos.IO.XMLDocument.V33.Concepto.Impuesto.RetenidoMap
{
    public class DeserializadorConceptoRetenido
    {

        /// <summary>
        /// Shared between calls; it is cleared before each node, so a node whose parse fails
        /// returns null and is not added.
        /// </summary>
        private CFDI.src.Impuesto _impuesto;

        public void nodoConceptoRetenido(XmlNodeList nodoConceptoImpuestoRetenidos, CFDI.src.Concepto concepto)
        {
            
            foreach (XmlNode nodo in nodoConceptoImpuestoRetenidos)
            {
                src.Impuesto impuesto = deserializador(nodo, concepto);
                if (impuesto != null)
                    concepto.addRetenido(impuesto);
            }


        }


        public CFDI.src.Impuesto deserializador(XmlNode XRetenido, CFDI.src.Concepto concepto)
        {
         
            try
            {
                _impuesto = null;
                double Base = Convert.ToDouble(XMLDocumentUtil.isAttributeRequired(XRetenido, "Base"));
                string Impuesto = XMLDocumentUtil.isAttributeRequired(XRetenido, "Impuesto");
                string TipoFactor = XMLDocumentUtil.isAttributeRequired(XRetenido, "TipoFactor");
                // Unlike transferred taxes, rate and amount are both required for retentions, so a
                // missing one logs the error and returns null.
                double tasaOCuota = XMLDocumentUtil.isAttributeRequiredDouble(XRetenido, "TasaOCuota");
                double importe = XMLDocumentUtil.isAttributeRequiredDouble(XRetenido, "Importe");


                _impuesto = new CFDI.src.Impuesto(Impuesto, concepto, tasaOCuota);
                _impuesto.setBase(Base);
                _impuesto.setTipoFactor(TipoFactor);
                _impuesto.setImporte(importe);
            }
            catch(Exception e)
            {
                LoggerService.LogError("Error en Deserializar Concepto | Impuestos | Retenido | V33 | " + e.Message, TipoLog.LOG_INFO);
            }
            return _impuesto;
        }
    }
}
