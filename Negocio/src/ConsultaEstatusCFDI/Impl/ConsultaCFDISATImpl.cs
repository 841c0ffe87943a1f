/*
 * Queries a CFDI's status from the SAT service over SOAP. consultarAsync builds an envelope whose
 * only argument is the printed expression built by expresion, and posts it to ConfiguracionWS.Url,
 * through a proxy when one is enabled. A non-success HTTP code throws; otherwise the body goes to
 * DeserializarXML, and the resulting MetaStatus is wrapped in Consulta. consultar is a blocking
 * wrapper over the same path.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using ConsultaEstatusCFDI.Impl.Utils;

namespace ConsultaEstatusCFDI.Impl
{
    /// <summary>
    /// Cliente SOAP del servicio de consulta de estatus de CFDI del SAT (operación Consulta).
    /// </summary>
    public class ConsultaCFDISATImpl : IConsultaCFDISAT
    {
        private const string ACCION = "http://tempuri.org/IConsultaCFDIService/Consulta";
        private static readonly XNamespace SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace TEM = "http://tempuri.org/";

        public IConsulta consultar(ParametrosConsulta parametros)
        {
            // Runs the async path on the thread pool so that blocking here does not wait on the
            // caller's synchronization context. GetResult rethrows the original exception rather
            // than an AggregateException.
            return Task.Run(() => consultarAsync(parametros)).GetAwaiter().GetResult();
        }

        public async Task<IConsulta> consultarAsync(ParametrosConsulta parametros)
        {
            if (parametros == null)
            {
                throw new ArgumentNullException(nameof(parametros));
            }
            // The expression goes in as CDATA, so its '&' separators stay literal characters in
            // the XML text.
            XDocument sobre = new XDocument(
                new XElement(SOAP + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", SOAP),
                    new XAttribute(XNamespace.Xmlns + "tem", TEM),
                    new XElement(SOAP + "Header"),
                    new XElement(SOAP + "Body",
                        new XElement(TEM + "Consulta",
                            new XElement(TEM + "expresionImpresa", new XCData(expresion(parametros)))))));

            // A new handler is created for each call and is disposed along with the HttpClient
            // that owns it.
            HttpClientHandler handler = new HttpClientHandler();
            // When no proxy is given, or IsProxy is false, the handler keeps its default proxy
            // settings.
            if (parametros.Proxy != null && parametros.Proxy.IsProxy)
            {
                handler.Proxy = new WebProxy(parametros.Proxy.Host, parametros.Proxy.Port);
                handler.UseProxy = true;
            }
            using (HttpClient cliente = new HttpClient(handler))
            using (HttpRequestMessage peticion = new HttpRequestMessage(HttpMethod.Post, ConfiguracionWS.Url))
            {
                peticion.Content = new StringContent(sobre.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
                peticion.Headers.Add("SOAPAction", ACCION);
                using (HttpResponseMessage respuesta = await cliente.SendAsync(peticion).ConfigureAwait(false))
                {
                    // The body is read before the status is checked, but on failure only the
                    // numeric code goes into the exception message.
                    string texto = await respuesta.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!respuesta.IsSuccessStatusCode)
                    {
                        throw new WebException("El servicio de estatus del SAT respondió " + (int)respuesta.StatusCode);
                    }
                    return new Consulta(new DeserializarXML().DeserializeData(texto));
                }
            }
        }

        /// <summary>
        /// Expresión impresa del comprobante: ?re=..&amp;rr=..&amp;tt=..&amp;id=.. y, con sello, &amp;fe=.
        /// </summary>
        private static string expresion(ParametrosConsulta parametros)
        {
            // Strips currency formatting, so "$1,234.50 " becomes "1234.50"; a null total gives an
            // empty tt value.
            string total = (parametros.total ?? "").Replace("$", "").Replace(",", "").Trim();
            // A null RFC or uuid becomes empty text. The uuid is upper-cased with the invariant
            // culture, so the result does not depend on the machine's locale.
            string cadena = "?re=" + escapar(parametros.rfcEmisor) + "&rr=" + escapar(parametros.rfcReceptor) + "&tt=" + total + "&id=" + (parametros.uuid ?? "").ToUpper(CultureInfo.InvariantCulture);
            // A seal shorter than eight characters, or a missing one, leaves out fe entirely
            // instead of sending a partial value.
            if (!string.IsNullOrEmpty(parametros.sello) && parametros.sello.Length >= 8)
            {
                cadena += "&fe=" + parametros.sello.Substring(parametros.sello.Length - 8);
            }
            return cadena;
        }

        /// <summary>
        /// Un '&amp;' dentro del RFC se envía como entidad para no partir la expresión.
        /// </summary>
        private static string escapar(string rfc)
        {
            return (rfc ?? "").Replace("&", "&amp;");
        }

        private class Consulta : IConsulta
        {
            private readonly MetaStatus _meta;
            public Consulta(MetaStatus meta) { _meta = meta; }
            public MetaStatus getMetaStatus() { return _meta; }
            /// <summary>
            /// Matches "Cancelado" ignoring case, and a null MetaStatus or Estado gives false, so
            /// "Vigente" and "No Encontrado" both count as not cancelled.
            /// </summary>
            public bool isStatus() { return string.Equals(_meta?.Estado, "Cancelado", StringComparison.OrdinalIgnoreCase); }
        }
    }
}
