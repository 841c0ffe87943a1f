/*
 * Reads the technology platform services retention complement from XML into a
 * ServiciosPlataformasTecnologicas object. mapServiciosPlataformasTecnologicas first copies the
 * top-level attributes of each element: version, Periodicidad, NumServ and seven numeric totals.
 * Later elements overwrite earlier ones. It then calls
 * deserializarElementosServiciosPlataformasTecnologicas, which collects the DetallesDelServicio
 * elements under the first element. It has DeserializadorDetallesDelServicio build a Servicios
 * object from them and attaches that object to the result. Node lists found on the way are kept in
 * fields until Dispose releases them.
 */
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Constants;
using Common.src.Enum;
using System;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.ServiciosPlataformasTecnologicas
{

    public class DeserializadorServiciosPlataformasTecnologicas : IDisposable
    {
        private XmlNodeList _serviciosPlataformasTecnologicas = null;
        private DeserializadorDetallesDelServicio _mapDetallesDelServicio = null;
        private XmlNodeList _nodoDetallesDelServicio = null;
        private XmlNodeList _nodoServicios = null;

        /// <summary>
        /// Always returns the object created here. A null list throws in the foreach and is logged.
        /// An empty list skips the loop and then fails in the child step, which logs on its own.
        /// Either way, the caller receives an object with whatever was set before the failure.
        /// </summary>
        public CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas mapServiciosPlataformasTecnologicas(XmlNodeList xServiciosPlataformasTecnologicas)
        {
            CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas serviciosPlataformasTecnologicas = new CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas();

            try
            {
                // Each item is cast to XmlElement, so any other node kind in the list throws and
                // is caught below.
                foreach (XmlElement node in xServiciosPlataformasTecnologicas)
                {
                    string version = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_Version);
                    string periodicidad = XMLDocumentUtil.isAttributeOptional(node, CFDIIOConstants.C_Periodicidad);
                    // The attribute name is given here as a literal, not a CFDIIOConstants member.
                    // Renaming the attribute therefore means changing this string.
                    string numServicios = XMLDocumentUtil.isAttributeOptional(node, "NumServ");
                    double monTotservSIVA = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MonTotservSIVA);
                    double totalIVATrasladado = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_TotalIVATrasladado);
                    double totalIVARetenido = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_TotalIVARetenido);
                    double totalISRRetenido = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_TotalISRRetenido);
                    double difIVAEntregadoPrestServ = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_DifIVAEntregadoPrestServ);
                    double monTotalporUsoPlataforma = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MonTotalporUsoPlataforma);
                    double monTotalContribucionGubernamental = XMLDocumentUtil.isAttributeOptionalDouble(node, CFDIIOConstants.C_MonTotalContribucionGubernamental);

                    serviciosPlataformasTecnologicas.setVersion(version);
                    serviciosPlataformasTecnologicas.setPeriodicidad(periodicidad);
                    serviciosPlataformasTecnologicas.setNumServ(numServicios);
                    serviciosPlataformasTecnologicas.setMonTotServSIVA(monTotservSIVA);
                    serviciosPlataformasTecnologicas.setTotalIVATrasladado(totalIVATrasladado);
                    serviciosPlataformasTecnologicas.setTotalIVARetenido(totalIVARetenido);
                    serviciosPlataformasTecnologicas.setTotalISRRetenido(totalISRRetenido);
                    serviciosPlataformasTecnologicas.setDifIVAEntregadoPrestServ(difIVAEntregadoPrestServ);
                    serviciosPlataformasTecnologicas.setMonTotalporUsoPlataforma(monTotalporUsoPlataforma);
                    serviciosPlataformasTecnologicas.setMonTotalContribucionGubernamental(monTotalContribucionGubernamental);
                }

                // Runs after the loop, so the attribute values are already stored when the
                // Servicios part is added. Failures in this call are caught inside it and never
                // undo those values.
                deserializarElementosServiciosPlataformasTecnologicas(xServiciosPlataformasTecnologicas, serviciosPlataformasTecnologicas);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en " + CFDIIOConstants.C_CFDI32_Deserialize + CFDIIOConstants.C_COMPLEMENTO_ServiciosPlataformasTecnologicas + " | " + ex.Message, TipoLog.LOG_INFO);
            }

            return serviciosPlataformasTecnologicas;
        }

        /// <summary>
        /// Only element 0 of the list is searched. The parameter holds the same platform services
        /// list passed to mapServiciosPlataformasTecnologicas.
        /// </summary>
        public void deserializarElementosServiciosPlataformasTecnologicas(XmlNodeList xDividendos, CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas serviciosPlataformasTecnologicas)
        {
            try
            {
                // Both lookups use GetElementsByTagName with a local name and namespace URI. It
                // returns matching descendants at any depth that are in the complement's
                // namespace, so elements with the same name in another namespace are not picked
                // up.
                _nodoServicios = ((XmlElement)xDividendos[0]).GetElementsByTagName("Servicios", "http://www.sat.gob.mx/esquemas/retencionpago/1/PlataformasTecnologicas10");
                _nodoDetallesDelServicio = ((XmlElement)xDividendos[0]).GetElementsByTagName("DetallesDelServicio", "http://www.sat.gob.mx/esquemas/retencionpago/1/PlataformasTecnologicas10");

                // The presence of DetallesDelServicio elements alone decides whether a Servicios
                // object is built. When there are none, setServicios is never called and the
                // result keeps whatever Servicios value it had.
                if (_nodoDetallesDelServicio.Count > 0)
                {
                    _mapDetallesDelServicio = new DeserializadorDetallesDelServicio();
                    // The whole list of DetallesDelServicio elements goes in one call, and the
                    // single Servicios object returned is attached as is.
                    Servicios servicios = _mapDetallesDelServicio.nodeServicios(_nodoDetallesDelServicio);
                    serviciosPlataformasTecnologicas.setServicios(servicios);
                }
            }
            catch (Exception ex)
            {

                // The exception is logged with TipoLog.LOG_INFO and swallowed. Mapping of
                // Servicios stops at the failing point while the top-level attributes stay set.
                LoggerService.LogError("Error en " + CFDIIOConstants.C_CFDI32_Deserialize + " ServiciosPlataformasTecnologicas | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); 
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The lists are disposed one after the other and each field is set to null.
                // Repeated Dispose calls then skip lists that are already released.
                if (_nodoServicios != null) ((IDisposable)_nodoServicios).Dispose();
                _nodoServicios = null;

                if (_nodoDetallesDelServicio != null) ((IDisposable)_nodoDetallesDelServicio).Dispose();
                _nodoDetallesDelServicio = null;
            }
        }
    }

}
