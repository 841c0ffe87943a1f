/*
 * Reads the address elements of a foreign-trade recipient from an XML node list, builds one
 * Domicilio per element and adds each to the given Destinatario through addDomicilio. For each
 * element, XMLDocumentUtil reads four attributes with its required reader and six with its
 * optional one, and setters copy them into a new Domicilio. Any exception ends the loop and is
 * logged, and the method still returns normally.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;
using CFDI.src.Complementos.Comercio_Exterior;

namespace CFDI.src.IO.XMLDocument.Complementos.ComercioExterior
{
    public class DeserialiarComercioDestinatarioDomicilio
    {
        /// <summary>
        /// Metodo que deserializa el nodo de Domicilio del 
        /// Destinario para comercio exterior
        /// </summary>
        /// <param name="nodoDomicilios"></param>
        /// <param name="destinatario"></param>
        /// <returns></returns>
        public Domicilio nodeDomicilio(XmlNodeList nodoDomicilios, Destinatario destinatario) {
            // Starts as null, so an empty list, or a failure before the first object is built,
            // returns null. Otherwise the caller gets the Domicilio built from the last element
            // reached, and every earlier one is held only by the destinatario.
            Domicilio domicilio = null;
            try
            {
                //Declaración de Variables
                string calle = "";
                string noExterior = "";
                string noInterior = "";
                string colonia = "";
                string localidad = "";
                string referencia = "";
                string municipio = "";
                string estado = "";
                string pais = "";
                string codigoPostal = "";

                //Recorremos el Nodo
                foreach (XmlElement nodo in nodoDomicilios) {
                    //Obtenemos los Atributos del Nodo
                    calle = XMLDocumentUtil.isAttributeRequired(nodo, "Calle");
                    estado = XMLDocumentUtil.isAttributeRequired(nodo, "Estado");
                    pais = XMLDocumentUtil.isAttributeRequired(nodo, "Pais");
                    codigoPostal = XMLDocumentUtil.isAttributeRequired(nodo, "CodigoPostal");
                    noExterior = XMLDocumentUtil.isAttributeOptional(nodo, "NumeroExterior");
                    noInterior = XMLDocumentUtil.isAttributeOptional(nodo, "NumeroInterior");
                    colonia = XMLDocumentUtil.isAttributeOptional(nodo, "Colonia");
                    localidad = XMLDocumentUtil.isAttributeOptional(nodo, "Localidad");
                    referencia = XMLDocumentUtil.isAttributeOptional(nodo, "Referencia");
                    municipio = XMLDocumentUtil.isAttributeOptional(nodo, "Municipio");

                    //Instanciamos Nuevo objeto | Comercio Exterior Domiclio
                    domicilio = new Domicilio();
                    // Each element gets its own Domicilio, so the objects already added to
                    // destinatario are not changed by later passes of the loop.
                    domicilio.setCalle(calle);
                    domicilio.setNumeroExterior(noExterior);
                    domicilio.setNumeroInterior(noInterior);
                    domicilio.setColonia(colonia);
                    domicilio.setLocalidad(localidad);
                    domicilio.setMunicipio(municipio);
                    domicilio.setReferencia(referencia);
                    domicilio.setEstado(estado);
                    domicilio.setPais(pais);
                    domicilio.setCodigoPostal(codigoPostal);

                    //Se agrega el elemento a el array de Destinatario Comercio Exterior
                    destinatario.addDomicilio(domicilio);
                }
            }
            catch (Exception e)
            {
                // An exception partway through leaves the addresses added so far in destinatario
                // and skips the rest. Only the exception's message is logged.
                LoggerService.LogError("Error en Deserializar Descripciones especificas  comercio domicilio| " + e.Message, TipoLog.LOG_INFO);
            }
            return domicilio;
        }
    }
}
