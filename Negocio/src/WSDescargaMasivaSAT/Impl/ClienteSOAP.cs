/*
 * Builds the SOAP envelopes for the SAT bulk-download services, signs them with the certificate's
 * RSA private key using SHA-1 XML Signature, and posts them over HTTP. sobreAutenticacion returns
 * a self-contained envelope whose WS-Security header holds a signed timestamp. sobreFirmado
 * instead takes an operation element and a child element that the caller built in one empty
 * document with elemento and atributo, wraps them in an envelope and embeds an enveloped signature
 * in the child. enviarAsync posts either envelope, with an optional WRAP token and proxy, and
 * returns the parsed reply, which buscar then searches.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace WSDescargaMasivaSAT.src.Impl
{
    /// <summary>
    /// Arma, firma con la e.firma (XML Signature del framework) y envía los mensajes SOAP del
    /// servicio de descarga masiva.
    /// </summary>
    internal static class ClienteSOAP
    {
        /// <summary>
        /// The authentication body uses NS_AUT, while the operation elements made by elemento and
        /// found by buscar use the different namespace NS_DES.
        /// </summary>
        internal const string NS_SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        internal const string NS_DES = "http://DescargaMasivaTerceros.sat.gob.mx";
        internal const string NS_AUT = "http://DescargaMasivaTerceros.gob.mx";
        private const string NS_WSU = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string NS_WSSE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string X509V3 = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";
        private const string BASE64 = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

        /// <summary>
        /// Sobre de autenticación: WS-Security con un Timestamp de cinco minutos firmado.
        /// </summary>
        internal static XmlDocument sobreAutenticacion(X509Certificate2 certificado)
        {
            // Taken once, so Created and Expires are exactly five minutes apart; it is UTC because
            // fechaUtc writes a literal Z without converting.
            DateTime creado = DateTime.UtcNow;
            // The same id ties the BinarySecurityToken's u:Id to the URI of the
            // SecurityTokenReference built below; a new Guid is used on each call.
            string idToken = "uuid-" + Guid.NewGuid().ToString() + "-1";
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(
                "<s:Envelope xmlns:s=\"" + NS_SOAP + "\" xmlns:u=\"" + NS_WSU + "\">" +
                "<s:Header><o:Security s:mustUnderstand=\"1\" xmlns:o=\"" + NS_WSSE + "\">" +
                "<u:Timestamp u:Id=\"_0\"><u:Created>" + fechaUtc(creado) + "</u:Created><u:Expires>" + fechaUtc(creado.AddMinutes(5)) + "</u:Expires></u:Timestamp>" +
                "<o:BinarySecurityToken u:Id=\"" + idToken + "\" ValueType=\"" + X509V3 + "\" EncodingType=\"" + BASE64 + "\">" + Convert.ToBase64String(certificado.RawData) + "</o:BinarySecurityToken>" +
                "</o:Security></s:Header>" +
                "<s:Body><Autentica xmlns=\"" + NS_AUT + "\"/></s:Body></s:Envelope>");

            // The reference "#_0" points at a namespaced u:Id, which the base SignedXml lookup
            // does not match, so the subclass below is needed to find the Timestamp.
            SignedXmlWSU firma = new SignedXmlWSU(doc) { SigningKey = llavePrivada(certificado) };
            // Exclusive canonicalization is used both for SignedInfo and for the referenced
            // Timestamp.
            firma.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            firma.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            Reference referencia = new Reference("#_0") { DigestMethod = SignedXml.XmlDsigSHA1Url };
            referencia.AddTransform(new XmlDsigExcC14NTransform());
            firma.AddReference(referencia);

            // KeyInfo refers to the token already in the header by URI instead of embedding the
            // certificate a second time.
            XmlElement str = doc.CreateElement("o", "SecurityTokenReference", NS_WSSE);
            XmlElement refToken = doc.CreateElement("o", "Reference", NS_WSSE);
            refToken.SetAttribute("ValueType", X509V3);
            refToken.SetAttribute("URI", "#" + idToken);
            str.AppendChild(refToken);
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoNode(str));
            firma.KeyInfo = keyInfo;

            // The signature is computed before it is appended, and it goes into the Security
            // header after the token, so only the Timestamp is covered by the digest.
            firma.ComputeSignature();
            XmlNode seguridad = doc.GetElementsByTagName("Security", NS_WSSE)[0];
            seguridad.AppendChild(doc.ImportNode(firma.GetXml(), true));
            return doc;
        }

        /// <summary>
        /// Sobre con una operación de des:; el elemento firmado (solicitud o peticionDescarga)
        /// lleva dentro su firma enveloped con el certificado.
        /// </summary>
        internal static XmlDocument sobreFirmado(X509Certificate2 certificado, XmlElement operacion, XmlElement firmado)
        {
            // The envelope becomes the document's root, so operacion and firmado must come from a
            // document that has no root element yet; otherwise AppendChild throws.
            XmlDocument doc = operacion.OwnerDocument;
            XmlElement sobre = doc.CreateElement("s", "Envelope", NS_SOAP);
            // Declares the des prefix once on the Envelope for the des: elements inside the body.
            sobre.SetAttribute("xmlns:des", NS_DES);
            sobre.AppendChild(doc.CreateElement("s", "Header", NS_SOAP));
            XmlElement cuerpo = doc.CreateElement("s", "Body", NS_SOAP);
            sobre.AppendChild(cuerpo);
            cuerpo.AppendChild(operacion);
            operacion.AppendChild(firmado);
            doc.AppendChild(sobre);

            // Se firma el elemento solo, como documento propio, y la firma se coloca dentro de él.
            XmlDocument aparte = new XmlDocument { PreserveWhitespace = true };
            // Signing a copy in its own document makes the empty reference cover only the copied
            // element, not the surrounding envelope.
            aparte.AppendChild(aparte.ImportNode(firmado, true));
            SignedXml firma = new SignedXml(aparte) { SigningKey = llavePrivada(certificado) };
            // Inclusive canonicalization here, unlike the exclusive one used for authentication.
            firma.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;
            firma.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            Reference referencia = new Reference("") { DigestMethod = SignedXml.XmlDsigSHA1Url };
            referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            firma.AddReference(referencia);
            // KeyInfo carries both the issuer name with serial number and the full certificate.
            KeyInfoX509Data datos = new KeyInfoX509Data();
            datos.AddIssuerSerial(certificado.Issuer, certificado.SerialNumber);
            datos.AddCertificate(certificado);
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(datos);
            firma.KeyInfo = keyInfo;
            firma.ComputeSignature();
            // The signature computed over the copy is placed inside the original element; the
            // enveloped transform strips it again when the digest is checked, so the digest still
            // matches.
            firmado.AppendChild(doc.ImportNode(firma.GetXml(), true));
            return doc;
        }

        internal static XmlElement elemento(XmlDocument doc, string nombre)
        {
            return doc.CreateElement("des", nombre, NS_DES);
        }

        /// <summary>
        /// Agrega el atributo solo cuando trae valor.
        /// </summary>
        internal static void atributo(XmlElement elemento, string nombre, string valor)
        {
            // Null, empty or whitespace-only values leave the attribute out entirely instead of
            // writing an empty attribute.
            if (!string.IsNullOrWhiteSpace(valor))
            {
                elemento.SetAttribute(nombre, valor);
            }
        }

        /// <summary>
        /// Envía el sobre y devuelve la respuesta ya cargada. Una falla SOAP se lanza con su texto.
        /// </summary>
        internal static async Task<XmlDocument> enviarAsync(string url, string accion, XmlDocument sobre, string token, Proxy proxy)
        {
            // A new handler and client are made for every call, and the proxy is set only when one
            // is given and IsProxy is true.
            HttpClientHandler handler = new HttpClientHandler();
            if (proxy != null && proxy.IsProxy)
            {
                handler.Proxy = new WebProxy(proxy.Host, proxy.Port);
                handler.UseProxy = true;
            }
            using (HttpClient cliente = new HttpClient(handler))
            using (HttpRequestMessage peticion = new HttpRequestMessage(HttpMethod.Post, url))
            {
                peticion.Content = new StringContent(sobre.OuterXml, Encoding.UTF8, "text/xml");
                peticion.Headers.Add("SOAPAction", "\"" + accion + "\"");
                // Left out when no token is passed; the value is sent exactly as built, without
                // header validation.
                if (token != null)
                {
                    peticion.Headers.TryAddWithoutValidation("Authorization", "WRAP access_token=\"" + token + "\"");
                }
                using (HttpResponseMessage respuesta = await cliente.SendAsync(peticion).ConfigureAwait(false))
                {
                    // The body is read whatever the status, so error replies can still be reported
                    // with their text.
                    string texto = await respuesta.Content.ReadAsStringAsync().ConfigureAwait(false);
                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        doc.LoadXml(texto);
                    }
                    catch (XmlException)
                    {
                        // A reply that is not XML is reported with its HTTP status code and the
                        // raw text.
                        throw new WebException("Respuesta no válida del SAT (" + (int)respuesta.StatusCode + "): " + texto);
                    }
                    // A SOAP fault is checked before the HTTP status, so its faultstring is shown
                    // rather than only the status code.
                    XmlNode falla = doc.GetElementsByTagName("faultstring")[0];
                    if (falla != null)
                    {
                        throw new WebException("El SAT respondió con error: " + falla.InnerText);
                    }
                    if (!respuesta.IsSuccessStatusCode)
                    {
                        throw new WebException("El SAT respondió con error HTTP " + (int)respuesta.StatusCode);
                    }
                    return doc;
                }
            }
        }

        internal static XmlElement buscar(XmlDocument doc, string nombre)
        {
            // Looks first in the des namespace, then by plain tag name for unprefixed elements;
            // returns null when neither matches.
            return doc.GetElementsByTagName(nombre, NS_DES)[0] as XmlElement ?? doc.GetElementsByTagName(nombre)[0] as XmlElement;
        }

        internal static string fechaSAT(string fecha)
        {
            DateTime valor;
            // Tries the current culture first and then the invariant culture; if both fail, the
            // invariant Parse throws FormatException.
            if (!DateTime.TryParse(fecha, CultureInfo.CurrentCulture, DateTimeStyles.None, out valor))
            {
                valor = DateTime.Parse(fecha, CultureInfo.InvariantCulture);
            }
            // The output has no fraction and no zone marker, unlike fechaUtc.
            return valor.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string fechaUtc(DateTime fecha)
        {
            return fecha.ToString("yyyy-MM-ddTHH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
        }

        private static AsymmetricAlgorithm llavePrivada(X509Certificate2 certificado)
        {
            // Null means the certificate has no usable RSA private key, so signing stops here with
            // a clear message.
            AsymmetricAlgorithm llave = certificado.GetRSAPrivateKey();
            if (llave == null)
            {
                throw new CryptographicException("La e.firma no trae llave privada");
            }
            return llave;
        }

        /// <summary>
        /// SignedXml que encuentra los elementos por su atributo wsu:Id.
        /// </summary>
        private class SignedXmlWSU : SignedXml
        {
            public SignedXmlWSU(XmlDocument doc) : base(doc) { }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                // The framework lookup covers Id attributes without a namespace and is tried
                // first.
                XmlElement encontrado = base.GetIdElement(document, idValue);
                if (encontrado != null)
                {
                    return encontrado;
                }
                // The fallback matches any attribute whose local name is Id, whatever its prefix,
                // and returns the first element found, such as the one with u:Id "_0".
                return document.SelectSingleNode("//*[@*[local-name()='Id' and .='" + idValue + "']]") as XmlElement;
            }
        }
    }
}
