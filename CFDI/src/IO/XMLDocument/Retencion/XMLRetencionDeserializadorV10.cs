/*
 * Reads a version 1 retention XML document, loaded from a path or URI, into an API Retencion
 * object one section at a time. Each public entry point loads the input into the shared
 * XmlDocument and registers a namespace prefix. It then calls per-section methods, and each of
 * these finds its elements by local name and namespace URI, hands the node list to a
 * section-specific deserializer and stores the result on the Retencion. Node lists and helper
 * deserializers stay in fields so Dispose can release them, so every call overwrites what the
 * previous call left. Each step catches and logs its own exceptions, so a missing or malformed
 * section leaves that part unset while later steps still run.
 */
namespace CFDI.src.IO.XMLDocument.Retencion
{
    using System;
    public class XMLRetencionDeserializadorV10 : CFDI.src.Complementos.IO.IDeserializadorXML, IDisposable
    {
        /// <summary>
        /// Namespace URI used by every element lookup in this class. It is a public static field
        /// that is not readonly, so assigning it changes the lookups of every instance.
        /// </summary>
        public static string NAME_SPACE_RETENCION_1_0 = "http://www.sat.gob.mx/esquemas/retencionpago/1";

        /// <summary>
        /// Created anew after each Load and holding only the prefix the entry point registered. It
        /// stays null until a load has run, so deserializarImpuestos depends on an entry point
        /// having prepared it first.
        /// </summary>
        private System.Xml.XmlNamespaceManager varXmlNsMngr;
        /// <summary>
        /// One document reused by every call on this instance. Each Load replaces its contents, so
        /// the section methods always read whatever input was loaded last.
        /// </summary>
        private System.Xml.XmlDocument XMLDoc;

        /// <summary>
        /// Node lists from the latest lookups, kept in fields so Dispose(bool) can release them.
        /// </summary>
        private System.Xml.XmlNodeList _nodoComprobante = null;
        private System.Xml.XmlNodeList _nodoCFDIRelacionados = null;
        private System.Xml.XmlNodeList _nodoEmisor = null;
        private System.Xml.XmlNodeList _nodoInformacionGlobal = null;
        private System.Xml.XmlNodeList _nodoReceptor = null;
        private System.Xml.XmlNodeList _nodoPeriodo = null;
        private System.Xml.XmlNodeList _nodoConceptos = null;
        private System.Xml.XmlNodeList _nodoConcepto = null;
        private System.Xml.XmlNodeList _nodoImpuestos = null;
        private System.Xml.XmlNodeList _nodoComplemento = null;

        /// <summary>
        /// Helper deserializers that Dispose(bool) releases when they are non-null. _concepto,
        /// _dImpuesto and _complemento are created by the section methods that use them.
        /// </summary>
        private CFDI.src.IO.XMLDocument.V40.CFDIRelacionadosMap.DeserializadorCFDIRelacionado _cfdiRelacionados = null;
        private CFDI.src.IO.XMLDocument.V40.ConceptoMap.DeserializadorConcepto40 _concepto = null;
        private CFDI.src.IO.XMLDocument.V40.ImpuestoMap.DeserializadorImpuesto40 _dImpuesto = null;
        private CFDI.src.IO.XMLDocument.ComplementosRetencion.DeserializarComplementoRetencion _complemento = null;

        public XMLRetencionDeserializadorV10()
        {
            XMLDoc = new System.Xml.XmlDocument();
        }

        /// <summary>
        /// Reads only the Complemento section. XmlDocument.Load treats the string as a file path or
        /// URI, not as XML text. A load failure is logged and retencion comes back unchanged; the
        /// same instance passed in is returned in every case.
        /// </summary>
        public API.CFDI.src.Retenciones.Retencion deserializar(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                XMLDoc.Load(xml);
                varXmlNsMngr = new System.Xml.XmlNamespaceManager(XMLDoc.NameTable);
                varXmlNsMngr.AddNamespace("Retenciones", XMLRetencionDeserializadorV10.NAME_SPACE_RETENCION_1_0);
                this.deserializarComplemento(XMLDoc, retencion);
            }
            catch (Exception e)
            {
                // The exception is logged at LOG_INFO level and not rethrown, so the caller gets
                // no exception and the log entry is the only trace of the failure.
                Common.Loggin.LoggerService.LogError("Error en deserializar de la versión 3.3 |" + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return retencion;
        }

        /// <summary>
        /// Runs the load, Emisor, Receptor and Complemento steps on a thread-pool thread through
        /// Task.Run and awaits them; Periodo and Totales are not read on this path. It writes the
        /// same XMLDoc and node-list fields as the synchronous methods, so overlapping calls on one
        /// instance would overwrite each other's state.
        /// </summary>
        public async System.Threading.Tasks.Task<API.CFDI.src.Retenciones.Retencion> deserializarAsync(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                await System.Threading.Tasks.Task.Run(() =>
                {
                    XMLDoc.Load(xml);
                    varXmlNsMngr = new System.Xml.XmlNamespaceManager(XMLDoc.NameTable);
                    // Registers the cfdi prefix instead of Retenciones. The section lookups below
                    // pass the namespace URI straight to GetElementsByTagName and never read this
                    // manager; only deserializarImpuestos does.
                    varXmlNsMngr.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/4");

                    this.deserializarEmisor(XMLDoc, retencion);
                    this.deserializarReceptor(XMLDoc, retencion);
                    this.deserializarComplemento(XMLDoc, retencion);
                });
            }catch(Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar de la versión 4.0 |" + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return retencion;
        }

        /// <summary>
        /// Collects every Emisor element in the version 1 namespace anywhere in the document and
        /// passes the whole list to DeserializadorEmisorV10. The returned EmpresaFiscal is stored
        /// through setEmisor.
        /// </summary>
        public void deserializarEmisor(System.Xml.XmlDocument XEmisor, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                _nodoEmisor = XEmisor.GetElementsByTagName("Emisor", NAME_SPACE_RETENCION_1_0);
                // This check only logs. The deserializer is called with the list either way, and
                // anything it throws is caught below.
                if(_nodoEmisor == null)
                    Common.Loggin.LoggerService.LogError("Nodo Emisor es Requerido para la versión 4.0", Common.src.Enum.TipoLog.LOG_INFO);

                CFDI.src.IO.XMLDocument.Retencion.V10.EmisorMap.DeserializadorEmisorV10 emisorD = new CFDI.src.IO.XMLDocument.Retencion.V10.EmisorMap.DeserializadorEmisorV10();
                EmpresaFiscal e = emisorD.deserializarEmisor(_nodoEmisor);

                retencion.setEmisor(e);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Same pattern as deserializarEmisor, applied to Receptor elements through
        /// DeserializadorReceptorV10 and stored with setReceptor.
        /// </summary>
        public void deserializarReceptor(System.Xml.XmlDocument XReceptor, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                _nodoReceptor = XReceptor.GetElementsByTagName("Receptor", NAME_SPACE_RETENCION_1_0);
                if (_nodoReceptor == null)
                    Common.Loggin.LoggerService.LogError("Nodo Receptor es Requerido para retencion", Common.src.Enum.TipoLog.LOG_INFO);

                CFDI.src.IO.XMLDocument.Retencion.V10.ReceptorMap.DeserializadorReceptorV10 receptorD = new CFDI.src.IO.XMLDocument.Retencion.V10.ReceptorMap.DeserializadorReceptorV10();
                EmpresaFiscal re = receptorD.deserializarReceptor(_nodoReceptor);

                retencion.setReceptor(re);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Reads Periodo elements through DeserializadorPeriodoV10 and stores the returned Periodo
        /// with setPeriodo.
        /// </summary>
        public void deserializarPeriodo(System.Xml.XmlDocument xPerido, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                _nodoPeriodo = xPerido.GetElementsByTagName("Periodo", NAME_SPACE_RETENCION_1_0);
                if (_nodoPeriodo == null)
                    Common.Loggin.LoggerService.LogError("Nodo Periodo es Requerido para retencion", Common.src.Enum.TipoLog.LOG_INFO);

                CFDI.src.IO.XMLDocument.Retencion.V10.PeriodoMap.DeserializadorPeriodoV10 periodoD = new CFDI.src.IO.XMLDocument.Retencion.V10.PeriodoMap.DeserializadorPeriodoV10();
                Periodo periodo = periodoD.deserializarPrerido(_nodoPeriodo);

                retencion.setPeriodo(periodo);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Looks up Totales elements but keeps them in the _nodoPeriodo field, replacing the
        /// Periodo list; after a full deserializarRetencion run, that field holds the Totales list.
        /// The totals deserializer writes into retencion itself instead of returning a value.
        /// </summary>
        public void deserializarTotales(System.Xml.XmlDocument xPerido, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                _nodoPeriodo = xPerido.GetElementsByTagName("Totales", NAME_SPACE_RETENCION_1_0);
                if (_nodoPeriodo == null)
                    Common.Loggin.LoggerService.LogError("Nodo Periodo es Requerido para retencion", Common.src.Enum.TipoLog.LOG_INFO);

                CFDI.src.IO.XMLDocument.Retencion.V10.TotalesMap.DeserializadorTotalesV10 totalD = new CFDI.src.IO.XMLDocument.Retencion.V10.TotalesMap.DeserializadorTotalesV10();
                totalD.deserializarTotalesRetentencion(_nodoPeriodo, retencion);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Finds Conceptos elements and passes the list to deserializarConcepto, which reads only
        /// its first entry. An empty list is logged and still passed on.
        /// </summary>
        public void deserializarConceptos(System.Xml.XmlDocument XConceptos, Comprobante comprobante)
        {
            try
            {
                _nodoConceptos = XConceptos.GetElementsByTagName("Conceptos", NAME_SPACE_RETENCION_1_0);
                if (_nodoConceptos.Count <= 0)
                    Common.Loggin.LoggerService.LogError("Nodo Conceptos es Requerido para la versión 4.0", Common.src.Enum.TipoLog.LOG_INFO);

                deserializarConcepto(_nodoConceptos, comprobante);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Reads the Concepto descendants of the first Conceptos element only. With an empty list,
        /// XConcepto[0] is null, the cast yields null, and the GetElementsByTagName call throws a
        /// NullReferenceException that is caught and logged. The Concepto elements go to
        /// DeserializadorConcepto40, which fills comprobante.
        /// </summary>
        private void deserializarConcepto(System.Xml.XmlNodeList XConcepto, Comprobante comprobante)
        {
            try
            {
                _nodoConcepto = ((System.Xml.XmlElement)XConcepto[0]).GetElementsByTagName("Concepto", NAME_SPACE_RETENCION_1_0);
                if (_nodoConcepto.Count <= 0)
                    Common.Loggin.LoggerService.LogError("Nodo Concepto es Requerido para la versión 4.0", Common.src.Enum.TipoLog.LOG_INFO);

                _concepto = new V40.ConceptoMap.DeserializadorConcepto40();
                _concepto.deserializarConceptos(_nodoConcepto, comprobante);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Unlike the other sections, this uses an XPath with the cfdi prefix, so it matches only
        /// when varXmlNsMngr has that prefix registered, as deserializarAsync does. Otherwise
        /// SelectNodes throws and the error is logged. When no Impuestos node exists, comprobante
        /// is left untouched.
        /// </summary>
        public void deserializarImpuestos(System.Xml.XmlDocument XImpuestos, Comprobante comprobante)
        {
            try
            {
                _nodoImpuestos = XImpuestos.SelectNodes("/cfdi:Comprobante/cfdi:Impuestos", varXmlNsMngr);
                if (_nodoImpuestos.Count > 0)
                {
                    _dImpuesto = new CFDI.src.IO.XMLDocument.V40.ImpuestoMap.DeserializadorImpuesto40();

                    // Order matters: the tax totals are read first, and
                    // deserializarImpuestosElemets then adds the individual tax elements to that
                    // same object before it is set on comprobante.
                    ImporteImpuesto importeImpuesto = _dImpuesto.deserializarImpuesto(_nodoImpuestos, comprobante);
                    _dImpuesto.deserializarImpuestosElemets(_nodoImpuestos, comprobante, importeImpuesto);
                    comprobante.setImporteImpuesto(importeImpuesto);
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Hands every Complemento element in the namespace to DeserializarComplementoRetencion,
        /// which adds its data to retencion. The null check only guards the call, so an empty list
        /// is still handed over.
        /// </summary>
        private void deserializarComplemento(System.Xml.XmlDocument XComplemento, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                _nodoComplemento = XComplemento.GetElementsByTagName("Complemento", NAME_SPACE_RETENCION_1_0);
                if(_nodoComplemento != null)
                {
                    _complemento = new CFDI.src.IO.XMLDocument.ComplementosRetencion.DeserializarComplementoRetencion();
                    _complemento.deserializarComplemento(_nodoComplemento, retencion);
                }
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Releases the cached node lists and helper deserializers through Dispose(bool), then
        /// suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is true, each non-null node-list field is cast to IDisposable and
        /// disposed, followed by the helper deserializers. Only _cfdiRelacionados is reset to null
        /// afterwards; the other fields keep their references.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_nodoComprobante != null)
                {
                    ((IDisposable)this._nodoComprobante).Dispose();
                }
                if (_nodoCFDIRelacionados != null)
                {
                    ((IDisposable)this._nodoCFDIRelacionados).Dispose();
                }
                if (_nodoEmisor != null)
                {
                    ((IDisposable)this._nodoEmisor).Dispose();
                }
                if (_nodoReceptor != null)
                {
                    ((IDisposable)this._nodoReceptor).Dispose();
                }
                if (_nodoConceptos != null)
                {
                    ((IDisposable)this._nodoConceptos).Dispose();
                }
                if (_nodoConcepto != null)
                {
                    ((IDisposable)this._nodoConcepto).Dispose();
                }
                if (_nodoImpuestos != null)
                {
                    ((IDisposable)this._nodoImpuestos).Dispose();
                }
                if (_nodoComplemento != null)
                {
                    ((IDisposable)this._nodoComplemento).Dispose();
                }

                if (_cfdiRelacionados != null)
                {
                    this._cfdiRelacionados.Dispose();
                    this._cfdiRelacionados = null;
                }
                if (_concepto != null)
                {
                    this._concepto.Dispose();
                }
                if (_dImpuesto != null)
                {
                    this._dImpuesto.Dispose();
                }
                if (_complemento != null)
                {
                    this._complemento.Dispose();
                }
            }
        }

        public Comprobante deserializar(string xml, Comprobante comprobante)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Full read: loads the document, then fills retencion from the root Retenciones element,
        /// Emisor, Receptor, Periodo, Totales and Complemento, in that order. Each step catches its
        /// own errors, so the outer catch sees only failures from Load and namespace setup. A
        /// broken section leaves the later steps running on a partly filled object.
        /// </summary>
        public API.CFDI.src.Retenciones.Retencion deserializarRetencion(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            try
            {
                XMLDoc.Load(xml);
                varXmlNsMngr = new System.Xml.XmlNamespaceManager(XMLDoc.NameTable);
                varXmlNsMngr.AddNamespace("Retenciones", XMLRetencionDeserializadorV10.NAME_SPACE_RETENCION_1_0);
                // The root is read first, from the XMLDoc field that the Load above has just
                // filled.
                this.deserializarRetencion(retencion);
                this.deserializarEmisor(XMLDoc, retencion);
                this.deserializarReceptor(XMLDoc, retencion);
                this.deserializarPeriodo(XMLDoc, retencion);
                this.deserializarTotales(XMLDoc, retencion);
                this.deserializarComplemento(XMLDoc, retencion);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en deserializar de la versión 3.3 |" + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }

            return retencion;
        }

        /// <summary>
        /// Reads from the XMLDoc field rather than a parameter, so it relies on an earlier Load.
        /// The Retenciones element list goes to DeserilizadorRetencionV10, which writes the
        /// root-level data into the given object.
        /// </summary>
        public void deserializarRetencion(API.CFDI.src.Retenciones.Retencion comprobante)
        {
            try
            {
                _nodoComprobante = XMLDoc.GetElementsByTagName("Retenciones", NAME_SPACE_RETENCION_1_0);
                if (_nodoComprobante == null)
                    Common.Loggin.LoggerService.LogError("Nodo Rtencion es Requerido", Common.src.Enum.TipoLog.LOG_INFO);

                CFDI.src.IO.XMLDocument.Retencion.V10.RetencionMap.DeserilizadorRetencionV10 retenD = new CFDI.src.IO.XMLDocument.Retencion.V10.RetencionMap.DeserilizadorRetencionV10();
                retenD.DRetencion(_nodoComprobante, comprobante);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError(e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public System.Threading.Tasks.Task<Comprobante> deserializarAsync(string xml, Comprobante comprobante)
        {
            throw new NotImplementedException();
        }
    }
}
