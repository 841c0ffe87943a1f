/*
 * Reads the third-party account complement of a concept and attaches it to the Concepto.
 * deserializarConceptoImpuesto finds the PorCuentadeTerceros elements under the first complement
 * node and has deserializar build the header object. It then has deserializarImpuestosElemets hand
 * any Retenciones and Traslados lists to fresh sub-deserializers, which add their data to that
 * same object. The object is set on the concept only after its taxes are read. The node lists and
 * sub-deserializers live in fields that each call overwrites.
 */
using CFDI.src.IO.XMLDocument.V33.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap.ImpuestosTercerosMap;
using CFDI.src.Utils;
using Common.Loggin;
using System;
using System.Xml;


namespace CFDI.src.IO.XMLDocument.V33.ConceptoMap.PorCuentadeTercerosMap
{
    public class DeserializadorPorCuentadeTerceros
    {
        XmlNodeList _nodoRetenciones = null;
        XmlNodeList _nodoTraslados = null;

        XmlNodeList _nodoPorCuentadeTerceros = null;
        PorCuentadeTerceros _porCuentadeTerceros = null;

        DerializadorTercerosTrasladados _trasladados = null;
        DeserializadorTercerosRetenidos _retenidos = null;
        public void deserializarConceptoImpuesto(XmlNodeList XComplementoCocepto, Concepto concepto)
        {
            try
            {
                // Only the first complement node is searched, through all its descendants. An
                // empty list gives a null node, so the call throws and the error is logged with
                // nothing set.
                _nodoPorCuentadeTerceros = ((XmlElement)XComplementoCocepto[0]).GetElementsByTagName("PorCuentadeTerceros", "http://www.sat.gob.mx/terceros");
                if (_nodoPorCuentadeTerceros.Count > 0)
                {
                    PorCuentadeTerceros cuentadeTerceros = deserializar(_nodoPorCuentadeTerceros);
                    if (cuentadeTerceros != null)
                    {
                        // If reading the taxes throws, the exception reaches the catch below, so
                        // setPorCuentaTerceros is skipped and the concept gets no third-party
                        // data.
                        deserializarImpuestosElemets(_nodoPorCuentadeTerceros, cuentadeTerceros);
                        concepto.setPorCuentaTerceros(cuentadeTerceros);
                    }
                    
                }
            }catch(Exception ex)
            {
                LoggerService.LogError("Error en buscar los nodos Trasladados y Retencion " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// version and rfc are required and nombre is optional, and with several elements the last
        /// one's values are kept. On an exception the error is logged and the field's current value
        /// is returned.
        /// </summary>
        public PorCuentadeTerceros deserializar(XmlNodeList XInformacionAduanera)
        {
            try
            {
                string porCuentadederTerceroVersion = "";
                string porCuentadeterceroNombre = "";
                string porCuentadreterceroRFC = "";
                foreach (XmlElement element in XInformacionAduanera)
                {
                    porCuentadederTerceroVersion = XMLDocumentUtil.isAttributeRequired(element, "version");
                    porCuentadreterceroRFC = XMLDocumentUtil.isAttributeRequired(element, "rfc");
                    porCuentadeterceroNombre = XMLDocumentUtil.isAttributeOptional(element, "nombre");
                }
                _porCuentadeTerceros = new PorCuentadeTerceros();
                _porCuentadeTerceros.setVersion(porCuentadederTerceroVersion);
                _porCuentadeTerceros.setRFC(porCuentadreterceroRFC);
                _porCuentadeTerceros.setNombre(porCuentadeterceroNombre);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en Deserializar Conceptos | PorCuentadeTerceros | V33 | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return _porCuentadeTerceros;
        }

        public void deserializarImpuestosElemets(XmlNodeList XImpuesto, PorCuentadeTerceros porCuentadeTerceros)
        {
            try
            {
                // Both searches start from the first PorCuentadeTerceros element and cover all its
                // descendants. Retentions are handed over before transfers.
                _nodoRetenciones = ((XmlElement)XImpuesto[0]).GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/terceros");
                _nodoTraslados = ((XmlElement)XImpuesto[0]).GetElementsByTagName("Traslados", "http://www.sat.gob.mx/terceros");

                if (_nodoRetenciones.Count > 0)
                {
                    deserializarRetenidos(_nodoRetenciones, porCuentadeTerceros);    
                }
                if (_nodoTraslados.Count > 0)
                {
                    deserializarTrasladados(_nodoTraslados, porCuentadeTerceros);
                }
            }catch(Exception)
            {
                // Rethrown so that deserializarConceptoImpuesto logs it and leaves the concept
                // untouched.
                throw;
            }
           
        }
        private void deserializarTrasladados(XmlNodeList XTrasladados, PorCuentadeTerceros porCuentadeTerceros)
        {
            _trasladados = new DerializadorTercerosTrasladados();
            _trasladados.deserializarTrasladados(XTrasladados, porCuentadeTerceros);
        }
        private void deserializarRetenidos(XmlNodeList XRetenidos, PorCuentadeTerceros porCuentadeTerceros)
        {
            _retenidos = new DeserializadorTercerosRetenidos();
            _retenidos.deserializarRetenidos(XRetenidos, porCuentadeTerceros);
        }
    }
    
}
