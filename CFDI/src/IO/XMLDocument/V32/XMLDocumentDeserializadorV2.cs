/*
 * Reads a CFDI version 3.2 invoice into a caller-supplied Comprobante by loading the XML and
 * running the section readers in a fixed order: Comprobante, Emisor, Receptor, Conceptos,
 * Impuestos and Complemento. Each reader finds its elements by local name in the CFD 3 namespace
 * anywhere in the document and delegates to a per-section converter. It stores both the node lists
 * and the converters in fields so Dispose can release them. The synchronous and async entry points
 * share that sequence and those fields. Any exception that reaches them is replaced by one generic
 * exception, and withholding documents are rejected as unsupported.
 */
using CFDI.src.Complementos.IO;
using CFDI.src.IO.XMLDocument.Complementos;
using CFDI.src.IO.XMLDocument.V32.ConceptoDeserializador;
using CFDI.src.IO.XMLDocument.V32.EmisorDeserializador;
using CFDI.src.IO.XMLDocument.V32.EmisorDeserializador.RegimenFiscalDeserializador;
using CFDI.src.IO.XMLDocument.V32.ImpuestosDeserializador;
using CFDI.src.IO.XMLDocument.V32.ReceptorDeserializador;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace CFDI.src.IO.XMLDocument.V32
{
    public class XMLDocumentDeserializadorV2 : IDeserializadorXML, IDisposable
    {
        private XmlNamespaceManager varXmlNsMngr;
        #region XMLNAMESPACE

        /// <summary>
        /// Namespace URI for CFD 3.2 elements. The converters in these deserializers pass it to
        /// GetElementsByTagName, so lookups match only nodes in this namespace.
        /// </summary>
        public static string NAME_SPACE_CFD_3_2 = "http://www.sat.gob.mx/cfd/3";


        #endregion

        #region NODO COMPROBANTE
        private XmlNodeList _nodoComprobante = null;

        #endregion

        #region NODO EMISOR 
        /// <summary>
        /// Node lists and converters are kept per section from the last parse. Dispose releases the
        /// lists, and disposes and clears the converters.
        /// </summary>
        private XmlNodeList _nodoEmisor = null;
        private ConversorEmisor _conversorEmisor = null;
        #endregion

        #region NODO RECEPTOR 

        private XmlNodeList _nodoReceptor = null;
        private ConversorReceptor _conversorReceptor = null;

        #endregion

        #region NODO CONCEPTO 

        private XmlNodeList _nodoConceptos = null;
        private XmlNodeList _nodoConcepto = null;

        private ConceptoDeserializador.ConversorConcepto _concepto = null;
        #endregion

        #region NODO IMPUESTOS
        private XmlNodeList _nodoImpuestos = null;
        private ConversorImpuestos _conversorImpuesto = null;

        #endregion


        #region NODO COMPLEMENTOS

        private DeserializarComplemento _complemento = null;
        private XmlNodeList _nodoComplemento = null;

        #endregion

        #region METODOS

        /// <summary>
        /// XmlDocument.Load with a string treats it as a file path or URI, not as XML text.
        /// comprobante is filled in place and the same instance is returned.
        /// </summary>
        public Comprobante deserializar(String xml, Comprobante comprobante)
        {
            try
            {
                XmlDocument _xmlDoc = new XmlDocument();

                _xmlDoc.Load(xml);

                varXmlNsMngr = new XmlNamespaceManager(_xmlDoc.NameTable);
                varXmlNsMngr.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/3");


                // A step that throws stops all later ones. The Emisor, Receptor and Impuestos
                // converters log their own errors instead of throwing, so those sections can end
                // up null while the sequence continues.
                this.deserializadorComprobante(_xmlDoc, comprobante);

                this.deserializadorEmisor(_xmlDoc, comprobante);

                this.deserializadorReceptor(_xmlDoc, comprobante);

                this.deserializadorConceptos(_xmlDoc, comprobante);

                this.deserializadorImpuestos(_xmlDoc, comprobante);

                this.deserializadorComplementos(_xmlDoc, comprobante);


            }
            catch (Exception )
            {

                // The caught exception, including the required-node messages thrown below, is not
                // attached; callers see only this message.
                throw new Exception("Error en deserializar el comprobante de la  versión 3.2 ");
            }
            return comprobante;
        }
        /// <summary>
        /// Runs the same load-and-read sequence on a thread-pool thread via Task.Run. Awaiting
        /// rethrows any failure from the lambda, which the catch turns into the same generic
        /// exception. It writes the same instance fields as deserializar.
        /// </summary>
        public  async Task<Comprobante> deserializarAsync(String xml, Comprobante comprobante)
        {
            try
            {
                await Task.Run(() =>
                {
                    XmlDocument _xmlDoc = new XmlDocument();

                    _xmlDoc.Load(xml);

                    varXmlNsMngr = new XmlNamespaceManager(_xmlDoc.NameTable);
                    varXmlNsMngr.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/3");


                    this.deserializadorComprobante(_xmlDoc, comprobante);

                    this.deserializadorEmisor(_xmlDoc, comprobante);

                    this.deserializadorReceptor(_xmlDoc, comprobante);

                    this.deserializadorConceptos(_xmlDoc, comprobante);

                    this.deserializadorImpuestos(_xmlDoc, comprobante);

                    this.deserializadorComplementos(_xmlDoc, comprobante);

                });
            }
            catch (Exception )
            {

                throw new Exception("Error en deserializar el comprobante de la  versión 3.2 ");
            }
            return comprobante;
        }

        /// <summary>
        /// Finds Comprobante elements anywhere in the document and hands the whole list to the
        /// Comprobante converter, which writes into comprobante.
        /// </summary>
        private void deserializadorComprobante(XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                _nodoComprobante = xmlDoc.GetElementsByTagName("Comprobante", NAME_SPACE_CFD_3_2);
                if (_nodoComprobante == null)
                    throw new Exception("Nodo comprobante es requerido para la versión 3.2");

                ComprobanteDeserializador.ConversorComprobante conversorComprobante = new ComprobanteDeserializador.ConversorComprobante();



                conversorComprobante.deserializadorComprobante(_nodoComprobante, comprobante);

            }
            catch (Exception)
            {

                throw;
            }
        }

        private void deserializadorEmisor(XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                _nodoEmisor = xmlDoc.GetElementsByTagName("Emisor", NAME_SPACE_CFD_3_2);

                if (_nodoEmisor == null)
                {
                    throw new Exception("Nodo Emisor es Requerido para la versión 3.2");
                }
                this._conversorEmisor = new ConversorEmisor();
                // This converter logs and swallows its own errors, so a missing or unreadable
                // issuer comes back as null and setEmisor receives null.
                EmpresaFiscal emisor = this._conversorEmisor.deserializadorEmisor(_nodoEmisor);


                comprobante.setEmisor(emisor);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void deserializadorReceptor(XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                _nodoReceptor = xmlDoc.GetElementsByTagName("Receptor", NAME_SPACE_CFD_3_2);

                if (_nodoReceptor == null)
                {
                    throw new Exception("Nodo Receptor es Requerido para la versión 3.2");

                }



                this._conversorReceptor = new ConversorReceptor();

                // Same pattern as the issuer: converter errors are logged there, so receptor may
                // be null here.
                EmpresaFiscal receptor = this._conversorReceptor.deserializador(_nodoReceptor);

                comprobante.setReceptor(receptor);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void deserializadorConceptos(XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                // Conceptos is required. Zero matches throws here, which skips the remaining
                // sections and reaches the caller as the generic exception.
                this._nodoConceptos = xmlDoc.GetElementsByTagName("Conceptos", NAME_SPACE_CFD_3_2);


                if (!(this._nodoConceptos.Count > 0))
                    throw new Exception("Nodo Conceptos es Requerido  para la versión 3.2");

                deserializarConcepto(_nodoConceptos, comprobante);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Only the first Conceptos element is searched, and Concepto elements are collected from
        /// all of its descendants. At least one must exist before the concept converter adds them
        /// to comprobante.
        /// </summary>
        private void deserializarConcepto(XmlNodeList XConcepto, Comprobante comprobante)
        {
            try
            {
                _nodoConcepto = ((XmlElement)XConcepto[0]).GetElementsByTagName("Concepto", NAME_SPACE_CFD_3_2);
                if (!(_nodoConcepto.Count > 0))
                    throw new Exception("Nodo Concepto es Requerido  para la versión 3.2");
                _concepto = new ConceptoDeserializador.ConversorConcepto();
                _concepto.deserializarConceptos(_nodoConcepto, comprobante);

            }
            catch (Exception)
            {

                throw;
            }
        }









        /// <summary>
        /// Impuestos elements anywhere in the document are collected, but the tax converter reads
        /// only the first. Its errors are logged inside the converter, so setImporteImpuesto may
        /// receive null or totals without tax lines.
        /// </summary>
        private void deserializadorImpuestos(XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                _nodoImpuestos = xmlDoc.GetElementsByTagName("Impuestos", NAME_SPACE_CFD_3_2);

                if (_nodoImpuestos != null)
                {

                    _conversorImpuesto = new ConversorImpuestos();

                    ImporteImpuesto impuesto = _conversorImpuesto.deserializadorImpuestos(_nodoImpuestos);

                    comprobante.setImporteImpuesto(impuesto);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }



        /// <summary>
        /// Complemento is optional. With no matching element nothing is called and comprobante
        /// keeps whatever complement data it already had.
        /// </summary>
        private void deserializadorComplementos(XmlDocument xmlDoc, Comprobante comprobante)
        {
            try
            {
                _nodoComplemento = xmlDoc.GetElementsByTagName("Complemento", NAME_SPACE_CFD_3_2);



                if (_nodoComplemento.Count>0)
                {

                _complemento = new Complementos.DeserializarComplemento();
                _complemento.deserializarComplemento(_nodoComplemento, comprobante);

                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// Node lists are disposed but stay referenced. Converters are disposed and set to null, so
        /// a second Dispose skips them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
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

                if (this._conversorReceptor != null)
                {
                    this._conversorReceptor.Dispose();
                    this._conversorReceptor = null;
                }

                if (this._concepto != null)
                {
                    this._concepto.Dispose();
                    this._concepto = null;
                }

                if (this._conversorImpuesto!=null)
                {
                    this._conversorImpuesto.Dispose();
                    this._conversorImpuesto = null;
                }


                if (_complemento != null)
                {

                    _complemento.Dispose();
                    _complemento = null;
                }

            }
        }

        #endregion
        /// <summary>
        /// Version 3.2 has no withholding document. Both withholding entry points throw
        /// NotSupportedException at once; the async overload is not marked async, so it throws
        /// synchronously instead of returning a faulted task.
        /// </summary>
        public API.CFDI.src.Retenciones.Retencion deserializarRetencion(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            throw new NotSupportedException("La versión 3.2 no admite retenciones");
        }
        public Task<API.CFDI.src.Retenciones.Retencion> deserializarAsync(string xml, API.CFDI.src.Retenciones.Retencion retencion)
        {
            throw new NotSupportedException("La versión 3.2 no admite retenciones");
        }
    }
}
