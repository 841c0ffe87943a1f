/*
 * Drives the SAT bulk-download client against a local SatListener that answers each SOAPAction
 * with a canned envelope from responder. The first test takes DescargaMasivaSATImpl through
 * authenticate, request, verify and download in that order, since each step feeds the next. It
 * then checks what the listener recorded: the token header on every later call, and a valid
 * signature over the solicitud element. The second test runs the same exchange through
 * ConsultaSATImpl, using an e.firma written to disk as a .cer/.key pair, and checks that the
 * package is saved as a zip. Both tests point the client at the listener through a process-wide
 * environment variable, which is shared state, and set it back to null after the listener is
 * disposed.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using Negocio.src.Certificados.EFirma;
using Negocio.src.Impl.WS_SAT;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using WSDescargaMasivaSAT.src;
using WSDescargaMasivaSAT.src.Impl;
using Xunit;

namespace Tests.Negocio
{
    public class DescargaMasivaSATTests
    {
        /// <summary>
        /// SOAP 1.1 envelope with a {0} slot for the body; it is filled by string.Format, which
        /// works here because no canned body contains braces.
        /// </summary>
        private const string SOAP = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>{0}</s:Body></s:Envelope>";

        /// <summary>
        /// Picks the canned reply by the end of the SOAPAction only and ignores the request body,
        /// so any namespace prefix on the action still matches.
        /// </summary>
        private static string responder(string accion, string cuerpo)
        {
            if (accion.EndsWith("/Autentica"))
                return string.Format(SOAP, "<AutenticaResponse xmlns=\"http://DescargaMasivaTerceros.gob.mx\"><AutenticaResult>TOKEN-123</AutenticaResult></AutenticaResponse>");
            if (accion.EndsWith("/SolicitaDescargaEmitidos"))
                return string.Format(SOAP, "<SolicitaDescargaEmitidosResponse xmlns=\"http://DescargaMasivaTerceros.sat.gob.mx\"><SolicitaDescargaEmitidosResult IdSolicitud=\"4e80345d-917f-40bb-a98f-4a73939343c5\" CodEstatus=\"5000\" Mensaje=\"Solicitud Aceptada\"/></SolicitaDescargaEmitidosResponse>");
            // EstadoSolicitud 3 and the two IdsPaquetes are what the test later reads back as a
            // finished, completed request with two folios.
            if (accion.EndsWith("/VerificaSolicitudDescarga"))
                return string.Format(SOAP, "<VerificaSolicitudDescargaResponse xmlns=\"http://DescargaMasivaTerceros.sat.gob.mx\"><VerificaSolicitudDescargaResult CodEstatus=\"5000\" EstadoSolicitud=\"3\" CodigoEstadoSolicitud=\"5000\" NumeroCFDIs=\"12\" Mensaje=\"Solicitud Aceptada\"><IdsPaquetes>4E80345D_01</IdsPaquetes><IdsPaquetes>4E80345D_02</IdsPaquetes></VerificaSolicitudDescargaResult></VerificaSolicitudDescargaResponse>");
            // Written out in full rather than through SOAP, because this reply also needs a SOAP
            // header (h:respuesta with CodEstatus) next to the Paquete body.
            if (accion.EndsWith("/Descargar"))
                return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Header><h:respuesta CodEstatus=\"5000\" Mensaje=\"Solicitud Aceptada\" xmlns:h=\"http://DescargaMasivaTerceros.sat.gob.mx\"/></s:Header><s:Body><RespuestaDescargaMasivaTercerosSalida xmlns=\"http://DescargaMasivaTerceros.sat.gob.mx\"><Paquete>UEsDBAo=</Paquete></RespuestaDescargaMasivaTercerosSalida></s:Body></s:Envelope>";
            // Any action not listed gets a SOAP Fault, so an unexpected call shows up as a client
            // error instead of a reply that looks valid.
            return string.Format(SOAP, "<s:Fault><faultcode>s:Client</faultcode><faultstring>accion desconocida</faultstring></s:Fault>");
        }

        [Fact]
        public void AutenticaSolicitaVerificaYDescargaContraElServicio()
        {
            // The listener lives only inside this block; disposing it closes the HttpListener and
            // ends its serving thread.
            using (SatListener sat = new SatListener(responder))
            {
                // Points the web-service client at the listener's random loopback URL through the
                // setting ConfiguracionWS names; this must happen before the client is built and
                // used.
                Environment.SetEnvironmentVariable(ConfiguracionWS.URL_SETTING, sat.Url);
                // A fresh self-signed PFX under the password "clave"; the same bytes are used
                // later to verify the request's signature.
                byte[] pfx = SatListener.PfxDePrueba("clave");
                // Dates go in as "yyyy-MM-dd HH:mm:ss"; the signed request later carries
                // FechaInicial as "2024-01-01T00:00:00", so the client reformats them.
                Parametros parametros = new Parametros
                {
                    certificado = new Certificado(pfx, "clave", false),
                    RFCSolicitane = new RFC("AAA010101AAA"),
                    RFCEmisor = new RFC("AAA010101AAA"),
                    FechaInicial = "2024-01-01 00:00:00",
                    FechaFinal = "2024-01-31 23:59:59",
                    Tipo = "1",
                    TipoSolicitud = TipoSolicitudWSSAT.ParseStringToTipoSolicitud("Metadata"),
                };
                DescargaMasivaSATImpl impl = new DescargaMasivaSATImpl();

                // Call order matters: the token from autenticar goes into the other three calls,
                // and the request id goes into the verification. The listener therefore records
                // Autentica first and SolicitaDescargaEmitidos second.
                string token = impl.autenticar(parametros).getToken();
                string id = impl.solicitudDescarga(parametros, token).getIDSolicitud();
                var verificacion = impl.verificadorDescarga(parametros, token, id);
                // The first folio from the verification (4E80345D_01) names the package to
                // download; the result decodes the base64 Paquete into bytes.
                byte[] paquete = impl.descargaMasiva(parametros, token, verificacion.getListaFolios()[0], "AAA010101AAA").getIdPaqueteFromBase64String();

                Assert.Equal("TOKEN-123", token);
                Assert.Equal("4e80345d-917f-40bb-a98f-4a73939343c5", id);
                Assert.True(verificacion.isTerminada());
                Assert.True(verificacion.isCompletado());
                Assert.Equal("12", verificacion.getNumeroCFDI());
                Assert.Equal(new[] { "4E80345D_01", "4E80345D_02" }, verificacion.getListaFolios());
                Assert.Equal(Convert.FromBase64String("UEsDBAo="), paquete);

                // Cada petición tras la autenticación lleva el token, y la solicitud va firmada
                // con la e.firma sobre los filtros que se pidieron.
                Assert.All(sat.Recibidos.Skip(1), r => Assert.Equal("WRAP access_token=\"TOKEN-123\"", r.autorizacion));
                // PreserveWhitespace keeps the received bytes exactly as sent; reformatting
                // whitespace would change the digest and make CheckSignature fail.
                XmlDocument recibido = new XmlDocument { PreserveWhitespace = true };
                // Index 1 is the download request, because the authentication call is always
                // recorded first.
                recibido.LoadXml(sat.Recibidos[1].cuerpo);
                XmlElement solicitud = (XmlElement)recibido.GetElementsByTagName("solicitud", "http://DescargaMasivaTerceros.sat.gob.mx")[0];
                Assert.Equal("2024-01-01T00:00:00", solicitud.GetAttribute("FechaInicial"));
                Assert.Equal("Metadata", solicitud.GetAttribute("TipoSolicitud"));
                // Copies the solicitud element into a document of its own, so the signature is
                // checked against that element rather than the whole SOAP envelope.
                XmlDocument aparte = new XmlDocument { PreserveWhitespace = true };
                aparte.AppendChild(aparte.ImportNode(solicitud, true));
                SignedXml firma = new SignedXml(aparte);
                firma.LoadXml((XmlElement)aparte.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
                // Passing true checks only the signature value and skips chain validation, which a
                // self-signed test certificate would not pass.
                Assert.True(firma.CheckSignature(new X509Certificate2(pfx, "clave"), true));
            }
            // Cleared after the listener is gone, so a later test does not post to a closed port.
            Environment.SetEnvironmentVariable(ConfiguracionWS.URL_SETTING, null);
        }

        [Fact]
        public async Task ConLaEFirmaCargadaPideVerificaYGuardaElPaquete()
        {
            // A unique folder per run (a Guid in "N" format, 32 hex digits) keeps files from
            // earlier runs out of the checks.
            string dir = Path.Combine(Path.GetTempPath(), "wssat-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            SatListener.EFirmaDePrueba(Path.Combine(dir, "firma.cer"), Path.Combine(dir, "firma.key"), "AAA010101AAA", "clave");
            using (SatListener sat = new SatListener(responder))
            {
                Environment.SetEnvironmentVariable(ConfiguracionWS.URL_SETTING, sat.Url);
                // Only the ZIP folder is created in advance, because descargarZIP writes into it.
                Configuracion configuracion = new Configuracion();
                configuracion.Storage.PathZIP = Path.Combine(dir, "zip");
                configuracion.Storage.PathXMLs = Path.Combine(dir, "xml");
                configuracion.Storage.PathTemp = Path.Combine(dir, "temp");
                Directory.CreateDirectory(configuracion.Storage.PathZIP);
                ParametrosBusquedaWSSAT parametros = new ParametrosBusquedaWSSAT
                {
                    RFC = "AAA010101AAA",
                    FirmaModel = new EFirma(Path.Combine(dir, "firma.cer"), Path.Combine(dir, "firma.key"), EncryptAESHelp.EncryptKey("clave"), dir).load(),
                    FechaInicio = "2024-01-01 00:00:00",
                    FechaFinal = "2024-01-31 23:59:59",
                    Tipo = "1",
                    TipoSolicitud = "Metadata",
                };
                // ConsultaSATImpl keeps each step's service object, so the getters below only have
                // data after the calls that fill them.
                ConsultaSATImpl impl = new ConsultaSATImpl(configuracion);

                // Authenticates, requests and verifies; the request id is then read from the
                // solicitud service that impl holds.
                await impl.consultaAutenticaciónAndSolicitudAndVerificarImplAsync(parametros);
                string id = impl.getSolicitudService().getSolicitud();
                // A second pass for the same id that verifies and downloads; its folios come from
                // the canned verification reply.
                var descarga = impl.consultaAutenticaciónAndVerificarAndDescargaImpl(parametros, id);
                descarga.descargarZIP(configuracion.Storage.PathZIP, descarga.getFolios()[0]);

                Assert.Equal("AAA010101AAA", parametros.FirmaModel.RFC);
                Assert.Equal("4e80345d-917f-40bb-a98f-4a73939343c5", id);
                Assert.Equal("12", impl.getVerificarService().getNumeroCFDI());
                // The package is saved as its folio plus ".zip", holding the decoded Paquete bytes
                // unchanged.
                Assert.Equal(Convert.FromBase64String("UEsDBAo="), File.ReadAllBytes(Path.Combine(configuracion.Storage.PathZIP, "4E80345D_01.zip")));
            }
            Environment.SetEnvironmentVariable(ConfiguracionWS.URL_SETTING, null);
        }
    }
}
