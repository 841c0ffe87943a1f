/*
 * Drives reading of a whole CFDI 4.0 document: deserializar or deserializarAsync loads it into one
 * reused XmlDocument, binds the cfdi prefix, then calls the section readers in a fixed order, each
 * writing its result onto the caller's Comprobante, which is then returned. Sections are located
 * by local name and namespace, except Impuestos, which uses an XPath that needs the prefix bound
 * first. Per-section readers are stored in fields alongside the node lists they were given.
 * Retention documents are refused by both deserializarRetencion overloads.
 */
using CFDI.src.Complementos.IO;
using CFDI.src.IO.XMLDocument.Complementos;
using CFDI.src.IO.XMLDocument.V40.ComprobanteMap;
using CFDI.src.IO.XMLDocument.V40.CFDIRelacionadosMap;
using CFDI.src.IO.XMLDocument.V40.EmisorMap;
using CFDI.src.IO.XMLDocument.V40.ImpuestoMap;
using CFDI.src.IO.XMLDocument.V40.ReceptorMap;
using CFDI.src.IO.XMLDocument.V40.ConceptoMap;
using CFDI.src.IO.XMLDocument.V40.InformacionGlobalMap;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V40
{
    /// <summary>
    /// Fills a Comprobante from a CFDI 4.0 XML document. Each section is read in its own try/catch,
    /// so one failure is logged and the other sections are still read; only a Comprobante header
    /// that cannot be read is rethrown to the caller. Node lists and sub-readers are kept in fields
    /// so that Dispose can release them.
    /// </summary>
    public class XMLDocumentDeserializadorV40 : IDeserializadorXML, IDisposable
    {
        //Propiedades
        private XmlNodeList _nodoComprobante = null;
        private XmlNodeList _nodoCFDIRelacionados = null;
        private XmlNodeList _nodoEmisor = null;
        private XmlNodeList _nodoInformacionGlobal = null;
        private XmlNodeList _nodoReceptor = null;
        private XmlNodeList _nodoConceptos = null;
        /// <summary>
        /// Holds the Concepto elements found under the first Conceptos element, while
        /// _nodoConceptos holds the container list itself.
        /// </summary>
        private XmlNodeList _nodoConcepto = null;
        private XmlNodeList _nodoImpuestos = null;
        private XmlNodeList _nodoComplemento = null;
        /// <summary>
        /// Binds the cfdi prefix for the XPath in deserializarImpuestos; it is null until
        /// deserializar or deserializarAsync has run, so a direct call to deserializarImpuestos
        /// before that fails and is logged.
        /// </summary>
        private XmlNamespaceManager varXmlNsMngr;
        private DeserializadorCFDIRelacionado _cfdiRelacionados = null;
        private DeserializadorConcepto40 _concepto = null;
        private DeserializadorImpuesto40 _dImpuesto = null;
        private DeserializarComplemento _complemento = null;
        /// <summary>
        /// Created once in the constructor; each Load replaces its contents, so one instance works
        /// on one document at a time.
        /// </summary>
        private XmlDocument XMLDoc;

        /// <summary>
        /// Namespace del CFDI versión 4.0
        /// </summary>
        public static string NAME_SPACE_CFD_4_0 = "http://www.sat.gob.mx/cfd/4";
        /// <summary>
        /// Constructor de deserializador de XML de CFDI de la version 4.0         
        /// </summary>
        public XMLDocumentDeserializadorV40()
        {
            this.XMLDoc = new XmlDocument();
        }

        /// <summary>
        /// Deserializa la información del CFDI. | Versión 4.0
        /// XMLDocument
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="comprobante"></param>
        /// <returns>Comprobante</returns>
        public Comprobante deserializar(string xml, Comprobante comprobante)
        {
            try
            {
                // XmlDocument.Load(string) treats xml as a file path or URL, not as XML text.
                this.XMLDoc.Load(xml);

                varXmlNsMngr = new XmlNamespaceManager(XMLDoc.NameTable);
                // Same URI as NAME_SPACE_CFD_4_0; the prefix must be bound before
                // deserializarImpuestos runs its XPath.
                varXmlNsMngr.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/4");

                // Requeridos
                this.deserializarComprobante(comprobante);
                // Reached only if the header read succeeded, since deserializarComprobante
                // rethrows; the remaining readers each write a different part of comprobante.
                this.deserializarCFDIRelacionados(XMLDoc, comprobante);
                this.deserializarEmisor(XMLDoc, comprobante);
                this.deserializarReceptor(XMLDoc, comprobante);
                this.deserializarConceptos(XMLDoc, comprobante);

                //Opcionales
                this.deserializarImpuestos(XMLDoc, comprobante);
                this.deserializarInformacionGlobal(XMLDoc, comprobante);
                // Complemento is read last, when every other section has already been written onto
                // comprobante.
                this.deserializarComplemento(XMLDoc, comprobante);

            }
            catch(Exception ex)
            {
                // Any exception ends the remaining steps here and is rethrown to the caller.
                LoggerService.LogError("Error en deserializar de la versión 3.3 |" + ex.Message, TipoLog.LOG_INFO);
                throw;
            }
            // Returns the same instance that was passed in, now filled.
            return comprobante;
        }

        /// <summary>
        /// Deserializa la información del CFDI de manera asíncrona. | Versión 4.0
        /// XMLDocument
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="comprobante"></param>
        /// <returns>Comprobante</returns>
        public async Task<Comprobante> deserializarAsync(string xml, Comprobante comprobante)
        {
            try
            {
                // The whole sequence runs on a thread-pool thread; an exception thrown inside
                // resurfaces at the await and reaches the catch below.
                await Task.Run(() =>
                {
                    // Shares XMLDoc and varXmlNsMngr with the synchronous path, so the two must
                    // not run at once on one instance.
                    this.XMLDoc.Load(xml);

                    varXmlNsMngr = new XmlNamespaceManager(XMLDoc.NameTable);
                    varXmlNsMngr.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/4");

                    // Requeridos
                    this.deserializarComprobante(comprobante);
                    this.deserializarCFDIRelacionados(XMLDoc, comprobante);
                    this.deserializarEmisor(XMLDoc, comprobante);
                    this.deserializarReceptor(XMLDoc, comprobante);
                    this.deserializarConceptos(XMLDoc, comprobante);
                    //Opcionales
                    this.deserializarImpuestos(XMLDoc, comprobante);
                    this.deserializarInformacionGlobal(XMLDoc, comprobante);
                    this.deserializarComplemento(XMLDoc, comprobante);
                });
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en deserializar de la versión 4.0 |" + e.Message, TipoLog.LOG_INFO);
                throw;
            }
            return comprobante;
        }

        /// <summary>
        /// Deserializa el nodo Comprobante. | Versión 4.0
        /// </summary>
        /// <param name="comprobante"></param>
        public void deserializarComprobante(Comprobante comprobante)
        {
            try
            {
                // Matches any element named Comprobante in the 4.0 namespace at any depth, and the
                // whole list goes to DComprobante.
                this._nodoComprobante = this.XMLDoc.GetElementsByTagName("Comprobante", NAME_SPACE_CFD_4_0);
                if (this._nodoComprobante == null)
                    LoggerService.LogError("Nodo Comprobante es Requerido", TipoLog.LOG_INFO);

                // A fresh header reader is created on each call and not kept in a field, so
                // Dispose never sees it.
                DeserilizadorComprobante40 comprobanteV = new CFDI.src.IO.XMLDocument.V40.ComprobanteMap.DeserilizadorComprobante40();
                comprobanteV.DComprobante(this._nodoComprobante, comprobante);

            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
                // Rethrown, unlike the other section readers, so deserializar stops and logs the
                // error a second time.
                throw;
            }
        }

        /// <summary>
        /// Deserializa el nodo CFDIRelacionados. | Versión 4.0
        /// </summary>
        /// <param name="XCFDIRelacionados"></param>
        /// <param name="comprobante"></param>
        public void deserializarCFDIRelacionados(XmlDocument XCFDIRelacionados, Comprobante comprobante)
        {
            try
            {
                // The reader is created only when at least one CfdiRelacionados element exists,
                // and is kept in a field so Dispose can release it.
                this._nodoCFDIRelacionados = XCFDIRelacionados.GetElementsByTagName("CfdiRelacionados", NAME_SPACE_CFD_4_0);
                if (this._nodoCFDIRelacionados.Count > 0)
                {
                    this._cfdiRelacionados = new DeserializadorCFDIRelacionado();
                    // The reader receives comprobante itself; the returned value is held only in
                    // this local.
                    CFDIRelacionados cr = this._cfdiRelacionados.deserializarCFDIRelacionados(this._nodoCFDIRelacionados, comprobante);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Deserializa el nodo Emisor de CFDI. | Versión 4.0
        /// </summary>
        /// <param name="XEmisor"></param>
        /// <param name="comprobante"></param>
        public void deserializarEmisor(XmlDocument XEmisor, Comprobante comprobante)
        {
            try
            {
                // Any Emisor element in the 4.0 namespace counts, wherever it sits in the
                // document.
                this._nodoEmisor = XEmisor.GetElementsByTagName("Emisor", NAME_SPACE_CFD_4_0);
                if (this._nodoEmisor == null)
                    LoggerService.LogError("Nodo Emisor es Requerido para la versión 4.0", TipoLog.LOG_INFO);

                DeserializadorEmisor40 emisorV = new DeserializadorEmisor40();
                EmpresaFiscal emisor = emisorV.deserializarEmisor(this._nodoEmisor);
                // Only reached if reading succeeded; on an exception comprobante keeps whatever
                // emisor it had before.
                comprobante.setEmisor(emisor);

            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// <para>Deserializa el nodo Receptor del CFDI. | Versión 4.0</para>
        /// </summary>
        /// <param name="XReceptor"></param>
        /// <param name="comprobante"></param>
        public void deserializarReceptor(XmlDocument XReceptor, Comprobante comprobante)
        {
            try
            {
                // Any Receptor element in the 4.0 namespace counts, wherever it sits in the
                // document.
                this._nodoReceptor = XReceptor.GetElementsByTagName("Receptor", NAME_SPACE_CFD_4_0);
                if (this._nodoReceptor == null)
                    LoggerService.LogError("Nodo Receptor es Requerido para la versión 4.0", TipoLog.LOG_INFO);

                DeserializadorReceptor40 receptorV = new DeserializadorReceptor40();
                EmpresaFiscal receptor = receptorV.deserializarReceptor(this._nodoReceptor);
                // Only reached if reading succeeded; on an exception comprobante keeps whatever
                // receptor it had before.
                comprobante.setReceptor(receptor);

            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }

        }

        /// <summary>
        /// <para>Deserializa el nodo Conceptos del CFDI. | Versión 4.0</para>
        /// </summary>
        /// <param name="XConceptos"></param>
        /// <param name="comprobante"></param>
        public void deserializarConceptos(XmlDocument XConceptos, Comprobante comprobante)
        {
            try
            {
                this._nodoConceptos = XConceptos.GetElementsByTagName("Conceptos", NAME_SPACE_CFD_4_0);
                // A missing Conceptos is only logged; the next call still runs, finds XConcepto[0]
                // null, and the resulting exception is logged inside deserializarConcepto.
                if (this._nodoConceptos.Count <= 0)
                    LoggerService.LogError("Nodo Conceptos es Requerido para la versión 4.0", TipoLog.LOG_INFO);
                this.deserializarConcepto(this._nodoConceptos, comprobante);

            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }

        }

        /// <summary>
        /// <para>Deserializa el nodo Concepto del CFDI. | Versión 4.0</para>
        /// </summary>
        /// <param name="XConcepto"></param>
        /// <param name="comprobante"></param>
        private void deserializarConcepto(XmlNodeList XConcepto, Comprobante comprobante)
        {
            try
            {
                // Only the first Conceptos element is searched for Concepto entries.
                this._nodoConcepto = ((XmlElement)XConcepto[0]).GetElementsByTagName("Concepto", NAME_SPACE_CFD_4_0);
                if (this._nodoConcepto.Count <= 0)
                    LoggerService.LogError("Nodo Concepto es Requerido para la versión 4.0", TipoLog.LOG_INFO);
                this._concepto = new DeserializadorConcepto40();
                // The reader writes the items onto comprobante itself; nothing is returned here.
                this._concepto.deserializarConceptos(this._nodoConcepto, comprobante);

            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// <para>Deserializa el nodo Impuestos del CFDI. | Versión 4.0</para>
        /// </summary>
        /// <param name="XImpuestos"></param>
        /// <param name="comprobante"></param>
        public void deserializarImpuestos(XmlDocument XImpuestos, Comprobante comprobante)
        {
            try
            {
                // The absolute XPath selects only an Impuestos element that is a direct child of
                // the root Comprobante, while the tag-name searches used elsewhere would also
                // match deeper elements of the same name.
                this._nodoImpuestos = XImpuestos.SelectNodes("/cfdi:Comprobante/cfdi:Impuestos", varXmlNsMngr);

                if (this._nodoImpuestos.Count > 0)
                {
                    this._dImpuesto = new DeserializadorImpuesto40();
                    // Totals are read first, then the same ImporteImpuesto receives the tax lines;
                    // comprobante gets it only if both steps finish, because an exception skips
                    // setImporteImpuesto.
                    ImporteImpuesto impuesto = this._dImpuesto.deserializarImpuesto(this._nodoImpuestos, comprobante);
                    this._dImpuesto.deserializarImpuestosElemets(this._nodoImpuestos, comprobante, impuesto);
                    comprobante.setImporteImpuesto(impuesto);
                }

            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }



        /// <summary>
        /// <para>Deserializa el nodo Complemento del CFDI. | Versión 4.0</para>
        /// </summary>
        /// <param name="XComplemento"></param>
        /// <param name="comprobante"></param>
        private void deserializarComplemento(XmlDocument XComplemento, Comprobante comprobante)
        {
            try
            {
                // Matches Complemento elements at any depth in the 4.0 namespace, and the list is
                // handed as a whole to the complement reader.
                this._nodoComplemento = XComplemento.GetElementsByTagName("Complemento", "http://www.sat.gob.mx/cfd/4");
                if (this._nodoComplemento != null)
                {
                    this._complemento = new DeserializarComplemento();
                    this._complemento.deserializarComplemento(this._nodoComplemento, comprobante);
                }
            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// <para>Deserializa el nodo InformacionGlobal del CFDI. | Versión 4.0</para>
        /// </summary>
        /// <param name="XInformacionGlobal"></param>
        /// <param name="comprobante"></param>
        public void deserializarInformacionGlobal(XmlDocument XInformacionGlobal, Comprobante comprobante)
        {
            try
            {
                this._nodoInformacionGlobal = XInformacionGlobal.GetElementsByTagName("InformacionGlobal", NAME_SPACE_CFD_4_0);
                // InformacionGlobal is optional, and comprobante is left unchanged when it is
                // absent or its reading fails.
                if (this._nodoInformacionGlobal.Count > 0)
                {
                    DeserializadorInformacionGlobal40 deserializadorInformacionGlobal = new DeserializadorInformacionGlobal40();
                    InformacionGlobal informacionGlobal = deserializadorInformacionGlobal.deserializarInformacionGlobal(this._nodoInformacionGlobal);
                    comprobante.setInformacionGlobal(informacionGlobal);
                }

            }
            catch (Exception e)
            {
                LoggerService.LogError(e.Message, TipoLog.LOG_INFO);
            }
        }

        //IDisposable
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Node lists are released first, then the sub-readers; only _cfdiRelacionados is set
            // to null afterwards.
            if (disposing)
            {
                // dispose managed state (managed objects)
                if (this._nodoComprobante != null)
                {
                    ((IDisposable)this._nodoComprobante).Dispose();
                }
                if (this._nodoCFDIRelacionados != null)
                {
                    ((IDisposable)this._nodoCFDIRelacionados).Dispose();
                }
                if (this._nodoEmisor != null)
                {
                    ((IDisposable)this._nodoEmisor).Dispose();
                }
                if (this._nodoReceptor != null)
                {
                    ((IDisposable)this._nodoReceptor).Dispose();
                }
                if (this._nodoConceptos != null)
                {
                    ((IDisposable)this._nodoConceptos).Dispose();
                }
                if (this._nodoConcepto != null)
                {
                    ((IDisposable)this._nodoConcepto).Dispose();
                }
                if (this._nodoImpuestos != null)
                {
                    ((IDisposable)this._nodoImpuestos).Dispose();
                }
                if (this._nodoComplemento != null)
                {
                    ((IDisposable)this._nodoComplemento).Dispose();
                }
                if (this._cfdiRelacionados != null)
                {
                    this._cfdiRelacionados.Dispose();
                    this._cfdiRelacionados = null;
                }
                if (this._concepto != null)
                {
                    this._concepto.Dispose();
                }
                if (this._dImpuesto != null)
                {
                    this._dImpuesto.Dispose();
                }
                if (this._complemento != null)
                {
                    this._complemento.Dispose();
                }
            }
        }
        /// <summary>
        /// This class reads comprobantes only, so asking it for a Retencion always throws
        /// NotSupportedException.
        /// </summary>
        public API.CFDI.src.Retenciones.Retencion deserializarRetencion(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            throw new NotSupportedException("La versión 4.0 no admite retenciones");
        }
        /// <summary>
        /// Not marked async, so the exception is thrown at the call itself rather than stored in a
        /// returned Task.
        /// </summary>
        public Task<API.CFDI.src.Retenciones.Retencion> deserializarAsync(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            throw new NotSupportedException("La versión 4.0 no admite retenciones");
        }
    }
}
