/*
 * Turns a CFDI or retention XML file path into a populated Comprobante or Retencion object. It
 * first probes the document's root element namespace and Version attribute, then hands the path to
 * a version-specific deserializer. Each public select method checks that the file exists, runs a
 * detection helper that loads the file into an XmlDocument, and switches on the version string; an
 * unknown version is logged and the empty object is returned. Detection results live in instance
 * fields, so isComprobante and isRetencion return whatever the last select call stored. Failures
 * surface as a new Exception prefixed with "XML mal formado" plus the path.
 */
using CFDI.src.Complementos.IO.XMLDocument.V33;
using CFDI.src.IO.XMLDocument.Retencion;
using CFDI.src.IO.XMLDocument.V30;
using CFDI.src.IO.XMLDocument.V32;
using CFDI.src.IO.XMLDocument.V40;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;

namespace CFDI.src.Complementos.IO
{

    #nullable enable
    public class DeserializaCFDIFactory : IDeserializaCFDIFactory
    {
        /// <summary>
        /// Last version-specific deserializer created by a select method; each matching switch case
        /// replaces it with a new instance.
        /// </summary>
        private IDeserializadorXML? _deserializador;
        /// <summary>
        /// Result of the last comprobante detection, read back by isComprobante(); stays false
        /// until a select method that probes comprobantes has run.
        /// </summary>
        private bool isXMl = false;
        /// <summary>
        /// Version attribute of the last Retenciones element found by isXmlRetencion;
        /// selectTypeOfRetencion switches on it right after that call, so the probe must run first.
        /// Starts empty and keeps its previous value when a probe finds no Retenciones element.
        /// </summary>
        private string versionRetencion = "";
        /// <summary>
        /// Result of the last retention detection, read by isRetencion().
        /// </summary>
        private bool _isXMlRetencion = false;

        /// <summary>
        /// Detects whether the file is a cfd/3 or cfd/4 Comprobante, reads its version, and lets
        /// the matching deserializer fill cFDI. If the root is not such a Comprobante, or the
        /// version is unsupported, the new empty Comprobante is returned without error.
        /// </summary>
        public Comprobante selectTypeOfCFDI(string xml)
        {
            var cFDI = new Comprobante();
            try
            {
                // Checked before any XmlDocument.Load so a missing path gets its own message; the
                // catch below still rewraps it.
                if (!File.Exists(xml))
                {
                    throw new Exception("XML que estás tratando de deserialiazar no éxiste");
                }
                // Loads the document to detect the namespace; deserializarComprobanteVersion loads
                // it again, and the chosen deserializer receives the path rather than a loaded
                // document.
                isXMl = isXMLComprobante(xml);
                if (isXMl == true)
                {
                    // Example: a root Comprobante in the cfd/4 namespace with Version="4.0" yields
                    // "4.0" and selects XMLDocumentDeserializadorV40; "3.2" picks the class named
                    // XMLDocumentDeserializadorV2.
                    switch (deserializarComprobanteVersion(xml))
                    {
                        case "3.0":
                            _deserializador = new XMLDocumentDeserializadorV30();
                            _deserializador.deserializar(xml, cFDI);
                            break;
                        case "3.2":
                            _deserializador = new XMLDocumentDeserializadorV2();
                            _deserializador.deserializar(xml, cFDI);
                            _deserializador.Dispose();
                            break;
                        case "3.3":
                            _deserializador = new XMLDocumentDeserializadorV33();
                            _deserializador.deserializar(xml, cFDI);
                            _deserializador.Dispose();
                            break;
                        case "4.0":
                            _deserializador = new XMLDocumentDeserializadorV40();
                            _deserializador.deserializar(xml, cFDI);
                            _deserializador.Dispose();
                            break;
                        // Unsupported version: it is logged with the info log type, and the
                        // unfilled Comprobante is returned.
                        default:
                            Common.Loggin.LoggerService.LogError("Versión de comprobante no soportada", Common.src.Enum.TipoLog.LOG_INFO);
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                // Every failure is replaced by a plain Exception carrying the original message and
                // the path, including the missing-file case and errors from the deserializers; the
                // original exception is not attached as an inner exception.
                throw new Exception("XML mal formado: " + ex.Message + " | URL: " + xml + " ");
            }
            return cFDI;
        }

        /// <summary>
        /// Retention counterpart of selectTypeOfCFDI. isXmlRetencion both detects a Retenciones
        /// root (namespace retencionpago/2 or /1) and stores its version in versionRetencion, which
        /// the switch then uses to pick the V10 or V20 deserializer.
        /// </summary>
        public API.CFDI.src.Retenciones.Retencion selectTypeOfRetencion(string xml)
        {
            var cFDIRetencion = new API.CFDI.src.Retenciones.Retencion();
            try
            {
                if (!File.Exists(xml))
                {
                    throw new Exception("XML que estás tratando de deserialiazar no éxiste");
                }
                _isXMlRetencion = isXmlRetencion(xml);
                if (_isXMlRetencion == true)
                {
                    switch (versionRetencion)
                    {
                        case "1.0":
                            _deserializador = new XMLRetencionDeserializadorV10();
                            _deserializador.deserializarRetencion(xml, cFDIRetencion);
                            _deserializador.Dispose();
                            break;
                        case "2.0":
                            _deserializador = new XMLRetencionDeserializadorV20();
                            _deserializador.deserializarRetencion(xml, cFDIRetencion);
                            _deserializador.Dispose();
                            break;
                        // Unknown retention version: logged, and the empty Retencion is returned.
                        default:
                            Common.Loggin.LoggerService.LogError("Versión de retención no soportada", Common.src.Enum.TipoLog.LOG_INFO);
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("XML mal formado: " + ex.Message + " | URL: " + xml + " ");
            }
            return cFDIRetencion;
        }

        /// <summary>
        /// Async form of selectTypeOfCFDI. It also runs the retention probe, so after this call
        /// isRetencion() describes the same file, which the synchronous version does not do.
        /// </summary>
        public async Task<Comprobante> selectTypeOfCFDIAsync(string xml)
        {
            var comprobante = new Comprobante();
            try
            {
                if (!File.Exists(xml))
                {
                    throw new Exception("XML que estás tratando de deserialiazar no éxiste");
                }
                // The two probes are awaited one after the other, not in parallel, and each loads
                // the file on its own.
                isXMl = await isXMLComprobanteAsync(xml);
                _isXMlRetencion = await isXmlRetencionAsync(xml);
                if (isXMl == true)
                {
                    var version = await deserializarComprobanteVersionAsync(xml);
                    switch (version)
                    {
                        case "3.0":
                            _deserializador = new XMLDocumentDeserializadorV30();
                            await _deserializador.deserializarAsync(xml, comprobante);
                            break;
                        case "3.2":
                            _deserializador = new XMLDocumentDeserializadorV2();
                            await _deserializador.deserializarAsync(xml, comprobante);
                            _deserializador.Dispose();
                            break;
                        case "3.3":
                            _deserializador = new XMLDocumentDeserializadorV33();
                            await _deserializador.deserializarAsync(xml, comprobante);
                            _deserializador.Dispose();
                            break;
                        case "4.0":
                            _deserializador = new XMLDocumentDeserializadorV40();
                            await _deserializador.deserializarAsync(xml, comprobante);
                            _deserializador.Dispose();
                            break;
                        default:
                            Common.Loggin.LoggerService.LogError("Versión de comprobante no soportada", Common.src.Enum.TipoLog.LOG_INFO);
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("XML mal formado: " + ex.Message + " | URL: " + xml + " ");
            }
            return comprobante;
        }

        /// <summary>
        /// Returns the Version attribute of the Comprobante element, trying namespace cfd/4 first
        /// and falling back to cfd/3, and throws when neither exists. Uppercase "Version" is read
        /// first, with lowercase "version" as the fallback. If several Comprobante elements match,
        /// the loop overwrites version and the last one wins.
        /// </summary>
        private string deserializarComprobanteVersion(string xml)
        {
            var version = "";
            var XMLDoc = new XmlDocument();
            // Load errors such as malformed XML are thrown here, outside the try, and reach the
            // caller's catch directly.
            XMLDoc.Load(xml);
            XmlNodeList? nodoComprobante = null;
            try
            {
                nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", "http://www.sat.gob.mx/cfd/4");
                if (nodoComprobante.Count == 0)
                {
                    nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", "http://www.sat.gob.mx/cfd/3");
                    if (nodoComprobante.Count == 0)
                    {
                        throw new Exception("Nodo Comprobante es Requerido para determinar que versión es");
                    }
                }
                foreach (XmlElement atributo in nodoComprobante)
                {
                    version = atributo.GetAttribute("Version");
                    if (string.IsNullOrEmpty(version))
                    {
                        version = atributo.GetAttribute("version");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // XmlNodeList is cast to IDisposable and released whether or not the lookup threw.
                if (!(nodoComprobante is null))

                    ((IDisposable)nodoComprobante).Dispose();
            }

            return version;
        }

        /// <summary>
        /// Same lookup as deserializarComprobanteVersion, run on a thread-pool task; the lambda
        /// writes the captured version variable, which is returned after the wait.
        /// </summary>
        private async Task<string> deserializarComprobanteVersionAsync(string xml)
        {
            var version = "";
            var asynchronousTask = Task.Run(async () =>
            {
                var XMLDoc = new XmlDocument();
                XMLDoc.Load(xml);
                XmlNodeList? nodoComprobante = null;
                try
                {
                    nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", "http://www.sat.gob.mx/cfd/4");
                    if (nodoComprobante.Count == 0)
                    {
                        nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", "http://www.sat.gob.mx/cfd/3");
                        if (nodoComprobante.Count == 0)
                        {
                            throw new Exception("Nodo Comprobante es Requerido para determinar que versión es");
                        }
                    }
                    foreach (XmlElement atributo in nodoComprobante)
                    {
                        version = atributo.GetAttribute("Version");
                        if (string.IsNullOrEmpty(version))
                        {
                            version = atributo.GetAttribute("version");
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    if (!(nodoComprobante is null))

                        ((IDisposable)nodoComprobante).Dispose();
                }
            });
            await Task.WhenAny(asynchronousTask);
            return version;
        }

        /// <summary>
        /// Returns the stored detection flag without reading any file.
        /// </summary>
        public bool isComprobante()
        {
            return isXMl;
        }

        public bool isRetencion()
        {
            return _isXMlRetencion;
        }

        /// <summary>
        /// True when the document has a Comprobante element in the cfd/4 namespace or, failing
        /// that, in cfd/3; an element with the same local name in any other namespace does not
        /// match.
        /// </summary>
        private bool isXMLComprobante(string xml)
        {
            var isComprobante = false;
            XmlNodeList? nodoComprobante = null;
            try
            {
                var XMLDoc = new XmlDocument();
                XMLDoc.Load(xml);
                nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", "http://www.sat.gob.mx/cfd/4");
                if (nodoComprobante.Count != 0)
                {
                    isComprobante = true;
                }
                else
                {
                    nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", "http://www.sat.gob.mx/cfd/3");
                    if (nodoComprobante.Count != 0)
                    {
                        isComprobante = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception with only the message; the public caller wraps it
                // again with the path.
                throw new Exception(ex.Message);
            }
            finally
            {
                if (!(nodoComprobante is null))

                    ((IDisposable)nodoComprobante).Dispose();
            }

            return isComprobante;
        }

        /// <summary>
        /// Detects a Retenciones element in namespace retencionpago/2, then retencionpago/1. As a
        /// side effect it stores that element's Version (or lowercase version) attribute in
        /// versionRetencion for selectTypeOfRetencion.
        /// </summary>
        private bool isXmlRetencion(string xml)
        {
            var isRetencion = false;
            XmlNodeList? nodoRetencion = null;
            try
            {
                var XMLDoc = new XmlDocument();
                XMLDoc.Load(xml);
                nodoRetencion = XMLDoc.GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/esquemas/retencionpago/2");
                if (nodoRetencion.Count != 0)
                {
                    isRetencion = true;
                }
                else
                {
                    nodoRetencion = XMLDoc.GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/esquemas/retencionpago/1");
                    if (nodoRetencion.Count != 0)
                    {
                        isRetencion = true;
                    }
                }

                // Iterates the list from the last lookup; when nothing matched, the list is empty
                // and versionRetencion keeps its earlier value.
                foreach (XmlElement attr in nodoRetencion)
                {
                    versionRetencion = attr.GetAttribute("Version");

                    if (string.IsNullOrEmpty(versionRetencion))
                    {
                        versionRetencion = attr.GetAttribute("version");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                if (!(nodoRetencion is null))

                    ((IDisposable)nodoRetencion).Dispose();
            }

            return isRetencion;
        }

        /// <summary>
        /// Async probe for a Retenciones root in the same two namespaces; unlike isXmlRetencion, it
        /// does not set versionRetencion.
        /// </summary>
        private async Task<bool> isXmlRetencionAsync(string xml)
        {
            var isRetencion = false;
            XmlNodeList? nodoRetencion = null;
            try
            {
                var asynchronousTask = Task.Run(async () =>
                {
                    var XMLDoc = new XmlDocument();
                    XMLDoc.Load(xml);
                    nodoRetencion = XMLDoc.GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/esquemas/retencionpago/2");
                    if (nodoRetencion.Count != 0)
                    {
                        isRetencion = true;
                    }
                    else
                    {
                        nodoRetencion = XMLDoc.GetElementsByTagName("Retenciones", "http://www.sat.gob.mx/esquemas/retencionpago/1");
                        if (nodoRetencion.Count != 0)
                        {
                            isRetencion = true;
                        }
                    }
                });
                await Task.WhenAny(asynchronousTask);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // nodoRetencion is assigned inside the task, so this finally sees it only after
                // the wait.
                if (!(nodoRetencion is null))

                    ((IDisposable)nodoRetencion).Dispose();
            }

            return isRetencion;
        }

        /// <summary>
        /// Same check as isXMLComprobante. A load error is rethrown with its message only.
        /// </summary>
        private async Task<bool> isXMLComprobanteAsync(string xml)
        {
            var isComprobante = false;
            XmlNodeList? nodoComprobante = null;
            try
            {
                // Loads and searches on a thread-pool task; the lambda writes the captured
                // isComprobante and nodoComprobante, which are read after the await.
                var asynchronousTask = Task.Run(async () =>
                {
                    var XMLDoc = new XmlDocument();
                    XMLDoc.Load(xml);
                    nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", "http://www.sat.gob.mx/cfd/4");
                    if (nodoComprobante.Count != 0)
                    {
                        isComprobante = true;
                    }
                    else
                    {
                        nodoComprobante = XMLDoc.GetElementsByTagName("Comprobante", "http://www.sat.gob.mx/cfd/3");
                        if (nodoComprobante.Count != 0)
                        {
                            isComprobante = true;
                        }
                    }
                });
                await asynchronousTask;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                if (!(nodoComprobante is null))

                    ((IDisposable)nodoComprobante).Dispose();
            }

            return isComprobante;
        }
    }
}
