/*
 * Builds a Direccion from a domicilio node list. For each node it reads pais as required and the
 * other fields as optional, wraps municipio, localidad and estado in a Ubicacion and sets the rest
 * on a fresh Direccion. Errors are logged and swallowed, so the caller gets whatever direccion
 * holds at that moment.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V30.DomicilioDeserializador
{
    public class ConversorDomicilio
    {
        public Direccion deserializador(XmlNodeList XComprobante)
        {
            Direccion direccion = null;
            try
            {
                // Each node replaces direccion with a new object, so the last node wins; an empty
                // list returns null.
                foreach (XmlElement nodoDomicilio in XComprobante)
                {
                    
                    // Only pais is required here, whereas the fiscal-address converter also
                    // requires calle, municipio, estado and codigoPostal.
                    string pais = XMLDocumentUtil.isAttributeRequired(nodoDomicilio, "pais");
                    string numeroExterior = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "noExterior");
                    string numeroInterior = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "noInterior");
                    string colonia = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "colonia");
                    string localidad = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "localidad");
                    string referencia = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "referencia");
                    string calle = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "calle");
                    string municipio = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "municipio");
                    string estado = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "estado");
                    string codigoPostal = XMLDocumentUtil.isAttributeOptional(nodoDomicilio, "codigoPostal");
                

                    Ubicacion ubicacion = new Ubicacion(municipio,localidad,estado);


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
                LoggerService.LogError("Error en Deserializar Comprobantes  | Domicilio| V30 | " + ex.Message, TipoLog.LOG_INFO);

            }
            // If the second of two nodes fails during its reads, the first node's Direccion is
            // returned, because the reassignment comes after all reads. A failure on the first
            // node returns null.
            return direccion;
        }

    }
}
