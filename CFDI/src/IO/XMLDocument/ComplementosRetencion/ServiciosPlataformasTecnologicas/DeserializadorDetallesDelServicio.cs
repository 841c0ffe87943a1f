/*
 * Turns the service-detail nodes of the platforms retention complement into DetallesDelServicio
 * objects and collects them in a Servicios container. nodeServicios calls deserializar once per
 * node. deserializar reads the node's own attributes and then hands the node to
 * deserializarElementosDetallesServicios. That method finds the tax, government contribution and
 * commission child elements in the PlataformasTecnologicas10 namespace and passes each non-empty
 * list to its own deserializer. Errors inside deserializar and
 * deserializarElementosDetallesServicios are logged and not rethrown, so results may be null or
 * only partly filled.
 */
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Xml;
using XMLDocumentUtil = CFDI.src.Utils.XMLDocumentUtil;

namespace CFDI.src.IO.XMLDocument.ComplementosRetencion.ServiciosPlataformasTecnologicas
{
    public class DeserializadorDetallesDelServicio
    {
        /// <summary>
        /// These deserializers and node lists are per-instance state. Each call of
        /// deserializarElementosDetallesServicios overwrites the three node lists. A deserializer
        /// is created only when its list is non-empty, so it stays null until then.
        /// </summary>
        private DeserializadorImpuestosTrasladadosdelServicio _mapImpuestosTrasladadosdelServicio = null;
        private DeserializadorContribucionGubernamental _mapContribucionGubernamental = null;
        private DeserializadorComisionDelServicio _mapComisionDelServicio = null;
        private XmlNodeList _nodoImpuestosTrasladadosdelServicio = null;
        private XmlNodeList _nodoContribucionGubernamental = null;
        private XmlNodeList _nodoComisionDelServicio = null;
        public Servicios nodeServicios(XmlNodeList nodeServicios)
        {
            Servicios servicios = new Servicios();
            foreach (XmlNode item in nodeServicios)
            {
                // If deserializar failed before creating its object it returns null, and that null
                // is still added to the container.
                DetallesDelServicio detalls = deserializar(item);
                servicios.addDetallesDelServicio(detalls);
            }
            return servicios;
        }
        public DetallesDelServicio deserializar(XmlNode xDetallesDelServicio)
        {
            // This stays null if any attribute read throws, because the object is created only
            // after all seven reads.
            DetallesDelServicio detallesDelServicio = null;
            try
            {
                var FormapagoServ = XMLDocumentUtil.isAttributeOptional(xDetallesDelServicio, "FormaPagoServ");
                var TipoDeServ = XMLDocumentUtil.isAttributeOptional(xDetallesDelServicio, "TipoDeServ");
                var RFCTerceroAutorizado = XMLDocumentUtil.isAttributeOptional(xDetallesDelServicio, "RFCTerceroAutorizado");
                var SubTipServ = XMLDocumentUtil.isAttributeOptional(xDetallesDelServicio, "SubTipServ");
                var TipoSocDistrDiv = XMLDocumentUtil.isAttributeOptional(xDetallesDelServicio, "TipoSocDistrDiv");
                var FechaServ = XMLDocumentUtil.isAttributeRequiredDateTime(xDetallesDelServicio, "FechaServ");
                var PrecioServSinIVA = XMLDocumentUtil.isAttributeOptionalDouble(xDetallesDelServicio, "PrecioServSinIVA");
                detallesDelServicio = new DetallesDelServicio();
                detallesDelServicio.setFormaPagoServ(FormapagoServ);
                detallesDelServicio.setTipoDeServ(TipoDeServ);
                detallesDelServicio.setSubTipServ(SubTipServ);
                detallesDelServicio.setRFCTerceroAutorizado(RFCTerceroAutorizado);
                detallesDelServicio.setFechaServ(FechaServ);
                detallesDelServicio.setPrecioServSinIVA(PrecioServSinIVA);
                // Child elements are read last. That call catches and logs its own errors, so a
                // failure there keeps the attribute values already set and does not reach the
                // catch below.
                deserializarElementosDetallesServicios(xDetallesDelServicio, detallesDelServicio);
            }
            catch (Exception exc)
            {
                LoggerService.LogError("Error en Deserializar Complemento Servicios | DetallesDelServicio | ServiciosPlataformasTecnologicas | " + exc.Message, TipoLog.LOG_INFO);
            }
            return detallesDelServicio;
        }
        public void deserializarElementosDetallesServicios(XmlNode xDetallesServicios, DetallesDelServicio detallesDelServicio)
        {
            try
            {
                // GetElementsByTagName matches descendants at any depth, not only direct children,
                // and only in the given namespace. The cast throws InvalidCastException, which is
                // caught below, when the node is not an element.
                _nodoImpuestosTrasladadosdelServicio = ((XmlElement)xDetallesServicios).GetElementsByTagName("ImpuestosTrasladadosdelServicio", "http://www.sat.gob.mx/esquemas/retencionpago/1/PlataformasTecnologicas10");
                _nodoContribucionGubernamental = ((XmlElement)xDetallesServicios).GetElementsByTagName("ContribucionGubernamental", "http://www.sat.gob.mx/esquemas/retencionpago/1/PlataformasTecnologicas10");
                _nodoComisionDelServicio = ((XmlElement)xDetallesServicios).GetElementsByTagName("ComisionDelServicio", "http://www.sat.gob.mx/esquemas/retencionpago/1/PlataformasTecnologicas10");
                // Each section is optional: an empty list leaves the matching property of
                // detallesDelServicio unset.
                if (_nodoImpuestosTrasladadosdelServicio.Count > 0)
                {
                    _mapImpuestosTrasladadosdelServicio = new DeserializadorImpuestosTrasladadosdelServicio();
                    ImpuestosTrasladadosdelServicio impuestosTrasladadoslServicios = _mapImpuestosTrasladadosdelServicio.deserializarImpuestosTrasladadosdelServicio(_nodoImpuestosTrasladadosdelServicio);
                    detallesDelServicio.setImpuestosTrasladadosdelServicio(impuestosTrasladadoslServicios);
                }
                if (_nodoContribucionGubernamental.Count > 0)
                {
                    _mapContribucionGubernamental = new DeserializadorContribucionGubernamental();
                    ContribucionGubernamental contribucionGubernamental = _mapContribucionGubernamental.deserializarContribucionGubernamental(_nodoContribucionGubernamental);
                    detallesDelServicio.setContribucionGubernamental(contribucionGubernamental);
                }
                if (_nodoComisionDelServicio.Count > 0)
                {
                    _mapComisionDelServicio = new DeserializadorComisionDelServicio();
                    ComisionDelServicio comisionDelServicio = _mapComisionDelServicio.deserializarComisionDelServicio(_nodoComisionDelServicio);
                    detallesDelServicio.setComisionDelServicio(comisionDelServicio);
                }
            }
            catch (Exception exc)
            {
                LoggerService.LogError("Error en Deserializar ServiciosPlataformasTecnologicas | " + exc.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
