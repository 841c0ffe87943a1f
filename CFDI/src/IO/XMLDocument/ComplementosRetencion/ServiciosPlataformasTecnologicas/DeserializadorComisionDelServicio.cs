/*
 * Builds one ComisionDelServicio from a list of commission elements by reading each element's
 * Importe, Base and Porcentaje attributes into a single object, and logs errors instead of
 * throwing them.
 */
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using XMLDocumentUtil = CFDI.src.Utils.XMLDocumentUtil;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.ServiciosPlataformasTecnologicas
{
    public class DeserializadorComisionDelServicio
    {
        public ComisionDelServicio deserializarComisionDelServicio(XmlNodeList xComision)
        {
            var comision = new ComisionDelServicio();
            try
            {
                // Every element writes into the same object, so with several elements only the
                // last one's values remain; an empty list returns an object with no setter called.
                foreach (XmlElement item in xComision)
                {
                    var Importe = XMLDocumentUtil.isAttributeOptionalDouble(item, "Importe");
                    var Base = XMLDocumentUtil.isAttributeOptionalDouble(item, "Base");
                    var Porcentaje = XMLDocumentUtil.isAttributeOptional(item, "Porcentaje");
                    comision.setPorcentaje(Porcentaje);
                    comision.setImporte(Importe);
                    comision.setBase(Base);
                }
            }
            catch (Exception exc)
            {
                // A node that is not an XmlElement fails the foreach cast and lands here; the
                // object is still returned with whatever was set before the failure.
                LoggerService.LogError("Error en Deserializar ServiciosPlataformasTecnologicas | Servicios | DetallesDelServicio | ComisionDelServicio | " + exc.Message, TipoLog.LOG_INFO);
            }
            return comision;
        }
    }
}
