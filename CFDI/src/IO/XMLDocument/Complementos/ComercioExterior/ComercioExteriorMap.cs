/*
 * Fills a ComercioExteriorCFDI from ComercioExterior 1.1 XML in two calls. mapComercioExterior
 * creates the object from the root attributes, and deserializarElementosComercioExterior then adds
 * the child sections to that same object. The first call lets exceptions reach its caller. The
 * second wraps each of its five sections in its own try and logs failures through LoggerService,
 * with the section name in the message. Child lookups use the ComercioExterior11 namespace and
 * GetElementsByTagName, which matches exact local names at any depth below the node.
 */
using System;
using System.Xml;
using Common.Loggin;
using Common.src.Enum;
using CFDI.src.Utils;
using CFDI.src.Complementos;
using CFDI.src.Complementos.Comercio_Exterior;

namespace CFDI.src.IO.XMLDocument.Complementos.ComercioExterior
{
    /// <summary>
    /// Reads the ComercioExterior 1.1 complement: the attributes of its root node first
    /// (mapComercioExterior), then its Emisor, Propietario, Receptor, Destinatario and Mercancias
    /// (deserializarElementosComercioExterior).
    /// </summary>
    public class ComercioExteriorMap
    {
        /// <summary>
        /// Elements in any other namespace are skipped by every lookup in this class, even when the
        /// local name matches.
        /// </summary>
        public const string NAME_SPACE_COMERCIO_EXTERIOR_1_1 = "http://www.sat.gob.mx/ComercioExterior11";

        /// <summary>
        /// With several nodes the last one wins. A missing required attribute throws to the caller.
        /// </summary>
        public ComercioExteriorCFDI mapComercioExterior(XmlNodeList nodoComercioExterior)
        {
            // An empty list returns a new object with no attribute set.
            ComercioExteriorCFDI comercioExterior = new ComercioExteriorCFDI();
            foreach (XmlElement nodo in nodoComercioExterior)
            {
                comercioExterior.setVersion(XMLDocumentUtil.isAttributeRequired(nodo, "Version"));
                comercioExterior.setMotivoTraslado(XMLDocumentUtil.isAttributeOptional(nodo, "MotivoTraslado"));
                comercioExterior.setTipoOperacion(XMLDocumentUtil.isAttributeRequired(nodo, "TipoOperacion"));
                comercioExterior.setClaveDePedimento(XMLDocumentUtil.isAttributeOptional(nodo, "ClaveDePedimento"));
                comercioExterior.setCertificadoOrigen(XMLDocumentUtil.isAttributeOptional(nodo, "CertificadoOrigen"));
                // The XML attribute is NumCertificadoOrigen. The setter's name differs, and only
                // the quoted text decides what is read.
                comercioExterior.setNumeroCertificadoOrigen(XMLDocumentUtil.isAttributeOptional(nodo, "NumCertificadoOrigen"));
                comercioExterior.setNumeroExportadorConfiable(XMLDocumentUtil.isAttributeOptional(nodo, "NumeroExportadorConfiable"));
                comercioExterior.setIncoterm(XMLDocumentUtil.isAttributeOptional(nodo, "Incoterm"));
                comercioExterior.setSubdivision(XMLDocumentUtil.isAttributeOptional(nodo, "Subdivision"));
                comercioExterior.setObservaciones(XMLDocumentUtil.isAttributeOptional(nodo, "Observaciones"));
                // TipoCambioUSD and TotalUSD are the numeric attributes of the root and go through
                // the optional Double reader.
                comercioExterior.setTipoCambioUSD(XMLDocumentUtil.isAttributeOptionalDouble(nodo, "TipoCambioUSD"));
                comercioExterior.setTotalUSD(XMLDocumentUtil.isAttributeOptionalDouble(nodo, "TotalUSD"));
            }
            return comercioExterior;
        }

        /// <summary>
        /// Reads the child nodes below the first ComercioExterior node. Each section logs its own
        /// error, so a bad section does not stop the others.
        /// </summary>
        public void deserializarElementosComercioExterior(XmlNodeList nodoComercioExterior, ComercioExteriorCFDI comercioExterior)
        {
            // Only the first node is used. On an empty list the indexer gives null, so every
            // section below fails on its first lookup and logs an error, five in all, and nothing
            // is thrown to the caller.
            XmlElement elemento = (XmlElement)nodoComercioExterior[0];
            try
            {
                // setEmisor runs once per Emisor node, so with several the last one stays.
                foreach (XmlElement nodo in elemento.GetElementsByTagName("Emisor", NAME_SPACE_COMERCIO_EXTERIOR_1_1))
                {
                    ComercioEmisor emisor = new ComercioEmisor();
                    emisor.setCurp(XMLDocumentUtil.isAttributeOptional(nodo, "Curp"));
                    // Each Domicilio overwrites the same address fields of the emisor, so the last
                    // Domicilio wins. If a required field is missing, setEmisor is never reached
                    // and the emisor from this node is dropped.
                    foreach (XmlElement domicilio in nodo.GetElementsByTagName("Domicilio", NAME_SPACE_COMERCIO_EXTERIOR_1_1))
                    {
                        emisor.setCalle(XMLDocumentUtil.isAttributeRequired(domicilio, "Calle"));
                        emisor.setNumeroExterior(XMLDocumentUtil.isAttributeOptional(domicilio, "NumeroExterior"));
                        emisor.setNumeroInterior(XMLDocumentUtil.isAttributeOptional(domicilio, "NumeroInterior"));
                        emisor.setColonia(XMLDocumentUtil.isAttributeOptional(domicilio, "Colonia"));
                        emisor.setLocalidad(XMLDocumentUtil.isAttributeOptional(domicilio, "Localidad"));
                        emisor.setReferencia(XMLDocumentUtil.isAttributeOptional(domicilio, "Referencia"));
                        emisor.setMunicipio(XMLDocumentUtil.isAttributeOptional(domicilio, "Municipio"));
                        emisor.setEstado(XMLDocumentUtil.isAttributeRequired(domicilio, "Estado"));
                        emisor.setPais(XMLDocumentUtil.isAttributeRequired(domicilio, "Pais"));
                        emisor.setCodigoPostal(XMLDocumentUtil.isAttributeRequired(domicilio, "CodigoPostal"));
                    }
                    comercioExterior.setEmisor(emisor);
                }
            }
            catch (Exception e)
            {
                // e.Message is appended after the section name; the stack trace is not part of the
                // text.
                LoggerService.LogError("Error en Deserializar Complemento | ComercioExterior | Emisor | " + e.Message, TipoLog.LOG_INFO);
            }

            // A failure stops only the rest of its own section. With three Propietario nodes where
            // the second lacks ResidenciaFiscal, the first is already added, and the second and
            // third are not.
            try
            {
                foreach (XmlElement nodo in elemento.GetElementsByTagName("Propietario", NAME_SPACE_COMERCIO_EXTERIOR_1_1))
                {
                    Propietario propietario = new Propietario();
                    propietario.setNumeroRegIdTrib(XMLDocumentUtil.isAttributeRequired(nodo, "NumRegIdTrib"));
                    propietario.setResidenciaFiscal(XMLDocumentUtil.isAttributeRequired(nodo, "ResidenciaFiscal"));
                    comercioExterior.addPropietario(propietario);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | ComercioExterior | Propietario | " + e.Message, TipoLog.LOG_INFO);
            }

            try
            {
                // Follows the Emisor pattern: the last Receptor and the last Domicilio within it
                // are kept. A failure before setReceptor leaves any receptor set by an earlier
                // node in place.
                foreach (XmlElement nodo in elemento.GetElementsByTagName("Receptor", NAME_SPACE_COMERCIO_EXTERIOR_1_1))
                {
                    ComercioReceptor receptor = new ComercioReceptor();
                    receptor.setNumeroRegIdTrib(XMLDocumentUtil.isAttributeOptional(nodo, "NumRegIdTrib"));
                    foreach (XmlElement domicilio in nodo.GetElementsByTagName("Domicilio", NAME_SPACE_COMERCIO_EXTERIOR_1_1))
                    {
                        receptor.setCalle(XMLDocumentUtil.isAttributeRequired(domicilio, "Calle"));
                        receptor.setNumeroExterior(XMLDocumentUtil.isAttributeOptional(domicilio, "NumeroExterior"));
                        receptor.setNumeroInterior(XMLDocumentUtil.isAttributeOptional(domicilio, "NumeroInterior"));
                        receptor.setColonia(XMLDocumentUtil.isAttributeOptional(domicilio, "Colonia"));
                        receptor.setLocalidad(XMLDocumentUtil.isAttributeOptional(domicilio, "Localidad"));
                        receptor.setReferencia(XMLDocumentUtil.isAttributeOptional(domicilio, "Referencia"));
                        receptor.setMunicipio(XMLDocumentUtil.isAttributeOptional(domicilio, "Municipio"));
                        receptor.setEstado(XMLDocumentUtil.isAttributeRequired(domicilio, "Estado"));
                        receptor.setPais(XMLDocumentUtil.isAttributeRequired(domicilio, "Pais"));
                        receptor.setCodigoPostal(XMLDocumentUtil.isAttributeRequired(domicilio, "CodigoPostal"));
                    }
                    comercioExterior.setReceptor(receptor);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | ComercioExterior | Receptor | " + e.Message, TipoLog.LOG_INFO);
            }

            try
            {
                // Destinatarios accumulate through addDestinatario, unlike Emisor and Receptor,
                // which are replaced.
                foreach (XmlElement nodo in elemento.GetElementsByTagName("Destinatario", NAME_SPACE_COMERCIO_EXTERIOR_1_1))
                {
                    Destinatario destinatario = new Destinatario();
                    destinatario.setNumeroRegIdTrib(XMLDocumentUtil.isAttributeOptional(nodo, "NumRegIdTrib"));
                    destinatario.setNombre(XMLDocumentUtil.isAttributeOptional(nodo, "Nombre"));
                    // The Domicilio nodes of this Destinatario are handed, together with the
                    // destinatario, to DeserialiarComercioDestinatarioDomicilio before it is
                    // added. An exception there skips this Destinatario and every later one.
                    new DeserialiarComercioDestinatarioDomicilio().nodeDomicilio(nodo.GetElementsByTagName("Domicilio", NAME_SPACE_COMERCIO_EXTERIOR_1_1), destinatario);
                    comercioExterior.addDestinatario(destinatario);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | ComercioExterior | Destinatario | " + e.Message, TipoLog.LOG_INFO);
            }

            try
            {
                // The exact name leaves out the Mercancias wrapper, so each match is one
                // Mercancia, at any depth below the root node.
                foreach (XmlElement nodo in elemento.GetElementsByTagName("Mercancia", NAME_SPACE_COMERCIO_EXTERIOR_1_1))
                {
                    Mercancia mercancia = new Mercancia();
                    // The attribute read is NoIdentificacion. Like ValorDolares it is required, so
                    // if either is missing this section ends.
                    mercancia.setNumeroIdentificacion(XMLDocumentUtil.isAttributeRequired(nodo, "NoIdentificacion"));
                    mercancia.setFraccionArancelaria(XMLDocumentUtil.isAttributeOptional(nodo, "FraccionArancelaria"));
                    mercancia.setCantidadAduana(XMLDocumentUtil.isAttributeOptionalDouble(nodo, "CantidadAduana"));
                    mercancia.setUnidadAduana(XMLDocumentUtil.isAttributeOptional(nodo, "UnidadAduana"));
                    mercancia.setValorUnitarioAduana(XMLDocumentUtil.isAttributeOptionalDouble(nodo, "ValorUnitarioAduana"));
                    mercancia.setValorDolares(XMLDocumentUtil.isAttributeRequiredDouble(nodo, "ValorDolares"));
                    // DescripcionesEspecificas children go to a separate reader that is given the
                    // mercancia. They are handled before addMercancia, so an exception there also
                    // keeps this mercancia out.
                    new DeserializarComercioMercanciaDescripcionesEspecificas().nodeDescripcion(nodo.GetElementsByTagName("DescripcionesEspecificas", NAME_SPACE_COMERCIO_EXTERIOR_1_1), mercancia);
                    comercioExterior.addMercancia(mercancia);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Complemento | ComercioExterior | Mercancias | " + e.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
