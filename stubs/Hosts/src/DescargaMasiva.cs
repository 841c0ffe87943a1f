// Replacements of the outside servers (stubs/Hosts): the SAT's bulk download with the e.firma
// (SAT_DESCARGA_MASIVA_URL), four SOAP services: Autentica (WS-Security signature checked against the
// certificate sent, RFC from its subject attribute 2.5.4.45, answers a token), SolicitaDescarga
// Emitidos/Recibidos/Folio (signed request stored in solicitudes/efirma), VerificaSolicitudDescarga (selects the
// CFDIs of the store once, packages of 200) and Descargar (ZIP of the XMLs, or of the metadata .txt).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace Hosts
{
    /// <summary>
    /// Imitates the SAT's e.firma bulk-download SOAP service over the files of Datos. Atender picks
    /// the operation from the last segment of SOAPAction and lets Autentica through without a
    /// token; every other call needs a live WRAP token. Autentica checks the WS-Security signature
    /// and issues a token tied to the certificate's RFC. Solicita checks the signed request, stores
    /// it as a SolicitudSAT under solicitudes/efirma and returns its id. The first Verifica selects
    /// the matching CFDIs of the store and saves their UUIDs, so later verifications and every
    /// Descargar work on that fixed list, cut into packages of 200 named &lt;id&gt;_01,
    /// &lt;id&gt;_02 and so on.
    /// </summary>
    internal class SolicitudSAT
    {
        public string Id, Operacion, RfcSolicitante;
        public Dictionary<string, string> Atributos = new Dictionary<string, string>();
        public List<string> RfcReceptores = new List<string>();
        /// <summary>Los UUID seleccionados en la primera verificación; null antes.</summary>
        public List<string> Uuids;

        public string Atributo(string nombre) => Atributos.TryGetValue(nombre, out string valor) ? valor : "";
    }

    internal class DescargaMasiva
    {
        private const string NS_DES = "http://DescargaMasivaTerceros.sat.gob.mx";
        private const string NS_AUT = "http://DescargaMasivaTerceros.gob.mx";
        private const string NS_WSSE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string NS_WSU = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string SOBRE = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">{0}<s:Body>{1}</s:Body></s:Envelope>";
        private const int POR_PAQUETE = 200;
        private const string ENCABEZADO_METADATA = "Uuid~RfcEmisor~NombreEmisor~RfcReceptor~NombreReceptor~RfcPac~FechaEmision~FechaCertificacionSat~Monto~EfectoComprobante~Estatus~FechaCancelacion";

        private readonly Datos _datos;
        /// <summary>token → RFC del certificado y vencimiento (cinco minutos, como el SAT).</summary>
        private readonly ConcurrentDictionary<string, Tuple<string, DateTime>> _tokens = new ConcurrentDictionary<string, Tuple<string, DateTime>>();

        public DescargaMasiva(Datos datos)
        {
            _datos = datos;
        }

        public Respuesta Atender(Peticion peticion)
        {
            string accion = (peticion.Encabezados["SOAPAction"] ?? "").Trim().Trim('"');
            string operacion = accion.Substring(accion.LastIndexOf('/') + 1);
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            try
            {
                doc.LoadXml(peticion.Cuerpo);
            }
            catch (XmlException)
            {
                return Falla("XML mal formado");
            }
            if (operacion == "Autentica")
                return Autentica(doc);

            string rfcToken = RfcDelToken(peticion.Encabezados["Authorization"]);
            if (rfcToken == null)
                return Falla("Token inválido o caducado");
            switch (operacion)
            {
                case "SolicitaDescargaEmitidos":
                case "SolicitaDescargaRecibidos":
                case "SolicitaDescargaFolio":
                    return Solicita(doc, operacion, rfcToken);
                case "VerificaSolicitudDescarga":
                    return Verifica(doc, rfcToken);
                case "Descargar":
                    return Descarga(doc, rfcToken);
                default:
                    return Falla("Operación desconocida: " + accion);
            }
        }

        private Respuesta Autentica(XmlDocument doc)
        {
            XmlElement token = doc.GetElementsByTagName("BinarySecurityToken", NS_WSSE)[0] as XmlElement;
            XmlElement firma = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0] as XmlElement;
            XmlElement expira = doc.GetElementsByTagName("Expires", NS_WSU)[0] as XmlElement;
            if (token == null || firma == null || expira == null)
                return Falla("Falta el certificado, la firma o el Timestamp");
            X509Certificate2 certificado = new X509Certificate2(Convert.FromBase64String(token.InnerText.Trim()));
            SignedXmlWSU verificador = new SignedXmlWSU(doc);
            verificador.LoadXml(firma);
            if (!verificador.CheckSignature(certificado, true))
                return Falla("El sello no corresponde con el certificado");
            // Only the certificate's validity dates are checked here, and no revocation lookup is
            // made, unlike the SAT, which also rejects revoked e.firma certificates.
            if (DateTime.Now < certificado.NotBefore || DateTime.Now > certificado.NotAfter)
                return Falla("Certificado revocado o caduco");
            if (DateTime.Parse(expira.InnerText, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) < DateTime.UtcNow)
                return Falla("La petición de autenticación ya expiró");
            string rfc = Rfc(certificado);
            if (string.IsNullOrEmpty(rfc))
                return Falla("El certificado no es una e.firma: no trae el RFC (2.5.4.45)");

            string nuevo = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            _tokens[nuevo] = Tuple.Create(rfc, DateTime.UtcNow.AddMinutes(5));
            return Respuesta.Xml(200, string.Format(SOBRE, "",
                "<AutenticaResponse xmlns=\"" + NS_AUT + "\"><AutenticaResult>" + nuevo + "</AutenticaResult></AutenticaResponse>"));
        }

        private Respuesta Solicita(XmlDocument doc, string operacion, string rfcToken)
        {
            XmlElement solicitud = doc.GetElementsByTagName("solicitud", NS_DES)[0] as XmlElement;
            string codigo = Sello(solicitud, rfcToken);
            if (codigo == null)
            {
                DateTime inicial = DateTime.MinValue, final = DateTime.MinValue;
                bool valida = operacion == "SolicitaDescargaFolio"
                    ? Guid.TryParse(solicitud.GetAttribute("Folio"), out Guid _)
                    : FechaSAT(solicitud.GetAttribute("FechaInicial"), out inicial) && FechaSAT(solicitud.GetAttribute("FechaFinal"), out final) && inicial <= final;
                if (!valida)
                    codigo = "301";
            }
            string id = "";
            if (codigo == null)
            {
                SolicitudSAT registro = new SolicitudSAT { Id = Guid.NewGuid().ToString(), Operacion = operacion, RfcSolicitante = rfcToken };
                foreach (XmlAttribute atributo in solicitud.Attributes)
                    registro.Atributos[atributo.LocalName] = atributo.Value;
                foreach (XmlElement receptor in solicitud.GetElementsByTagName("RfcReceptor", NS_DES))
                    registro.RfcReceptores.Add(receptor.InnerText.Trim().ToUpperInvariant());
                _datos.Guardar("efirma", registro.Id, registro);
                id = registro.Id;
                codigo = "5000";
            }
            return Respuesta.Xml(200, string.Format(SOBRE, "",
                "<" + operacion + "Response xmlns=\"" + NS_DES + "\"><" + operacion + "Result IdSolicitud=\"" + id + "\" CodEstatus=\"" + codigo
                + "\" Mensaje=\"" + Mensaje(codigo) + "\"/></" + operacion + "Response>"));
        }

        private Respuesta Verifica(XmlDocument doc, string rfcToken)
        {
            XmlElement solicitud = doc.GetElementsByTagName("solicitud", NS_DES)[0] as XmlElement;
            string codigo = Sello(solicitud, rfcToken);
            if (codigo != null)
                return Verificacion(codigo, "5", "", 0, null);
            SolicitudSAT registro = _datos.Leer<SolicitudSAT>("efirma", solicitud.GetAttribute("IdSolicitud"));
            if (registro == null || registro.RfcSolicitante != rfcToken)
                return Verificacion("5000", "5", "5004", 0, null);
            if (registro.Uuids == null)
            {
                registro.Uuids = Seleccionar(registro, _datos.Almacen).Select(c => c.Uuid).ToList();
                _datos.Guardar("efirma", registro.Id, registro);
            }
            int total = registro.Uuids.Count;
            if (total == 0)
                return Verificacion("5000", "3", "5004", 0, null);
            int paquetes = (total + POR_PAQUETE - 1) / POR_PAQUETE;
            // Unlike the SAT, which processes a request asynchronously and reports it as accepted
            // or in progress until it is finished, this stub answers EstadoSolicitud 3 (finished)
            // on the first verification.
            return Verificacion("5000", "3", "5000", total,
                Enumerable.Range(1, paquetes).Select(n => registro.Id.ToUpperInvariant() + "_" + n.ToString("00")));
        }

        private Respuesta Descarga(XmlDocument doc, string rfcToken)
        {
            XmlElement peticion = doc.GetElementsByTagName("peticionDescarga", NS_DES)[0] as XmlElement;
            string codigo = Sello(peticion, rfcToken);
            string paquete = "";
            if (codigo == null)
            {
                string idPaquete = peticion.GetAttribute("IdPaquete");
                int guion = idPaquete.LastIndexOf('_');
                SolicitudSAT registro = guion > 0 ? _datos.Leer<SolicitudSAT>("efirma", idPaquete.Substring(0, guion)) : null;
                int numero = 0;
                if (registro?.Uuids == null || registro.RfcSolicitante != rfcToken || !int.TryParse(idPaquete.Substring(guion + 1), out numero)
                    || numero < 1 || (numero - 1) * POR_PAQUETE >= registro.Uuids.Count)
                {
                    codigo = "5007";
                }
                else
                {
                    Almacen almacen = _datos.Almacen;
                    List<Cfdi> cfdis = registro.Uuids.Skip((numero - 1) * POR_PAQUETE).Take(POR_PAQUETE)
                        .Select(almacen.Buscar).Where(c => c != null).ToList();
                    paquete = Convert.ToBase64String(Zip(idPaquete, registro.Atributo("TipoSolicitud") == "Metadata", cfdis));
                    codigo = "5000";
                }
            }
            return Respuesta.Xml(200, string.Format(SOBRE,
                "<s:Header><h:respuesta CodEstatus=\"" + codigo + "\" Mensaje=\"" + Mensaje(codigo) + "\" xmlns:h=\"" + NS_DES + "\"/></s:Header>",
                "<RespuestaDescargaMasivaTercerosSalida xmlns=\"" + NS_DES + "\"><Paquete>" + paquete + "</Paquete></RespuestaDescargaMasivaTercerosSalida>"));
        }

        /// <summary>Los CFDI del almacén que cumplen los filtros de la solicitud, por fecha.</summary>
        private static IEnumerable<Cfdi> Seleccionar(SolicitudSAT s, Almacen almacen)
        {
            if (s.Operacion == "SolicitaDescargaFolio")
                return almacen.Todos.Where(c => string.Equals(c.Uuid, s.Atributo("Folio"), StringComparison.OrdinalIgnoreCase));
            FechaSAT(s.Atributo("FechaInicial"), out DateTime inicial);
            FechaSAT(s.Atributo("FechaFinal"), out DateTime final);
            string estado = s.Atributo("EstadoComprobante");
            return almacen.Todos.Where(c =>
                (s.Operacion == "SolicitaDescargaRecibidos"
                    ? c.RfcReceptor == s.Atributo("RfcReceptor").ToUpperInvariant()
                    : c.RfcEmisor == s.Atributo("RfcEmisor").ToUpperInvariant() && (s.RfcReceptores.Count == 0 || s.RfcReceptores.Contains(c.RfcReceptor)))
                && c.Fecha >= inicial && c.Fecha <= final
                && (s.Atributo("TipoComprobante") == "" || string.Equals(c.Tipo, s.Atributo("TipoComprobante"), StringComparison.OrdinalIgnoreCase))
                && (estado == "" || (c.Cancelado ? estado == "Cancelado" || estado == "0" : estado == "Vigente" || estado == "1"))
                && (s.Atributo("RfcACuentaTerceros") == "" || c.ACuentaTerceros.Contains(s.Atributo("RfcACuentaTerceros").ToUpperInvariant()))
                && (s.Atributo("Complemento") == "" || c.TieneComplemento(s.Atributo("Complemento"))));
        }

        /// <summary>ZIP del paquete: &lt;UUID&gt;.xml de cada CFDI, o un solo &lt;IdPaquete&gt;.txt de metadatos.</summary>
        private static byte[] Zip(string idPaquete, bool metadata, List<Cfdi> cfdis)
        {
            using (MemoryStream salida = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(salida, ZipArchiveMode.Create, true))
                {
                    if (metadata)
                    {
                        StringBuilder texto = new StringBuilder(ENCABEZADO_METADATA + "\n");
                        foreach (Cfdi c in cfdis)
                        {
                            texto.Append(string.Join("~", c.Uuid, c.RfcEmisor, Limpio(c.NombreEmisor), c.RfcReceptor, Limpio(c.NombreReceptor), c.RfcPac,
                                c.Fecha.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                                c.FechaTimbrado.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), c.TotalTexto, c.Tipo,
                                c.Cancelado ? "0" : "1", "")).Append('\n');
                        }
                        byte[] datos = new UTF8Encoding(false).GetBytes(texto.ToString());
                        using (Stream entrada = zip.CreateEntry(idPaquete + ".txt").Open())
                            entrada.Write(datos, 0, datos.Length);
                    }
                    else
                    {
                        foreach (Cfdi c in cfdis)
                            zip.CreateEntryFromFile(c.Ruta, c.Uuid + ".xml");
                    }
                }
                return salida.ToArray();
            }
        }

        private static string Limpio(string texto)
        {
            return (texto ?? "").Replace("~", " ").Replace("\"", "").Replace("\r", " ").Replace("\n", " ");
        }

        /// <summary>
        /// Revisa la firma del elemento con el certificado que trae dentro y que ese certificado, el
        /// RfcSolicitante y el token sean del mismo RFC: null si todo cuadra, o el CodEstatus del SAT.
        /// </summary>
        private static string Sello(XmlElement firmado, string rfcToken)
        {
            if (firmado == null)
                return "301";
            XmlDocument aparte = new XmlDocument { PreserveWhitespace = true };
            aparte.AppendChild(aparte.ImportNode(firmado, true));
            XmlElement firma = aparte.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0] as XmlElement;
            if (firma == null)
                return "302";
            SignedXml verificador = new SignedXml(aparte);
            verificador.LoadXml(firma);
            X509Certificate2 certificado = verificador.KeyInfo.OfType<KeyInfoX509Data>()
                .SelectMany(d => d.Certificates.Cast<X509Certificate2>()).FirstOrDefault();
            if (certificado == null || !verificador.CheckSignature(certificado, true))
                return "302";
            string rfc = Rfc(certificado);
            if (rfc != rfcToken || !string.Equals(firmado.GetAttribute("RfcSolicitante"), rfc, StringComparison.OrdinalIgnoreCase))
                return "303";
            return null;
        }

        /// <summary>El RFC del atributo 2.5.4.45 del sujeto ("RFC / CURP o RFC del representante").</summary>
        private static string Rfc(X509Certificate2 certificado)
        {
            X509Name sujeto = X509Name.GetInstance(Asn1Object.FromByteArray(certificado.SubjectName.RawData));
            var valores = sujeto.GetValueList(new DerObjectIdentifier("2.5.4.45"));
            return valores.Count == 0 ? null : ((string)valores[0]).Split('/')[0].Trim().ToUpperInvariant();
        }

        private string RfcDelToken(string autorizacion)
        {
            const string PREFIJO = "WRAP access_token=\"";
            if (autorizacion == null || !autorizacion.StartsWith(PREFIJO))
                return null;
            string token = autorizacion.Substring(PREFIJO.Length).TrimEnd('"');
            return _tokens.TryGetValue(token, out var valor) && valor.Item2 > DateTime.UtcNow ? valor.Item1 : null;
        }

        private static bool FechaSAT(string texto, out DateTime fecha)
        {
            return DateTime.TryParseExact(texto, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out fecha);
        }

        private static Respuesta Verificacion(string codigo, string estado, string codigoEstado, int numero, IEnumerable<string> paquetes)
        {
            string mensaje = codigoEstado == "5004" ? Mensaje("5004") : Mensaje(codigo);
            return Respuesta.Xml(200, string.Format(SOBRE, "",
                "<VerificaSolicitudDescargaResponse xmlns=\"" + NS_DES + "\"><VerificaSolicitudDescargaResult CodEstatus=\"" + codigo
                + "\" EstadoSolicitud=\"" + estado + "\" CodigoEstadoSolicitud=\"" + codigoEstado + "\" NumeroCFDIs=\"" + numero
                + "\" Mensaje=\"" + mensaje + "\">"
                + string.Concat((paquetes ?? new string[0]).Select(p => "<IdsPaquetes>" + p + "</IdsPaquetes>"))
                + "</VerificaSolicitudDescargaResult></VerificaSolicitudDescargaResponse>"));
        }

        private static string Mensaje(string codigo)
        {
            switch (codigo)
            {
                case "5000": return "Solicitud Aceptada";
                case "301": return "XML Mal Formado";
                case "302": return "Sello Mal Formado";
                case "303": return "Sello no corresponde con RfcSolicitante";
                case "5004": return "No se encontró la información";
                case "5007": return "No existe el paquete solicitado";
                default: return "Error no controlado";
            }
        }

        private static Respuesta Falla(string texto)
        {
            return Respuesta.Xml(500, string.Format(SOBRE, "",
                "<s:Fault><faultcode>s:Client</faultcode><faultstring>" + SecurityElement.Escape(texto) + "</faultstring></s:Fault>"));
        }

        /// <summary>SignedXml que encuentra el Timestamp por su atributo u:Id.</summary>
        private class SignedXmlWSU : SignedXml
        {
            public SignedXmlWSU(XmlDocument doc) : base(doc) { }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                return base.GetIdElement(document, idValue)
                    ?? document.SelectSingleNode("//*[@*[local-name()='Id' and .='" + idValue + "']]") as XmlElement;
            }
        }
    }
}
