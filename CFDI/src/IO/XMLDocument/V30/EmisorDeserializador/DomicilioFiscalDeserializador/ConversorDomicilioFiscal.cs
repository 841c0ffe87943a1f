/*
 * Builds the emisor's fiscal Direccion from its node list with the same steps as the plain
 * domicilio converter, but with calle, municipio, estado, pais and codigoPostal all required. Each
 * node yields a new Direccion that replaces the previous one, so the last node wins and an empty
 * list returns null.
 */
using CFDI.src.Utils;
using Common;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V30.EmisorDeserializador.DomicilioFiscalDeserializador
{
    public class ConversorDomicilioFiscal
    {
        public Direccion deserializador(XmlNodeList XDocimicilioFiscal)
        {
            Direccion direccion = null;
            try
            {
                foreach (XmlElement nodoDomicilioF in XDocimicilioFiscal)
                {
                    // Required reads run first, then optional ones, and only then is any object
                    // built. A failing read on a node therefore leaves direccion as the previous
                    // node set it, or null on the first node.
                    string calle = XMLDocumentUtil.isAttributeRequired(nodoDomicilioF, "calle");
                    string municipio = XMLDocumentUtil.isAttributeRequired(nodoDomicilioF, "municipio");
                    string estado = XMLDocumentUtil.isAttributeRequired(nodoDomicilioF, "estado");
                    string pais = XMLDocumentUtil.isAttributeRequired(nodoDomicilioF, "pais");
                    string codigoPostal = XMLDocumentUtil.isAttributeRequired(nodoDomicilioF, "codigoPostal");

                    string numeroExterior = XMLDocumentUtil.isAttributeOptional(nodoDomicilioF, "noExterior");
                    string numeroInterior = XMLDocumentUtil.isAttributeOptional(nodoDomicilioF, "noInterior");
                    string colonia = XMLDocumentUtil.isAttributeOptional(nodoDomicilioF, "colonia");
                    string localidad = XMLDocumentUtil.isAttributeOptional(nodoDomicilioF, "localidad");
                    string referencia = XMLDocumentUtil.isAttributeOptional(nodoDomicilioF, "referencia");

                  
                    Ubicacion ubicacion = new Ubicacion(municipio, localidad, estado);


                    direccion = new Direccion();
                    direccion.setCalle(calle);
                    direccion.setColonia(colonia);
                    direccion.setReferencia(referencia);
                    direccion.setNumeroExterior(numeroExterior);
                    direccion.setNumeroInterior(numeroInterior);
                    direccion.setCodigoPostal(codigoPostal);
                    direccion.setUbicacion(ubicacion);

                }
                
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, unlike in the comprobante converter.
                // The caller must treat null as a failed or empty read.
                LoggerService.LogError("Error en Deserializar Comprobantes | Emisor | DomicioFiscal| V30 | " + ex.Message, TipoLog.LOG_INFO);

            }
            return direccion;
        }

    }
}
