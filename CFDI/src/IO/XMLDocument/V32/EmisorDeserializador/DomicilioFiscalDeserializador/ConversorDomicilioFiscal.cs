/*
 * Reads an issuer's fiscal address from a node list into a Direccion, using the same flow as the
 * other address converter: build one per element and keep the last. Here calle, municipio, estado,
 * pais and codigoPostal go through the required-attribute helper, and the other five go through
 * the optional one. Failures are logged, not thrown, so callers must handle a null result.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32.EmisorDeserializador.DomicilioFiscalDeserializador
{
    public class ConversorDomicilioFiscal
    {
        /// <summary>
        /// An empty list gives null, and several elements give the last one's address. An exception
        /// on a later element leaves the earlier element's address as the result.
        /// </summary>
        public Direccion deserializador(XmlNodeList XDocimicilioFiscal)
        {
            Direccion DomicilioFiscal = null;
            try
            {
                // A node that is not an XmlElement fails the foreach cast and ends up in the
                // catch.
                foreach (XmlElement xDomicilioFiscal in XDocimicilioFiscal)
                {
                    string calle = XMLDocumentUtil.isAttributeRequired(xDomicilioFiscal, "calle");
                    string municipio = XMLDocumentUtil.isAttributeRequired(xDomicilioFiscal, "municipio");
                    string estado = XMLDocumentUtil.isAttributeRequired(xDomicilioFiscal, "estado");
                    string pais = XMLDocumentUtil.isAttributeRequired(xDomicilioFiscal, "pais");
                    string codigoPostal = XMLDocumentUtil.isAttributeRequired(xDomicilioFiscal, "codigoPostal");
                    string noExterior = XMLDocumentUtil.isAttributeOptional(xDomicilioFiscal, "noExterior");
                    string noInterior = XMLDocumentUtil.isAttributeOptional(xDomicilioFiscal, "noInterior");
                    string colonia = XMLDocumentUtil.isAttributeOptional(xDomicilioFiscal, "colonia");
                    string localidad = XMLDocumentUtil.isAttributeOptional(xDomicilioFiscal, "localidad");
                    string referencia = XMLDocumentUtil.isAttributeOptional(xDomicilioFiscal, "referencia");
                    // Ubicacion takes municipio, localidad and estado in that order, the same
                    // order the other address converter uses.
                    Ubicacion ubicacion = new Ubicacion(municipio, localidad, estado);
                    DomicilioFiscal = new Direccion();
                    DomicilioFiscal.setCalle(calle);
                    DomicilioFiscal.setColonia(colonia);
                    DomicilioFiscal.setReferencia(referencia);
                    DomicilioFiscal.setNumeroExterior(noExterior);
                    DomicilioFiscal.setNumeroInterior(noInterior);
                    DomicilioFiscal.setCodigoPostal(codigoPostal);
                    DomicilioFiscal.setUbicacion(ubicacion);
                }
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en Deserializar Comprobantes | Emisor | DomicioFiscal| V32 | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return DomicilioFiscal;
        }
    }
}
