/*
 * Turns the ContribucionGubernamental elements that DeserializadorDetallesDelServicio finds under
 * a service detail into one ContribucionGubernamental object.
 */
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using XMLDocumentUtil = CFDI.src.Utils.XMLDocumentUtil;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.ServiciosPlataformasTecnologicas
{
    public class DeserializadorContribucionGubernamental
    {
        /// <summary>
        /// Each matching element overwrites the same object, so only the last element's amount and
        /// entity are kept. An empty list yields an object with nothing set.
        /// </summary>
        public ContribucionGubernamental deserializarContribucionGubernamental(XmlNodeList xContribucionGubernamental)
        {
            var contribucionGubernamental = new ContribucionGubernamental();
            // An exception stops the loop, but the object is still returned, keeping whatever
            // values earlier elements set.
            try
            {
                foreach (XmlElement item in xContribucionGubernamental)
                {
                    // Both attributes are read before either setter runs, so a failure reading
                    // EntidadDondePagaLaContribucion also leaves this element's ImpContrib unset.
                    var ImpContrib = XMLDocumentUtil.isAttributeOptionalDouble(item, "ImpContrib");
                    var EntidadDondePagaLaContribucion = XMLDocumentUtil.isAttributeOptional(item, "EntidadDondePagaLaContribucion");
                    contribucionGubernamental.setImpContrib(ImpContrib);
                    contribucionGubernamental.setEntidadDondePagaLaContribucion(EntidadDondePagaLaContribucion);
                }
            }
            catch (Exception exc)
            {
                // The error is logged and not rethrown, so DeserializadorDetallesDelServicio still
                // receives this object and sets it on the detail.
                LoggerService.LogError("Error en Deserializar ServiciosPlataformasTecnologicas | Servicios | DetallesDelServicio | ContribucionGubernamental | " + exc.Message, TipoLog.LOG_INFO);
            }
            return contribucionGubernamental;
        }
    }
}
