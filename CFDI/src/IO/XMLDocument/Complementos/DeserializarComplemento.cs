/*
 * Turns the nodes of a CFDI complement section into typed complement objects and attaches each one
 * to the given Comprobante. deserializarComplemento walks the nodes and runs every per-complement
 * method on each one, in a fixed order. Each method searches the node's descendants for one
 * element by local name and namespace, creates a dedicated mapper only when it finds a match, and
 * passes the mapped result to a Comprobante setter. The node lists and mappers are kept in fields
 * that Dispose later releases, so each field holds only the value from the most recent call.
 * Errors are logged and swallowed per complement, except in the Nomina 1.1 and local-tax methods,
 * which let exceptions escape.
 */
using CFDI.src.IO.XMLDocument.Complementos.AerolineaMap;
using CFDI.src.IO.XMLDocument.Complementos.Carta_Porte;
using CFDI.src.IO.XMLDocument.Complementos.ComercioExterior;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap12;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap;
using CFDI.src.IO.XMLDocument.Complementos.PagosMap20;
using CFDI.src.IO.XMLDocument.Complementos.ImpuestoLocalMap;
using CFDI.src.IO.XMLDocument.Complementos.LeyendasFiscalesMap;
using CFDI.src.IO.XMLDocument.Complementos.NominaMap11;
using CFDI.src.IO.XMLDocument.Complementos.ParcialesConstruccion;
using CFDI.src.IO.XMLDocument.Complementos.TimbreFiscalMap;
using System;
using System.Collections.Generic;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.Complementos
{
    /// <summary>
    /// Every method reassigns the fields it uses before reading them, so an instance can be called
    /// for several documents. Each field then reflects only the latest match.
    /// </summary>
    public class DeserializarComplemento : IDisposable
    {

        /// <summary>
        /// These hold the node lists found by the most recent searches. _nodoPagos is written by
        /// both the Pagos 1.0 and Pagos 2.0 searches, so it ends with whichever search ran last.
        /// </summary>
        private XmlNodeList _nodoTimbreFiscal = null;
        private XmlNodeList _nodoLeyendasFiscales = null;
        private XmlNodeList _nodoCartaPorte = null;
        private XmlNodeList _nodoAerolineas = null;
        private XmlNodeList _nodoComercioExterior = null;
        private XmlNodeList _nodoParcialesConstruccion = null;
        private XmlNodeList _nodoLeyenda = null;
        private XmlNodeList _nodoPagos = null;
        private XmlNodeList _nodoNomina12 = null;
        private XmlNodeList _nodoNomina11 = null;
        private XmlNodeList _nodoImpuestoLocal = null;
        /// <summary>
        /// Mapper instances stay null until their complement is first found. After that they are
        /// replaced on every later match.
        /// </summary>
        private NominaMap11.DeserializadorNomina1 _dNomina1 = null;
        private LeyendasFiscalesMap.DeserializarLeyendasFiscales _dLeyendasFiscales = null;        
        private DeserializadorAerolinea _dAerolinea = null;
        private DeserializarCartaPorte _dCartaPorte = null;
        private ImpuestoLocalMap.DeserializadorImpuestoLocal _dImpuestoLocal = null;
        private ComercioExteriorMap _dComercioExterior = null;
        private DeserializarParcialesConstruccion _dParcialesConstruccion;
        private DeserializadorPagos20 _dPagos20 = null;
        private DeserializadorPagos _dPagos = null;
        private DeserializadorNomina2 _dNomina2 = null;

        /// <summary>
        /// Each node is wrapped as a one-item list so the per-complement methods, which take a list
        /// and read index 0, can be applied to it. Pagos 2.0 runs after Pagos 1.0 and both call
        /// setPagos, so the 2.0 result is set last. An exception from Nomina 1.1 or ImpuestoLocal
        /// leaves this loop and skips the remaining complements for this node and every later node.
        /// </summary>
        public void deserializarComplemento(XmlNodeList XComplemento, Comprobante comprobante)
        {
            XmlNodeList XElementos = null;
            foreach (XmlNode XItemConcepto in XComplemento)
            {
                // SelectNodes(".") returns a list whose only item is the node itself.
                // GetElementsByTagName later searches that node's descendants and not the node
                // itself, so a complement element is found only when it is nested below the node.
                XElementos = XItemConcepto.SelectNodes(".");
                deserializarComplementoTimbreFiscal(XElementos, comprobante);
                deserializarComplementoPagos(XElementos, comprobante);
                deserializarComplementoPagos20(XElementos, comprobante);
                deserializarComplementoNomina2(XElementos, comprobante);
                deserializarComplementoNomina1(XElementos, comprobante);
                deserializarComplementoImpuestoLocal(XElementos, comprobante);
                deserializarComplementoLeyendasFiscales(XElementos, comprobante);
                deserializarComplementoCartaPorte(XElementos, comprobante);
                deserializarComplementoComercioExterior(XElementos, comprobante);
                deserializarComplementoServicioParcialesConstruccion(XElementos, comprobante);
                deserializarComplementoAerolinea(XElementos, comprobante);
            }
        }

        public void deserializarComplementoLeyendasFiscales(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                // Any depth below the node counts, and all matches reach the mapper as one list.
                // An empty result skips the mapper and leaves the Comprobante untouched. If index
                // 0 is not an element, the cast throws and the catch below logs the error.
                _nodoLeyendasFiscales = ((XmlElement)XComplemento[0]).GetElementsByTagName("LeyendasFiscales", "http://www.sat.gob.mx/leyendasFiscales");
                if (_nodoLeyendasFiscales.Count > 0)
                {
                    _dLeyendasFiscales = new DeserializarLeyendasFiscales();
                    CFDI.src.Complementos.LeyendasFiscales.LeyendasFiscales _leyendasFiscales = _dLeyendasFiscales.mapLeyendasFiscales(_nodoLeyendasFiscales);
                    comprobante.setLeyendasFiscales(_leyendasFiscales);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar Complemento Leyendas Fiscales | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoAerolinea(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                // The search matches only this namespace URI. Once found, the result is passed to
                // setAerolineas.
                _nodoAerolineas = ((XmlElement)XComplemento[0]).GetElementsByTagName("Aerolineas", "http://www.sat.gob.mx/aerolineas");
                if (_nodoAerolineas.Count > 0)
                {
                    _dAerolinea = new DeserializadorAerolinea();
                    CFDI.src.Complementos.Aerolineas.Aerolinea _aerolinea = _dAerolinea.mapAerolinea(_nodoAerolineas);
                    comprobante.setAerolineas(_aerolinea);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar Complemento Aerolineas | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoCartaPorte(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                // Only elements in the CartaPorte20 namespace URI match. Carta Porte elements
                // under any other namespace are not picked up.
                _nodoCartaPorte = ((XmlElement)XComplemento[0]).GetElementsByTagName("CartaPorte", "http://www.sat.gob.mx/CartaPorte20");
                if (_nodoCartaPorte.Count > 0)
                {
                    _dCartaPorte = new DeserializarCartaPorte();
                    CFDI.src.Complementos.Carta_Porte.CartaPorteCFDI _cartaPorte = _dCartaPorte.mapCartaPorte(_nodoCartaPorte);
                    comprobante.setCartaPorte(_cartaPorte);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar Complemento Carta Porte | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoComercioExterior(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                // Only the ComercioExterior11 namespace URI is matched here.
                _nodoComercioExterior = ((XmlElement)XComplemento[0]).GetElementsByTagName("ComercioExterior", "http://www.sat.gob.mx/ComercioExterior11");
                if (_nodoComercioExterior.Count > 0)
                {
                    _dComercioExterior = new ComercioExteriorMap();
                    CFDI.src.Complementos.Comercio_Exterior.ComercioExteriorCFDI ComercioExterior = _dComercioExterior.mapComercioExterior(_nodoComercioExterior);
                    // The mapper first builds the object from the matched list. A second pass then
                    // adds the child elements into that same object before it is attached.
                    _dComercioExterior.deserializarElementosComercioExterior(_nodoComercioExterior, ComercioExterior);
                    comprobante.setComercioExterior(ComercioExterior);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar Complemento comercio exterior | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoServicioParcialesConstruccion(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                // Tag names are matched case-sensitively, so the lower-case local name must appear
                // exactly as written.
                _nodoParcialesConstruccion = ((XmlElement)XComplemento[0]).GetElementsByTagName("parcialesconstruccion", "http://www.sat.gob.mx/servicioparcialconstruccion");
                if (_nodoParcialesConstruccion.Count > 0)
                {
                    _dParcialesConstruccion = new DeserializarParcialesConstruccion();
                    CFDI.src.Complementos.Servicio_Parciales_Construccion.ServicioParcialesConstruccion servicioParcialesConstruccion = _dParcialesConstruccion.mapParcialesConstruccion(_nodoParcialesConstruccion);
                    comprobante.setServicioParcialesContruccion(servicioParcialesConstruccion);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar Complemento Servicio Parciales Construccion | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoTimbreFiscal(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                _nodoTimbreFiscal = ((XmlElement)XComplemento[0]).GetElementsByTagName("TimbreFiscalDigital", "http://www.sat.gob.mx/TimbreFiscalDigital");
                if (_nodoTimbreFiscal.Count > 0)
                {
                    // This mapper lives only for the duration of this call and has no field, so
                    // Dispose never sees it.
                    DeserializadorTimbreFiscal _dTimbreFiscal = new DeserializadorTimbreFiscal();
                    CFDI.src.Complementos.TimbreFiscal.TimbreFiscal _timbreFiscal = _dTimbreFiscal.mapTimbreFiscal(_nodoTimbreFiscal);
                    comprobante.setTimbreFiscal(_timbreFiscal);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar Complemento TimbreFiscal | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoPagos(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                // Pagos 1.0 and 2.0 share the local name Pagos and differ only by namespace. That
                // is what keeps this method and deserializarComplementoPagos20 from matching the
                // same element.
                _nodoPagos = ((XmlElement)XComplemento[0]).GetElementsByTagName("Pagos", "http://www.sat.gob.mx/Pagos");
                if (_nodoPagos.Count > 0)
                {
                    _dPagos = new DeserializadorPagos();
                    CFDI.src.Complementos.Pagos_.Pagos _pagos = _dPagos.mapPagos(_nodoPagos);
                    comprobante.setPagos(_pagos);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializarComplementoPagos | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoPagos20(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                _nodoPagos = ((XmlElement)XComplemento[0]).GetElementsByTagName("Pagos", "http://www.sat.gob.mx/Pagos20");
                if (_nodoPagos.Count > 0)
                {
                    _dPagos20 = new DeserializadorPagos20();
                    // DeserializadorPagos20 returns the same Pagos type as version 1.0, so both
                    // versions go through setPagos.
                    CFDI.src.Complementos.Pagos_.Pagos _pagos = _dPagos20.mapPagos(_nodoPagos);
                    comprobante.setPagos(_pagos);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar Complemento Pagos V2.0 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoNomina2(XmlNodeList XComplemento, Comprobante comprobante)
        {
            try
            {
                // Nomina 1.2 maps to a list passed to setListaNominaV12. Nomina 1.1 below maps to
                // a single object passed to setNominaV11.
                _nodoNomina12 = ((XmlElement)XComplemento[0]).GetElementsByTagName("Nomina", "http://www.sat.gob.mx/nomina12");
                if (_nodoNomina12.Count > 0)
                {
                    _dNomina2 = new DeserializadorNomina2();
                    List<CFDI.src.Complementos.Nomina.NominaComprobante> _nominaV12 = _dNomina2.mapNomina(_nodoNomina12);
                    comprobante.setListaNominaV12(_nominaV12);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar Complemento Nomina2 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public void deserializarComplementoNomina1(XmlNodeList XComplemento, Comprobante comprobante)
        {
            // There is no try/catch here. A cast or mapping exception propagates out of
            // deserializarComplemento and stops ImpuestoLocal and every complement after it.
            _nodoNomina11 = ((XmlElement)XComplemento[0]).GetElementsByTagName("Nomina", "http://www.sat.gob.mx/nomina");
            if (_nodoNomina11.Count > 0)
            {
                _dNomina1 = new NominaMap11.DeserializadorNomina1();                
                CFDI.src.Complementos.Nomina.NominaComprobante _nomina = _dNomina1.mapNomina(_nodoNomina11);
                // A second pass fills the child elements, receives the Comprobante as well, and
                // only then is the object attached.
                _dNomina1.deserializarElementosNomina(_nodoNomina11, comprobante, _nomina);
                comprobante.setNominaV11(_nomina);
            }
        }

        public void deserializarComplementoImpuestoLocal(XmlNodeList XComplemento, Comprobante comprobante)
        {
            // This method also has no try/catch, so an exception propagates out just as it does
            // for Nomina 1.1.
            _nodoImpuestoLocal = ((XmlElement)XComplemento[0]).GetElementsByTagName("ImpuestosLocales", "http://www.sat.gob.mx/implocal");
            if (_nodoImpuestoLocal.Count > 0)
            {
                _dImpuestoLocal = new ImpuestoLocalMap.DeserializadorImpuestoLocal();
                ImporteImpuesto impuestoLocal = _dImpuestoLocal.deserializarImpuestoLocal(_nodoImpuestoLocal);
                comprobante.setImporteImpuestoLocal(impuestoLocal);
            }
        }

        #region "DISPOSABLE"
        /// <summary>
        /// Each listed field that is non-null is released and then set to null, so a repeated call
        /// finds those fields null and skips them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoTimbreFiscal != null)
                {
                    ((IDisposable)_nodoTimbreFiscal).Dispose();
                    _nodoTimbreFiscal = null;
                }
                if (_nodoLeyendasFiscales != null)
                {
                    ((IDisposable)_nodoLeyendasFiscales).Dispose();
                    _nodoLeyendasFiscales = null;
                }
                if(_nodoParcialesConstruccion != null)
                {
                    ((IDisposable)_nodoParcialesConstruccion).Dispose();
                    _nodoParcialesConstruccion = null;
                }
                if (_nodoPagos != null)
                {
                    ((IDisposable)_nodoPagos).Dispose();
                    _nodoPagos = null;
                }
                if (_nodoNomina12 != null)
                {
                    ((IDisposable)_nodoNomina12).Dispose();
                    _nodoNomina12 = null;
                }
                if (_nodoNomina11 != null)
                {
                    ((IDisposable)_nodoNomina11).Dispose();
                    _nodoNomina11 = null;
                }
                if (_nodoImpuestoLocal != null)
                {
                    ((IDisposable)_nodoImpuestoLocal).Dispose();
                    _nodoImpuestoLocal = null;
                }

                if (_dNomina1 != null)
                {
                    _dNomina1.Dispose();
                    _dNomina1 = null;
                }
                if (_dImpuestoLocal != null)
                {
                    _dImpuestoLocal.Dispose();
                    _dImpuestoLocal = null;
                }
                if(_dPagos != null)
                {
                    _dPagos.Dispose();
                    _dPagos = null;
                }
                if(_dNomina2 != null)
                {
                    _dNomina2.Dispose();
                    _dNomina2 = null;
                }
                if(_dLeyendasFiscales != null)
                {
                    _dLeyendasFiscales.Dispose();
                    _dLeyendasFiscales = null;
                }
                if(_dParcialesConstruccion != null)
                {
                    _dParcialesConstruccion.Dispose();
                    _dParcialesConstruccion = null;
                }
            }
        }

        /// <summary>
        /// Runs Dispose(true) and then suppresses finalization of the instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
