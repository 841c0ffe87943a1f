/*
 * Builds one address object from the elements of a node list, making a new Direccion for each
 * element and keeping only the last one built. Each element's attributes are read through
 * XMLDocumentUtil: municipio, localidad and estado go into a Ubicacion, and the rest go onto the
 * Direccion through its setters. Any exception in the loop is caught and logged, and whatever
 * address had been built up to then is returned.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.DomicilioDeserializador
{
    public class ConversorDomicilio
    {
        /// <summary>
        /// An empty list returns null. With two elements, the first address is built and then
        /// replaced, so the caller gets the second; if the second element throws partway through,
        /// the first one's address is returned instead.
        /// </summary>
        public Direccion deserializador(XmlNodeList XComprobante)
        {
            Direccion domicilioExpedicion = null;
            try
            {
                // The foreach casts each node to XmlElement, so a node of any other kind throws
                // InvalidCastException, which the catch below logs.
                foreach (XmlElement xDomicilioExpendicion in XComprobante)
                {
                    string pais = XMLDocumentUtil.isAttributeRequired(xDomicilioExpendicion, "pais");
                    string noExterior = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "noExterior");
                    string noInterior = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "noInterior");
                    string colonia = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "colonia");
                    string localidad = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "localidad");
                    string referencia = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "referencia");
                    string calle = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "calle");
                    string municipio = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "municipio");
                    string estado = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "estado");
                    string codigoPostal = XMLDocumentUtil.isAttributeOptional(xDomicilioExpendicion, "codigoPostal");
                    Ubicacion ubicacion = new Ubicacion(municipio, localidad, estado);
                    domicilioExpedicion = new Direccion();
                    domicilioExpedicion.setCalle(calle);
                    domicilioExpedicion.setColonia(colonia);
                    domicilioExpedicion.setReferencia(referencia);
                    domicilioExpedicion.setNumeroExterior(noExterior);
                    domicilioExpedicion.setNumeroInterior(noInterior);
                    domicilioExpedicion.setCodigoPostal(codigoPostal);
                    domicilioExpedicion.setUbicacion(ubicacion);
                }
            }
            catch (Exception Ex)
            {
                // The exception is logged with TipoLog.LOG_INFO and not rethrown, so control falls
                // through to the return.
                LoggerService.LogError("Error en Deserializar Comprobantes  | Domicilio| V32 | " + Ex.Message, TipoLog.LOG_INFO);
            }

            return domicilioExpedicion;
        }
    }
}
