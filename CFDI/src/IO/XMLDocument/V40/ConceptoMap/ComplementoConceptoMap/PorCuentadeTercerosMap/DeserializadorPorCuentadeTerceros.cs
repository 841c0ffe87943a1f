/*
 * Reads the PorCuentadeTerceros complement of a CFDI 4.0 concept and attaches it, with its taxes,
 * to a Concepto. deserializarConceptoImpuesto is the entry point: it finds the PorCuentadeTerceros
 * elements in the terceros namespace and calls deserializar to build the object from their
 * attributes. It then calls deserializarImpuestosElemets, which hands the Retenciones and
 * Traslados lists to the retained and transferred tax deserializers. The node lists and the result
 * are kept in instance fields, so each call overwrites the previous one.
 */
using System;
using System.Xml;
using Common.Loggin;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap.ImpuestosTercerosMap;
using CFDI.src.Utils;

namespace CFDI.src.IO.XMLDocument.V40.ConceptoMap.ComplementoConceptoMap.PorCuentadeTercerosMap
{
    public class DeserializadorPorCuentadeTerceros
    {
        //Nodos de la clase 
        private XmlNodeList _nodoPorCuentadeTerceros = null;
        /// <summary>
        /// Set by deserializarImpuestosElemets and overwritten on every call, so they only reflect
        /// the latest complement processed.
        /// </summary>
        private XmlNodeList _nodoRetenciones = null;
        private XmlNodeList _nodoTraslados = null;

        /// <summary>
        /// Built by deserializar and returned from it; if an exception stops a later call before
        /// the assignment, the value left from the earlier call is what gets returned.
        /// </summary>
        private PorCuentadeTerceros _porCuentadeTerceros;

        private DerializadorTercerosTrasladados40 _trasladados;
        private DeserializadorTercerosRetenidos40 _retenidos;

        /// <summary>
        /// Metodo para deserealizar ComplementoConecepto | PorCuentadeTerceros
        /// </summary>
        /// <param name="XComplementoCocepto">XmlNodeList</param>
        /// <param name="concepto">Tipo Concepto</param>
        public void deserializarConceptoImpuesto(XmlNodeList XComplementoCocepto, Concepto concepto)
        {
            try
            {
                // GetElementsByTagName searches all descendants of the first complement node, so
                // nesting depth does not matter. If the list is empty, the indexer yields null and
                // the call throws, which the catch below logs.
                _nodoPorCuentadeTerceros = ((XmlElement)XComplementoCocepto[0]).GetElementsByTagName("PorCuentadeTerceros", "http://www.sat.gob.mx/terceros");
                if (_nodoPorCuentadeTerceros.Count > 0)
                {
                    PorCuentadeTerceros comercioExterior = deserializar(_nodoPorCuentadeTerceros);
                    if (comercioExterior != null)
                    {
                        // Taxes are attached before the object is set on the concepto, so a
                        // failure while reading taxes leaves the concepto without this complement.
                        deserializarImpuestosElemets(_nodoPorCuentadeTerceros,comercioExterior);
                        concepto.setPorCuentaTerceros(comercioExterior);
                    }
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en buscar los nodos Trasladados y Retencion " + e.Message);
            }
        }

        /// <summary>
        /// Metodo para deserialar CuentaTercero | Concepto
        /// </summary>
        /// <param name="XInformacionAduanera"></param>
        /// <returns></returns>
        public PorCuentadeTerceros deserializar(XmlNodeList XInformacionAduanera)
        {
            try
            {
                String version = "";
                String nombre = "";
                String rfc = "";


                // Each element overwrites the three values, so with two PorCuentadeTerceros nodes
                // only the second node's version, rfc and nombre end up in the result.
                foreach (XmlElement porcuentadeterceros in XInformacionAduanera)
                {
                   version = XMLDocumentUtil.isAttributeRequired(porcuentadeterceros, "version");
                   rfc = XMLDocumentUtil.isAttributeRequired(porcuentadeterceros, "rfc");
                   nombre = XMLDocumentUtil.isAttributeOptional(porcuentadeterceros, "nombre");
                  
                }
                // The object is only created after every element has been read, so an exception
                // from a required attribute skips creation entirely.
                this._porCuentadeTerceros = new PorCuentadeTerceros();
                this._porCuentadeTerceros.setVersion(version);
                this._porCuentadeTerceros.setRFC(rfc);
                this._porCuentadeTerceros.setNombre(nombre);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en Deserializar Conceptos | PorCuentadeTerceros | V40 | " + e.Message);
            }
            return _porCuentadeTerceros;
        }

        /// <summary>
        /// Metodo para extraer impuestos traslados y retenidos dletro de ComplementosConceptos | PorCuentadeTerceros
        /// </summary>
        /// <param name="XImpuesto">XMLNodeList</param>
        public void deserializarImpuestosElemets(XmlNodeList XImpuesto, PorCuentadeTerceros porCuentadeTerceros)
        {
            try
            {
                // Only the first PorCuentadeTerceros element is searched for taxes, even when the
                // list holds several.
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

            }
            catch (Exception)
            {
                // The rethrown exception reaches the catch in deserializarConceptoImpuesto, where
                // it is logged and setPorCuentaTerceros is skipped.
                throw;
            }
        }


        /// <summary>
        /// Metodo para deserializar los traslados en PorCuenta de terceros | impuestos
        /// </summary>
        /// <param name="XTrasladados"></param>
        /// <param name="porCuentadeTerceros"></param>
        private void deserializarTrasladados(XmlNodeList XTrasladados, PorCuentadeTerceros porCuentadeTerceros)
        {
            // A new deserializer is created for each call, so no state carries over between
            // complements.
            _trasladados = new DerializadorTercerosTrasladados40();
            _trasladados.deserializarTrasladados(XTrasladados, porCuentadeTerceros);
        }

        /// <summary>
        /// Metodo para deserializar los retenidos en PorCuenta de terceros | impuestos
        /// </summary>
        /// <param name="XRetenidos"></param>
        /// <param name="porCuentadeTerceros"></param>
        private void deserializarRetenidos(XmlNodeList XRetenidos, PorCuentadeTerceros porCuentadeTerceros)
        {
            _retenidos = new DeserializadorTercerosRetenidos40();
            _retenidos.deserializarRetenidos(XRetenidos, porCuentadeTerceros);
        }

    }
}
