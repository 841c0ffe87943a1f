/*
 * Reads a version 3.3 CFDI XML document into a caller-supplied Comprobante, section by section.
 * deserializar and deserializarAsync load the document into XMLDoc and bind the cfdi prefix for
 * XPath. They then run the readers for the header, related CFDIs, issuer, receiver, concepts,
 * taxes and complements in that order, each writing its part onto the same Comprobante. Every
 * section method stores the node list it found, and any helper reader it created, in fields that
 * Dispose later releases. Retention documents are not handled by this version, and those interface
 * methods throw.
 */
using CFDI.src.Complementos.IO.XMLDocument.V33.CFDIRelacionadosMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.ComprobanteMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.ConceptoMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.EmisorMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.ImpuestoMap;
using CFDI.src.Complementos.IO.XMLDocument.V33.ReceptorMap;
using CFDI.src.IO.XMLDocument.Complementos;
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace CFDI.src.Complementos.IO.XMLDocument.V33
{
    public class XMLDocumentDeserializadorV33 : IDeserializadorXML, IDisposable
    {
        /// <summary>
        /// This is the namespace URI used for the cfdi element lookups. Several methods below use
        /// the same URI as a literal.
        /// </summary>
        public static string NAME_SPACE_CFD_3 = "http://www.sat.gob.mx/cfd/3";
        /// <summary>
        /// This is set on each load and is needed by the XPath in deserializarImpuestos, so that
        /// method only works after deserializar or deserializarAsync has loaded a document.
        /// </summary>
        private XmlNamespaceManager varXmlNsMngr;
        /// <summary>
        /// This is created once in the constructor and reloaded by each deserialize call. Calls
        /// that overlap on one instance therefore share the same document and the same node fields.
        /// </summary>
        private System.Xml.XmlDocument XMLDoc;
        /// <summary>
        /// These node lists and the helper readers below hold what the last run found, so Dispose
        /// can release them. A section that was skipped leaves its field null.
        /// </summary>
        private XmlNodeList _nodoComprobante = null;
        private XmlNodeList _nodoCFDIRelacionados = null;
        private XmlNodeList _nodoEmisor = null;
        private XmlNodeList _nodoReceptor = null;
        private XmlNodeList _nodoConceptos = null;
        private XmlNodeList _nodoConcepto = null;
        private XmlNodeList _nodoImpuestos = null;
        private XmlNodeList _nodoComplemento = null;

        private DeserializadorCFDIRelacionados _cfdiRelacionados = null;
        private DeserializadorConcepto _concepto = null;
        private DeserializadorImpuesto _dImpuesto = null;
        private DeserializarComplemento _complemento = null;

        public XMLDocumentDeserializadorV33()
        {
            XMLDoc = new System.Xml.XmlDocument();
        }

        /// <summary>
        /// Each section method catches and logs its own errors, so a bad section leaves its part
        /// unset and the later sections still run. Only a load failure or a Comprobante header that
        /// cannot be read reaches this catch, which logs it and rethrows it to the caller.
        /// </summary>
        public Comprobante deserializar(string xml, Comprobante comprobante)
        {
            try
            {
                // XmlDocument.Load with a string argument reads from the file path or URI in that
                // string, not from XML text held in it.
                XMLDoc.Load(xml);
                this.varXmlNsMngr = new XmlNamespaceManager(XMLDoc.NameTable);
                // The prefix must be registered before deserializarImpuestos runs, because its
                // XPath uses cfdi:.
                this.varXmlNsMngr.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/3");
                deserializarComprobante(comprobante);
                deserializarCFDIRelacionados(XMLDoc, comprobante);
                deserializarEmisor(XMLDoc, comprobante);
                deserializarReceptor(XMLDoc, comprobante);
                deserializarConceptos(XMLDoc, comprobante);
                deserializarImpuestos(XMLDoc, comprobante);
                deserializarComplemento(XMLDoc, comprobante);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en deserializar de la versión 3.3 |" + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            // The same instance passed in is returned, filled in place.
            return comprobante;
        }

        /// <summary>
        /// Runs the same steps as deserializar on a thread-pool thread. An exception thrown inside
        /// the lambda surfaces at the await and is logged and rethrown here, so the returned task
        /// faults.
        /// </summary>
        public async Task<Comprobante> deserializarAsync(string xml, Comprobante comprobante)
        {
            try
            {
                // The lambda touches XMLDoc and the node fields from a pool thread, so overlapping
                // calls on one instance would share that state.
                await Task.Run(() =>
                {
                    XMLDoc.Load(xml);
                    this.varXmlNsMngr = new XmlNamespaceManager(XMLDoc.NameTable);
                    this.varXmlNsMngr.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/3");
                    deserializarComprobante(comprobante);
                    deserializarCFDIRelacionados(XMLDoc, comprobante);
                    deserializarEmisor(XMLDoc, comprobante);
                    deserializarReceptor(XMLDoc, comprobante);
                    deserializarConceptos(XMLDoc, comprobante);
                    deserializarImpuestos(XMLDoc, comprobante);
                    deserializarComplemento(XMLDoc, comprobante);
                });
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en deserializar de la versión 3.3 |" + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return comprobante;
        }

        public void deserializarComprobante(Comprobante comprobante)
        {
            try
            {
                _nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", NAME_SPACE_CFD_3);
                if (_nodoComprobante == null)
                    LoggerService.LogError("Nodo Comprobante es Requerido", TipoLog.LOG_INFO);

                DeserilizadorComprobante deserializarerComprobante = new DeserilizadorComprobante();
                // The whole list is passed to DeserilizadorComprobante. Any exception from it is
                // logged and rethrown, which skips every later section.
                deserializarerComprobante.DComprobante(_nodoComprobante, comprobante);
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
                throw;
            }
        }

        public void deserializarCFDIRelacionados(System.Xml.XmlDocument XCFDIRelacionados, Comprobante comprobante)
        {
            try
            {
                // CfdiRelacionados is optional, so when it is absent nothing is set on
                // comprobante. When present, the same result object is given to both
                // setCFDIRelacionados and addCFDIRelacionados.
                _nodoCFDIRelacionados = XCFDIRelacionados.GetElementsByTagName("CfdiRelacionados", NAME_SPACE_CFD_3);
                if (_nodoCFDIRelacionados.Count > 0)
                {
                    _cfdiRelacionados = new DeserializadorCFDIRelacionados();
                    var cfdiRelacionados = _cfdiRelacionados.deserializarCFDIRelacionados(_nodoCFDIRelacionados);
                    comprobante.setCFDIRelacionados(cfdiRelacionados);
                    comprobante.addCFDIRelacionados(cfdiRelacionados);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        public void deserializarEmisor(System.Xml.XmlDocument XEmisor, Comprobante comprobante)
        {
            try
            {
                // An exception while reading the issuer is logged and swallowed, so setEmisor is
                // skipped and the receiver step still runs.
                _nodoEmisor = XEmisor.GetElementsByTagName("Emisor", NAME_SPACE_CFD_3);
                if (_nodoEmisor == null)
                    LoggerService.LogError("Nodo Emisor es Requerido para la versión 3.3", TipoLog.LOG_INFO);

                var deserializarEmisorT = new DeserializadorEmisor();
                var emisorT = deserializarEmisorT.deserializarEmisor(_nodoEmisor);
                comprobante.setEmisor(emisorT);
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        public void deserializarReceptor(System.Xml.XmlDocument XReceptor, Comprobante comprobante)
        {
            try
            {
                // As with the issuer, a failure here is only logged, setReceptor is skipped, and
                // the later sections still run.
                _nodoReceptor = XReceptor.GetElementsByTagName("Receptor", NAME_SPACE_CFD_3);
                if (_nodoReceptor == null)
                    LoggerService.LogError("Nodo Receptor es Requerido para la versión 3.3", TipoLog.LOG_INFO);

                var deserializarReceptorT = new DeserializadorReceptor();
                var receptorT = deserializarReceptorT.deserializarReceptor(_nodoReceptor);
                comprobante.setReceptor(receptorT);
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        public void deserializarConceptos(System.Xml.XmlDocument XConceptos, Comprobante comprobante)
        {
            try
            {
                // When no Conceptos element exists, the error is logged and deserializarConcepto
                // still runs. Its XConcepto[0] is then null, the call on it throws, and that
                // exception is logged there.
                _nodoConceptos = XConceptos.GetElementsByTagName("Conceptos", NAME_SPACE_CFD_3);
                if (_nodoConceptos.Count <= 0)
                    LoggerService.LogError("Nodo Conceptos es Requerido para la versión 3.3", TipoLog.LOG_INFO);

                deserializarConcepto(_nodoConceptos, comprobante);
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        private void deserializarConcepto(XmlNodeList XConcepto, Comprobante comprobante)
        {
            try
            {
                // Only the first Conceptos element is searched, and Concepto matches at any depth
                // below it. The new DeserializadorConcepto is kept in _concepto for Dispose.
                _nodoConcepto = ((XmlElement)XConcepto[0]).GetElementsByTagName("Concepto", NAME_SPACE_CFD_3);
                if (_nodoConcepto.Count <= 0)
                    LoggerService.LogError("Nodo Concepto es Requerido para la versión 3.3", TipoLog.LOG_INFO);
                _concepto = new DeserializadorConcepto();
                _concepto.deserializarConceptos(_nodoConcepto, comprobante);
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        public void deserializarImpuestos(System.Xml.XmlDocument XImpuestos, Comprobante comprobante)
        {
            try
            {
                // This absolute XPath selects only the Impuestos element directly under the root
                // Comprobante. A tag-name search would also match any Impuestos element nested
                // deeper, such as one under a Concepto.
                _nodoImpuestos = XImpuestos.SelectNodes("/cfdi:Comprobante/cfdi:Impuestos", this.varXmlNsMngr);
                if (_nodoImpuestos.Count > 0)
                {
                    _dImpuesto = new DeserializadorImpuesto();
                    // Order matters here. deserializarImpuesto creates the ImporteImpuesto with
                    // its totals, deserializarImpuestosElemets then adds the withheld and
                    // transferred entries to it, and only then is it attached to comprobante. If
                    // the second step throws, the exception is logged here and comprobante gets no
                    // taxes.
                    var impuesto = _dImpuesto.deserializarImpuesto(_nodoImpuestos, comprobante);
                    _dImpuesto.deserializarImpuestosElemets(_nodoImpuestos, comprobante, impuesto);
                    comprobante.setImporteImpuesto(impuesto);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }
        private void deserializarComplemento(System.Xml.XmlDocument XComplemento, Comprobante comprobante)
        {
            try
            {
                // GetElementsByTagName returns a list, not null, when nothing matches.
                // DeserializarComplemento is therefore also called with an empty list when the
                // document has no Complemento.
                _nodoComplemento = XComplemento.GetElementsByTagName("Complemento", "http://www.sat.gob.mx/cfd/3");
                //Los complementos son opcionales
                if (_nodoComplemento != null)
                {
                    _complemento = new DeserializarComplemento();
                    _complemento.deserializarComplemento(_nodoComplemento, comprobante);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases each stored node list and helper reader. Fields left null by sections that were
        /// skipped are passed over.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoComprobante != null)
                {
                    ((IDisposable)_nodoComprobante).Dispose();
                }
                if (_nodoCFDIRelacionados != null)
                {
                    ((IDisposable)_nodoCFDIRelacionados).Dispose();
                }
                if (_nodoEmisor != null)
                {
                    ((IDisposable)_nodoEmisor).Dispose();
                }
                if (_nodoReceptor != null)
                {
                    ((IDisposable)_nodoReceptor).Dispose();
                }
                if (_nodoConceptos != null)
                {
                    ((IDisposable)_nodoConceptos).Dispose();
                }
                if (_nodoConcepto != null)
                {
                    ((IDisposable)_nodoConcepto).Dispose();
                }
                if (_nodoImpuestos != null)
                {
                    ((IDisposable)_nodoImpuestos).Dispose();
                }
                if (_nodoComplemento != null)
                {
                    ((IDisposable)_nodoComplemento).Dispose();
                }
                if (_cfdiRelacionados != null)
                {
                    _cfdiRelacionados.Dispose();
                    _cfdiRelacionados = null;
                }
                if (_concepto != null)
                {
                    _concepto.Dispose();
                }
                if (_dImpuesto != null)
                {
                    _dImpuesto.Dispose();
                }
                if (_complemento != null)
                {
                    _complemento.Dispose();
                }
            }
        }
        /// <summary>
        /// Version 3.3 reads only comprobantes. Both retention members of IDeserializadorXML throw
        /// NotSupportedException instead of reading anything.
        /// </summary>
        public API.CFDI.src.Retenciones.Retencion deserializarRetencion(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            throw new NotSupportedException("La versión 3.3 no admite retenciones");
        }
        public Task<API.CFDI.src.Retenciones.Retencion> deserializarAsync(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            throw new NotSupportedException("La versión 3.3 no admite retenciones");
        }
    }
}
