/*
 * Maps the transferred-tax elements of a service detail onto one ImpuestosTrasladadosdelServicio,
 * reading Impuesto, TasaCuota, Importe, Base and TipoFactor from each element and logging errors
 * instead of throwing them.
 */
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using XMLDocumentUtil = CFDI.src.Utils.XMLDocumentUtil;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.ServiciosPlataformasTecnologicas
{
    public class DeserializadorImpuestosTrasladadosdelServicio
    {
        public ImpuestosTrasladadosdelServicio deserializarImpuestosTrasladadosdelServicio(XmlNodeList xImpuestosTrasladadosdelServicio)
        {
            var ImpuestosTrasladadosdelServicio = new ImpuestosTrasladadosdelServicio();
            try
            {
                // Each element overwrites the same object, so the values returned are the last
                // element's. An empty list returns an object with no setter called.
                foreach (XmlElement item in xImpuestosTrasladadosdelServicio)
                {
                    // Impuesto is read directly from the element rather than through
                    // XMLDocumentUtil; XmlElement.GetAttribute returns an empty string when the
                    // attribute is absent.
                    var Impuesto = item.GetAttribute("Impuesto");
                    // The attribute named TasaCuota is the value stored through setTasaOCuota.
                    var TasaOCuota = XMLDocumentUtil.isAttributeOptionalDouble(item, "TasaCuota");
                    var Importe = XMLDocumentUtil.isAttributeOptionalDouble(item, "Importe");
                    var Base = XMLDocumentUtil.isAttributeOptionalDouble(item, "Base");
                    var TipoFactor = XMLDocumentUtil.isAttributeOptional(item, "TipoFactor");
                    ImpuestosTrasladadosdelServicio.setTasaOCuota(TasaOCuota);
                    ImpuestosTrasladadosdelServicio.setImporte(Importe);
                    ImpuestosTrasladadosdelServicio.setTipoFactor(TipoFactor);
                    ImpuestosTrasladadosdelServicio.setBase(Base);
                    ImpuestosTrasladadosdelServicio.setImpuesto(Impuesto);
                }
            }
            catch (Exception exc)
            {
                LoggerService.LogError("Error en Deserializar ServiciosPlataformasTecnologicas | Servicios | DetallesDelServicio | ImpuestosTrasladadosdelServicio | " + exc.Message, TipoLog.LOG_INFO);
            }
            return ImpuestosTrasladadosdelServicio;
        }
    }
}
