/*
 * Builds a CartaPorteCFDI from Carta Porte 2.0 XML nodes. mapCartaPorte sets the root attributes,
 * then hands each Ubicacion, Mercancias and TiposFigura element to its private mapper and adds the
 * result to the object. mapUbicacion also reads Domicilio children, and mapMercancias reads each
 * Mercancia. Child lookups use GetElementsByTagName with the CartaPorte20 namespace, which
 * searches all descendants by exact local name, so elements of another namespace are never read.
 * No step catches exceptions, so one failing attribute discards the whole result.
 */
using System;
using System.Xml;
using CFDI.src.Utils;
using CFDI.src.Complementos.Carta_Porte;

namespace CFDI.src.IO.XMLDocument.Complementos.Carta_Porte
{
    /// <summary>
    /// Reads the Carta Porte 2.0 complement: its attributes, every Ubicacion with its Domicilio,
    /// the Mercancias with each Mercancia, and each TiposFigura. A missing required attribute
    /// throws to the caller.
    /// </summary>
    public class DeserializarCartaPorte
    {
        /// <summary>
        /// Must equal the namespace URI of the document's elements. A file that declares a
        /// different Carta Porte namespace yields no Ubicacion, Mercancias or TiposFigura.
        /// </summary>
        public const string NAME_SPACE_CARTA_PORTE_2_0 = "http://www.sat.gob.mx/CartaPorte20";

        public CartaPorteCFDI mapCartaPorte(XmlNodeList nodoCartaPorte)
        {
            CartaPorteCFDI cartaPorte = new CartaPorteCFDI();
            // Each item is cast to XmlElement, so the list must hold only elements. With an empty
            // list the loop never runs and an empty CartaPorteCFDI comes back.
            foreach (XmlElement nodo in nodoCartaPorte)
            {
                // With several nodes, these setters run again and the last node's attributes win.
                // The add calls below keep appending, so the lists collect the children of every
                // node.
                cartaPorte.setVersion(XMLDocumentUtil.isAttributeRequired(nodo, "Version"));
                cartaPorte.setTranspInternac(XMLDocumentUtil.isAttributeRequired(nodo, "TranspInternac"));
                cartaPorte.setEntradaSalidaMerc(XMLDocumentUtil.isAttributeOptional(nodo, "EntradaSalidaMerc"));
                cartaPorte.setPaisOrigenDestino(XMLDocumentUtil.isAttributeOptional(nodo, "PaisOrigenDestino"));
                cartaPorte.setViaEntradaSalida(XMLDocumentUtil.isAttributeOptional(nodo, "ViaEntradaSalida"));
                cartaPorte.setTotalDistRec(XMLDocumentUtil.isAttributeOptionalDouble(nodo, "TotalDistRec"));

                // Searches all descendants, not just direct children, so every Ubicacion under
                // this node is added in document order.
                foreach (XmlElement xUbicacion in nodo.GetElementsByTagName("Ubicacion", NAME_SPACE_CARTA_PORTE_2_0))
                {
                    cartaPorte.addUbicaciones(mapUbicacion(xUbicacion));
                }
                // Matches the exact name Mercancias; the inner Mercancia elements are read by
                // mapMercancias, not here.
                foreach (XmlElement xMercancias in nodo.GetElementsByTagName("Mercancias", NAME_SPACE_CARTA_PORTE_2_0))
                {
                    cartaPorte.addMercancias(mapMercancias(xMercancias));
                }
                // Found at any depth below the root, so no element wrapped around TiposFigura has
                // to be read first.
                foreach (XmlElement xTiposFigura in nodo.GetElementsByTagName("TiposFigura", NAME_SPACE_CARTA_PORTE_2_0))
                {
                    cartaPorte.addTiposFigura(mapTiposFigura(xTiposFigura));
                }
            }
            // The caller gets the object even when no child elements were found.
            return cartaPorte;
        }

        /// <summary>
        /// Reads one Ubicacion. A missing TipoUbicacion, RFCRemitenteDestinatario or
        /// FechaHoraSalidaLlegada aborts it before any Domicilio is read.
        /// </summary>
        private CartaPorteUbicacionCFDI mapUbicacion(XmlElement xUbicacion)
        {
            CartaPorteUbicacionCFDI ubicacion = new CartaPorteUbicacionCFDI();
            ubicacion.setTipoUbicacion(XMLDocumentUtil.isAttributeRequired(xUbicacion, "TipoUbicacion"));
            ubicacion.setIDUbicacion(XMLDocumentUtil.isAttributeOptional(xUbicacion, "IDUbicacion"));
            ubicacion.setRFCRemitenteDestinatario(XMLDocumentUtil.isAttributeRequired(xUbicacion, "RFCRemitenteDestinatario"));
            ubicacion.setNombreRemitenteDestinatario(XMLDocumentUtil.isAttributeOptional(xUbicacion, "NombreRemitenteDestinatario"));
            ubicacion.setNumRegIdTrib(XMLDocumentUtil.isAttributeOptional(xUbicacion, "NumRegIdTrib"));
            ubicacion.setResidenciaFiscal(XMLDocumentUtil.isAttributeOptional(xUbicacion, "ResidenciaFiscal"));
            ubicacion.setNumEstacion(XMLDocumentUtil.isAttributeOptional(xUbicacion, "NumEstacion"));
            ubicacion.setNombreEstacion(XMLDocumentUtil.isAttributeOptional(xUbicacion, "NombreEstacion"));
            ubicacion.setNavegacionTrafico(XMLDocumentUtil.isAttributeOptional(xUbicacion, "NavegacionTrafico"));
            ubicacion.setFechaHoraSalidaLlegada(XMLDocumentUtil.isAttributeRequired(xUbicacion, "FechaHoraSalidaLlegada"));
            ubicacion.setTipoEstacion(XMLDocumentUtil.isAttributeOptional(xUbicacion, "TipoEstacion"));
            ubicacion.setDistanciaRecorrida(XMLDocumentUtil.isAttributeOptionalDouble(xUbicacion, "DistanciaRecorrida"));
            // The search starts from this Ubicacion, so only its own Domicilio descendants are
            // attached. A Ubicacion without one is returned with none.
            foreach (XmlElement xDomicilio in xUbicacion.GetElementsByTagName("Domicilio", NAME_SPACE_CARTA_PORTE_2_0))
            {
                CartaPorteUbicacionDomicilioCFDI domicilio = new CartaPorteUbicacionDomicilioCFDI();
                domicilio.setCalle(XMLDocumentUtil.isAttributeOptional(xDomicilio, "Calle"));
                domicilio.setNumeroExterior(XMLDocumentUtil.isAttributeOptional(xDomicilio, "NumeroExterior"));
                domicilio.setNumeroInterior(XMLDocumentUtil.isAttributeOptional(xDomicilio, "NumeroInterior"));
                domicilio.setColonia(XMLDocumentUtil.isAttributeOptional(xDomicilio, "Colonia"));
                domicilio.setLocalidad(XMLDocumentUtil.isAttributeOptional(xDomicilio, "Localidad"));
                domicilio.setReferencia(XMLDocumentUtil.isAttributeOptional(xDomicilio, "Referencia"));
                domicilio.setMunicipio(XMLDocumentUtil.isAttributeOptional(xDomicilio, "Municipio"));
                // Estado, Pais and CodigoPostal are the required ones here. If one is missing, the
                // Domicilio objects already read for this Ubicacion are lost too, because the
                // exception leaves the method.
                domicilio.setEstado(XMLDocumentUtil.isAttributeRequired(xDomicilio, "Estado"));
                domicilio.setPais(XMLDocumentUtil.isAttributeRequired(xDomicilio, "Pais"));
                domicilio.setCodigoPostal(XMLDocumentUtil.isAttributeRequired(xDomicilio, "CodigoPostal"));
                ubicacion.addDomicilio(domicilio);
            }
            return ubicacion;
        }

        private CartaPorteMercanciasCFDI mapMercancias(XmlElement xMercancias)
        {
            CartaPorteMercanciasCFDI mercancias = new CartaPorteMercanciasCFDI();
            // PesoBrutoTotal is required and read as a double, while NumTotalMercancias is
            // required but kept as text.
            mercancias.setPesoBrutoTotal(XMLDocumentUtil.isAttributeRequiredDouble(xMercancias, "PesoBrutoTotal"));
            mercancias.setUnidadPeso(XMLDocumentUtil.isAttributeRequired(xMercancias, "UnidadPeso"));
            mercancias.setPesoNetoTotal(XMLDocumentUtil.isAttributeOptionalDouble(xMercancias, "PesoNetoTotal"));
            mercancias.setNumTotalMercancias(XMLDocumentUtil.isAttributeRequired(xMercancias, "NumTotalMercancias"));
            mercancias.setCargoPorTasacion(XMLDocumentUtil.isAttributeOptional(xMercancias, "CargoPorTasacion"));
            // The exact-name match leaves out the Mercancias wrapper itself, so each item is one
            // Mercancia, in document order.
            foreach (XmlElement xMercancia in xMercancias.GetElementsByTagName("Mercancia", NAME_SPACE_CARTA_PORTE_2_0))
            {
                CartaPorteMercanciasMercanciaCFDI mercancia = new CartaPorteMercanciasMercanciaCFDI();
                mercancia.setBienesTransp(XMLDocumentUtil.isAttributeRequired(xMercancia, "BienesTransp"));
                mercancia.setClaveSTCC(XMLDocumentUtil.isAttributeOptional(xMercancia, "ClaveSTCC"));
                mercancia.setDescripcion(XMLDocumentUtil.isAttributeRequired(xMercancia, "Descripcion"));
                mercancia.setCantidad(XMLDocumentUtil.isAttributeRequiredDouble(xMercancia, "Cantidad"));
                mercancia.setClaveUnidad(XMLDocumentUtil.isAttributeRequired(xMercancia, "ClaveUnidad"));
                mercancia.setUnidad(XMLDocumentUtil.isAttributeOptional(xMercancia, "Unidad"));
                mercancia.setDimensiones(XMLDocumentUtil.isAttributeOptional(xMercancia, "Dimensiones"));
                mercancia.setMaterialPeligroso(XMLDocumentUtil.isAttributeOptional(xMercancia, "MaterialPeligroso"));
                mercancia.setCveMaterialPeligroso(XMLDocumentUtil.isAttributeOptional(xMercancia, "CveMaterialPeligroso"));
                mercancia.setEmbalaje(XMLDocumentUtil.isAttributeOptional(xMercancia, "Embalaje"));
                mercancia.setDescripEmbalaje(XMLDocumentUtil.isAttributeOptional(xMercancia, "DescripEmbalaje"));
                // PesoEnKg and Cantidad are the required numeric attributes of each item;
                // ValorMercancia is read as optional text.
                mercancia.setPesoEnKg(XMLDocumentUtil.isAttributeRequiredDouble(xMercancia, "PesoEnKg"));
                mercancia.setValorMercancia(XMLDocumentUtil.isAttributeOptional(xMercancia, "ValorMercancia"));
                mercancia.setMoneda(XMLDocumentUtil.isAttributeOptional(xMercancia, "Moneda"));
                mercancia.setFraccionArancelaria(XMLDocumentUtil.isAttributeOptional(xMercancia, "FraccionArancelaria"));
                mercancia.setUUIDComercioExt(XMLDocumentUtil.isAttributeOptional(xMercancia, "UUIDComercioExt"));
                mercancias.addMercancia(mercancia);
            }
            return mercancias;
        }

        /// <summary>
        /// Maps one TiposFigura element. Only TipoFigura is required; the other attributes are
        /// optional and read as text.
        /// </summary>
        private CartaPorteFiguraTransporteTiposFiguraCFDI mapTiposFigura(XmlElement xTiposFigura)
        {
            CartaPorteFiguraTransporteTiposFiguraCFDI tipoFigura = new CartaPorteFiguraTransporteTiposFiguraCFDI();
            tipoFigura.setTipoFigura(XMLDocumentUtil.isAttributeRequired(xTiposFigura, "TipoFigura"));
            tipoFigura.setRFCFigura(XMLDocumentUtil.isAttributeOptional(xTiposFigura, "RFCFigura"));
            tipoFigura.setNumLicencia(XMLDocumentUtil.isAttributeOptional(xTiposFigura, "NumLicencia"));
            tipoFigura.setNombreFigura(XMLDocumentUtil.isAttributeOptional(xTiposFigura, "NombreFigura"));
            tipoFigura.setNumRegIdTribFigura(XMLDocumentUtil.isAttributeOptional(xTiposFigura, "NumRegIdTribFigura"));
            tipoFigura.setResidenciaFiscalFigura(XMLDocumentUtil.isAttributeOptional(xTiposFigura, "ResidenciaFiscalFigura"));
            return tipoFigura;
        }
    }
}
