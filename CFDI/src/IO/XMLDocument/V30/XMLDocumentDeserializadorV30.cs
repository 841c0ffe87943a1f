/*
 * Reads a version 3.0 CFDI XML into a caller-supplied Comprobante, filling it in place and
 * returning the same object. deserializar loads the document, then runs the section readers in a
 * fixed order: comprobante attributes, Emisor, Receptor, Conceptos, Impuestos and Complemento.
 * Each reader finds its elements by name in the CFD 3 namespace and hands them to a section
 * converter. Node lists and converters are stored in instance fields for Dispose, and each call
 * overwrites them, so concurrent calls on one instance share this state. Retention documents are
 * rejected because this version has no form for them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CFDI.src.Complementos.IO;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V30
{
    /// <summary>
    /// Implements IDeserializadorXML for version 3.0 comprobantes. The retention members of that
    /// interface throw instead of reading.
    /// </summary>
    public class XMLDocumentDeserializadorV30 : IDeserializadorXML, IDisposable
    {
        /// <summary>
        /// Each list is replaced on every read, and Dispose releases whatever the last read left.
        /// </summary>
        private XmlNodeList _nodoComprobante = null;
        private XmlNodeList _nodoEmisor = null;
        private XmlNodeList _nodoReceptor = null;
        private XmlNodeList _nodoConceptos = null;
        private XmlNodeList _nodoConcepto = null;
        private XmlNodeList _nodoImpuestos = null;
        private XmlNodeList _nodoComplemento = null;

        /// <summary>
        /// Only the converters whose section was reached are non-null. They are held so that
        /// Dispose can release them.
        /// </summary>
        private EmisorDeserializador.ConversorEmisor _conversorEmisor = null;
        private ReceptorDeserializador.ConversorReceptor _conversorReceptor = null;
        private ConceptoDeserializador.ConversorConcepto _concepto = null;
        private ImpuestosDeserializador.ConversorImpuestos _conversorImpuesto = null;
        private XmlNamespaceManager varXmlNsMngr;
        private CFDI.src.IO.XMLDocument.Complementos.DeserializarComplemento _complemento = null;


        /// <summary>
        /// Namespace URI used for every element lookup in this class. Because it is a public static
        /// field, a change affects all instances.
        /// </summary>
        public static string NAME_SPACE_CFD_3_0 = "http://www.sat.gob.mx/cfd/3";
        /// <summary>
        /// Deserializa el Documento XML de la versión 3.0
        /// </summary>
        /// <param name="xml">nodo xml en string</param>
        /// <param name="comprobante">comprobante</param>
        /// <returns></returns>
        public Comprobante deserializar(string xml, Comprobante comprobante)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // XmlDocument.Load(string) treats xml as a file path or URI to read from, not as
                // XML text.
                doc.Load(xml);
                varXmlNsMngr = new XmlNamespaceManager(doc.NameTable);
                varXmlNsMngr.AddNamespace("cfdi", NAME_SPACE_CFD_3_0);
                // Sections are read in this fixed order into the same comprobante. The Receptor
                // and Impuestos converters log their own errors and return a partial or null
                // result, so their failures do not reach the catch below. A missing Conceptos or
                // Concepto element does reach it.
                deserializadorComprobante(doc, comprobante);
                deserializadorEmisor(doc, comprobante);
                deserializadorReceptor(doc, comprobante);
                deserializadorConceptos(doc, comprobante);
                deserializadorImpuestos(doc, comprobante);
                deserializadorComplementos(doc, comprobante);

            }
            catch (Exception)
            {
                // Any failure is replaced by this generic exception. The original is not attached
                // as an inner exception, so its type and message do not reach the caller.
                throw new Exception("Error en deserializar el comprobante de la  versión 3.0 ");
            }
            return comprobante;
        }
        /// <summary>
        /// async Deserializa el Documento XML de la versión 3.0
        /// </summary>
        /// <param name="xml">nodo xml en string</param>
        /// <param name="comprobante">comprobante</param>
        /// <returns></returns>
        public async Task<Comprobante> deserializarAsync(string xml, Comprobante comprobante)
        {
            try
            {
                // The same sequence runs on a thread-pool thread. It writes the same instance
                // fields as deserializar, so overlapping calls on one instance share the node
                // lists, converters and namespace manager.
                await Task.Run(delegate ()
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.Load(xml);
                    varXmlNsMngr = new XmlNamespaceManager(doc.NameTable);
                    varXmlNsMngr.AddNamespace("cfdi", NAME_SPACE_CFD_3_0);
                    deserializadorComprobante(doc, comprobante);
                    deserializadorEmisor(doc, comprobante);
                    deserializadorReceptor(doc, comprobante);
                    deserializadorConceptos(doc, comprobante);
                    deserializadorImpuestos(doc, comprobante);
                    deserializadorComplementos(doc, comprobante);
                });
            }
            catch (Exception)
            {
                throw new Exception("Error en deserializar el comprobante de la  versión 3.0 ");
            }
            return comprobante;
        }
        /// <summary>
        /// Deserializa el comprobante XML versión 3
        /// </summary>
        /// <param name="xmlDoc">Documento</param>
        /// <param name="comprobante">comprobante</param>
        private void deserializadorComprobante(System.Xml.XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                // GetElementsByTagName returns an empty list rather than null, so a document
                // without a Comprobante element reaches the converter with an empty list.
                _nodoComprobante = xmlDoc.GetElementsByTagName("Comprobante", NAME_SPACE_CFD_3_0);
                if (_nodoComprobante == null)
                    throw new Exception("Nodo comprobante es requerido para la versión 3.0");

                var conversorComprobante = new ComprobanteDeserializador.ConversorComprobante();
                conversorComprobante.deserializadorComprobante(_nodoComprobante, comprobante);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deserializa el comprobante Emisor  el comprobante XML versión 3
        /// </summary>
        /// <param name="xmlDoc">Documento</param>
        /// <param name="comprobante">comprobante</param>
        private void deserializadorEmisor(System.Xml.XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                // The list holds every Emisor in the CFD 3 namespace anywhere in the document, and
                // ConversorEmisor decides which to use.
                _nodoEmisor = xmlDoc.GetElementsByTagName("Emisor", NAME_SPACE_CFD_3_0);
                if (_nodoEmisor == null)
                    throw new Exception("Nodo Emisor es Requerido para la versión 3.2");

                _conversorEmisor = new EmisorDeserializador.ConversorEmisor();
                var emisor = _conversorEmisor.deserializadorEmisor(_nodoEmisor);
                comprobante.setEmisor(emisor);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deserializa el comprobante Receptor  el comprobante XML versión 3
        /// </summary>
        /// <param name="xmlDoc">Documento</param>
        /// <param name="comprobante">comprobante</param>
        private void deserializadorReceptor(System.Xml.XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                _nodoReceptor = xmlDoc.GetElementsByTagName("Receptor", NAME_SPACE_CFD_3_0);
                if (_nodoReceptor == null)
                    throw new Exception("Nodo Receptor es Requerido para la versión 3.0");

                _conversorReceptor = new ReceptorDeserializador.ConversorReceptor();
                // ConversorReceptor logs its own errors and may return null or a receptor without
                // an address; either result is stored as it is.
                var receptor = _conversorReceptor.deserializador(_nodoReceptor);
                comprobante.setReceptor(receptor);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deserializa el comprobante Concepto  el comprobante XML versión 3
        /// </summary>
        /// <param name="xmlDoc">Documento</param>
        /// <param name="comprobante">comprobante</param>
        private void deserializadorConceptos(System.Xml.XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                _nodoConceptos = xmlDoc.GetElementsByTagName("Conceptos", NAME_SPACE_CFD_3_0);
    
                // Unlike the other sections, Conceptos is enforced. An empty list throws here, and
                // deserializar turns that into its generic exception.
                if (_nodoConceptos.Count <=0 )
                    throw new Exception("Nodo Conceptos es Requerido  para la versión 3.0");

                deserializarConcepto(_nodoConceptos, comprobante);
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void deserializarConcepto(XmlNodeList XConcepto, Comprobante comprobante)
        {
            try
            {
                // Only Concepto elements under the first Conceptos group are read. Because
                // GetElementsByTagName searches all descendants, any Concepto in the namespace
                // nested deeper in that group is included too.
                _nodoConcepto = (XConcepto[0] as System.Xml.XmlElement).GetElementsByTagName("Concepto", NAME_SPACE_CFD_3_0);
                if (_nodoConcepto.Count <= 0)
                    throw new Exception("Nodo Concepto es Requerido  para la versión 3.0");
                _concepto = new ConceptoDeserializador.ConversorConcepto();
                // The converter adds each concept to comprobante itself.
                _concepto.deserializarConceptos(_nodoConcepto, comprobante);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deserializa el comprobante Impuestos  el comprobante XML versión 3
        /// </summary>
        /// <param name="xmlDoc">Documento</param>
        /// <param name="comprobante">comprobante</param>
        private void deserializadorImpuestos(System.Xml.XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                // Matches every Impuestos element in the namespace anywhere in the document.
                // ConversorImpuestos reads only the first one in document order, and its null
                // result on failure is stored as it is.
                _nodoImpuestos = xmlDoc.GetElementsByTagName("Impuestos", NAME_SPACE_CFD_3_0);

                if (_nodoImpuestos != null)
                {
                    _conversorImpuesto = new ImpuestosDeserializador.ConversorImpuestos();
                    var impuesto = _conversorImpuesto.deserializadorImpuestos(_nodoImpuestos);
                    comprobante.setImporteImpuesto(impuesto);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deserializa los Complementos  el comprobante XML versión 3
        /// </summary>
        /// <param name="xmlDoc">Documento</param>
        /// <param name="comprobante">comprobante</param>
        private void deserializadorComplementos(System.Xml.XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                // Complemento is optional. With no match, the comprobante's complements are left
                // untouched.
                _nodoComplemento = xmlDoc.GetElementsByTagName("Complemento", NAME_SPACE_CFD_3_0);
                if (_nodoComplemento.Count >0)
                {
                    _complemento = new CFDI.src.IO.XMLDocument.Complementos.DeserializarComplemento();
                    _complemento.deserializarComplemento(_nodoComplemento, comprobante);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        // - Implementación Disposable;
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {

            // Node lists are disposed first, then each converter. Each converter field is also set
            // to null, so a second Dispose skips it.
            if (disposing)
            {
                if (_nodoComprobante != null)
                {
                    ((IDisposable)_nodoComprobante).Dispose();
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

                if (_conversorEmisor != null)
                {
                    _conversorEmisor.Dispose();
                    _conversorEmisor = null;
                }
                if (_conversorReceptor != null)
                {
                    _conversorReceptor.Dispose();
                    _conversorReceptor = null;
                }
                if (_concepto != null)
                {
                    _concepto.Dispose();
                    _concepto = null;
                }
                if (_conversorImpuesto != null)
                {
                    _conversorImpuesto.Dispose();
                    _conversorImpuesto = null;
                }

                if (_complemento != null)
                {
                    _complemento.Dispose();
                    _complemento = null;
                }
            }

        }
        public API.CFDI.src.Retenciones.Retencion deserializarRetencion(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            // Version 3.0 has no retention document, so this member throws NotSupportedException
            // instead of reading.
            throw new NotSupportedException("La versión 3.0 no admite retenciones");
        }
        /// <summary>
        /// Because this overload is not async, it throws when called rather than returning a
        /// faulted task.
        /// </summary>
        public Task<API.CFDI.src.Retenciones.Retencion> deserializarAsync(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            throw new NotSupportedException("La versión 3.0 no admite retenciones");
        }
    }
}
