/*
 * Implements the bulk download client over SOAP. Each async method builds its request element, has
 * ClienteSOAP wrap it in an envelope made with the e.firma certificate from Parametros, posts it
 * to the matching ConfiguracionWS address with its SOAPAction, and reads one named result element
 * from the reply. The steps chain through their results: the token goes to the other three, the
 * IdSolicitud to verification, and the package ids one by one to descargaMasivaAsync. The class
 * keeps no fields, and each blocking method only waits on its async twin.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml;
using WSDescargaMasivaSAT.src.Impl.Contractos;
using WSDescargaMasivaSAT.src.Impl.Contractos.SAT;
using WSDescargaMasivaSAT.src.Impl.Meta;

namespace WSDescargaMasivaSAT.src.Impl
{
    /// <summary>
    /// Cliente del servicio de descarga masiva del SAT con la e.firma: autenticación, solicitud
    /// (emitidos, recibidos o por folio), verificación y descarga de paquetes. Las direcciones
    /// vienen de ConfiguracionWS.
    /// </summary>
    public class DescargaMasivaSATImpl : IDescargaMasivaSAT
    {
        /// <summary>
        /// These are the SOAPAction values. ACCION_SOLICITA alone is a prefix ending in a slash,
        /// and the operation name is appended to it, so each request kind gets its own action.
        /// </summary>
        private const string ACCION_AUTENTICA = "http://DescargaMasivaTerceros.gob.mx/IAutenticacion/Autentica";
        private const string ACCION_SOLICITA = "http://DescargaMasivaTerceros.sat.gob.mx/ISolicitaDescargaService/";
        private const string ACCION_VERIFICA = "http://DescargaMasivaTerceros.sat.gob.mx/IVerificaSolicitudDescargaService/VerificaSolicitudDescarga";
        private const string ACCION_DESCARGA = "http://DescargaMasivaTerceros.sat.gob.mx/IDescargaMasivaTercerosService/Descargar";

        public IAutenticacion autenticar(Parametros parametros)
        {
            // This runs the async version on the thread pool and blocks on it, so the wait doesn't
            // depend on the caller's synchronization context. GetAwaiter().GetResult() rethrows
            // the original exception, not an AggregateException. The other blocking methods follow
            // the same pattern.
            return Task.Run(() => autenticarAsync(parametros)).GetAwaiter().GetResult();
        }

        public async Task<IAutenticacion> autenticarAsync(Parametros parametros)
        {
            XmlDocument sobre = ClienteSOAP.sobreAutenticacion(certificado(parametros));
            XmlDocument respuesta = await ClienteSOAP.enviarAsync(ConfiguracionWS.UrlAutenticacion, ACCION_AUTENTICA, sobre, null, parametros.Proxy).ConfigureAwait(false);
            // Looks first for AutenticaResult in the NS_AUT namespace, then for an element with
            // that plain name. An empty XmlNodeList returns null from its indexer, so ?? moves on,
            // and a reply with neither ends in the exception below.
            XmlNode resultado = respuesta.GetElementsByTagName("AutenticaResult", ClienteSOAP.NS_AUT)[0] ?? respuesta.GetElementsByTagName("AutenticaResult")[0];
            if (resultado == null || string.IsNullOrWhiteSpace(resultado.InnerText))
            {
                throw new InvalidOperationException("El SAT no devolvió el token de autenticación");
            }
            return new Autenticacion(resultado.InnerText.Trim());
        }

        public ISolicitudDescarga solicitudDescarga(Parametros parametros, string token)
        {
            return Task.Run(() => solicitudDescargaAsync(parametros, token)).GetAwaiter().GetResult();
        }

        public async Task<ISolicitudDescarga> solicitudDescargaAsync(Parametros parametros, string token)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement solicitud = ClienteSOAP.elemento(doc, "solicitud");
            string operacion;
            string rfcSolicitante = parametros.RFCSolicitane?.getValor();
            // A non-blank UUID wins over everything else. A folio request carries only Folio and
            // RfcSolicitante, so the dates, Tipo, the RFC filters and the other fields are
            // ignored.
            if (!string.IsNullOrWhiteSpace(parametros.UUID))
            {
                operacion = "SolicitaDescargaFolio";
                ClienteSOAP.atributo(solicitud, "Folio", parametros.UUID);
                ClienteSOAP.atributo(solicitud, "RfcSolicitante", rfcSolicitante);
            }
            else
            {
                // Only "2" selects received documents. "1", null or any other value falls to
                // issued ones, which send RfcEmisor where received ones send RfcReceptor.
                bool recibidos = parametros.Tipo == "2";
                operacion = recibidos ? "SolicitaDescargaRecibidos" : "SolicitaDescargaEmitidos";
                if (recibidos)
                {
                    ClienteSOAP.atributo(solicitud, "RfcReceptor", parametros.RFCReceptor?.getValor());
                }
                else
                {
                    ClienteSOAP.atributo(solicitud, "RfcEmisor", parametros.RFCEmisor?.getValor());
                }
                ClienteSOAP.atributo(solicitud, "FechaInicial", ClienteSOAP.fechaSAT(parametros.FechaInicial));
                ClienteSOAP.atributo(solicitud, "FechaFinal", ClienteSOAP.fechaSAT(parametros.FechaFinal));
                ClienteSOAP.atributo(solicitud, "RfcSolicitante", rfcSolicitante);
                ClienteSOAP.atributo(solicitud, "TipoSolicitud", parametros.TipoSolicitud.ToString());
                ClienteSOAP.atributo(solicitud, "TipoComprobante", parametros.TipoComprobante);
                ClienteSOAP.atributo(solicitud, "EstadoComprobante", estadoComprobante(parametros.EstadoComprobante));
                ClienteSOAP.atributo(solicitud, "RfcACuentaTerceros", parametros.RfcACuentaTerceros);
                ClienteSOAP.atributo(solicitud, "Complemento", parametros.Complemento);
                // Receptor RFCs are attached only to issued-document requests. They go in an
                // RfcReceptores child with one RfcReceptor element per entry, in list order. For
                // received requests, or an empty list, nothing is added.
                if (!recibidos && parametros.RFCReceptores != null && parametros.RFCReceptores.Count > 0)
                {
                    XmlElement receptores = ClienteSOAP.elemento(doc, "RfcReceptores");
                    foreach (string rfc in parametros.RFCReceptores)
                    {
                        XmlElement receptor = ClienteSOAP.elemento(doc, "RfcReceptor");
                        receptor.InnerText = rfc;
                        receptores.AppendChild(receptor);
                    }
                    solicitud.AppendChild(receptores);
                }
            }

            // The operation element named after the chosen request kind and the solicitud element
            // go into one envelope. certificado throws before anything is sent if the e.firma is
            // missing.
            XmlDocument sobre = ClienteSOAP.sobreFirmado(certificado(parametros), ClienteSOAP.elemento(doc, operacion), solicitud);
            XmlDocument respuesta = await ClienteSOAP.enviarAsync(ConfiguracionWS.UrlSolicitud, ACCION_SOLICITA + operacion, sobre, token, parametros.Proxy).ConfigureAwait(false);
            // The reply element is the operation name plus Result, e.g.
            // SolicitaDescargaFolioResult for a folio request.
            XmlElement resultado = ClienteSOAP.buscar(respuesta, operacion + "Result");
            if (resultado == null)
            {
                throw new InvalidOperationException("Respuesta de solicitud sin resultado");
            }
            string codigo = resultado.GetAttribute("CodEstatus");
            string idSolicitud = resultado.GetAttribute("IdSolicitud");
            // Only code 5000 with a non-blank IdSolicitud counts as accepted. The error text
            // prefers the TipoEstatus catalogue, so 5005 reads "Solicitud duplicada", while an
            // unknown code falls back to the reply's Mensaje attribute.
            if (codigo != "5000" || string.IsNullOrWhiteSpace(idSolicitud))
            {
                throw new InvalidOperationException("Solicitud rechazada por el SAT (" + codigo + "): " + new TipoEstatus(codigo, resultado.GetAttribute("Mensaje")).getDescripcion());
            }
            return new SolicitudDescarga(idSolicitud);
        }

        public IVerificarSolicitud<VerificadorMeta, TipoEstatus> verificadorDescarga(Parametros parametros, string token, string idSolicitud)
        {
            return Task.Run(() => verificadorDescargaAsync(parametros, token, idSolicitud)).GetAwaiter().GetResult();
        }

        public async Task<IVerificarSolicitud<VerificadorMeta, TipoEstatus>> verificadorDescargaAsync(Parametros parametros, string token, string idSolicitud)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement solicitud = ClienteSOAP.elemento(doc, "solicitud");
            ClienteSOAP.atributo(solicitud, "IdSolicitud", idSolicitud);
            ClienteSOAP.atributo(solicitud, "RfcSolicitante", parametros.RFCSolicitane?.getValor());
            XmlDocument sobre = ClienteSOAP.sobreFirmado(certificado(parametros), ClienteSOAP.elemento(doc, "VerificaSolicitudDescarga"), solicitud);
            XmlDocument respuesta = await ClienteSOAP.enviarAsync(ConfiguracionWS.UrlVerificacion, ACCION_VERIFICA, sobre, token, parametros.Proxy).ConfigureAwait(false);
            XmlElement resultado = ClienteSOAP.buscar(respuesta, "VerificaSolicitudDescargaResult");
            if (resultado == null)
            {
                throw new InvalidOperationException("Respuesta de verificación sin resultado");
            }
            // The fields are raw strings. XmlElement.GetAttribute returns an empty string for a
            // missing attribute, so omitted values are empty rather than null.
            VerificadorMeta meta = new VerificadorMeta
            {
                CodEstatus = resultado.GetAttribute("CodEstatus"),
                EstadoSolicitud = resultado.GetAttribute("EstadoSolicitud"),
                CodigoEstadoSolicitud = resultado.GetAttribute("CodigoEstadoSolicitud"),
                NumeroCFDIs = resultado.GetAttribute("NumeroCFDIs"),
                Mensaje = resultado.GetAttribute("Mensaje"),
            };
            // Package ids are the direct children named IdsPaquetes, matched by local name so any
            // prefix works. Blank ones are skipped, and the rest are trimmed and kept in reply
            // order.
            foreach (XmlNode nodo in resultado.ChildNodes)
            {
                if (nodo.LocalName == "IdsPaquetes" && !string.IsNullOrWhiteSpace(nodo.InnerText))
                {
                    meta.IdsPaquetes.Add(nodo.InnerText.Trim());
                }
            }
            return new VerificarSolicitud(meta);
        }

        public IDescargaMasiva descargaMasiva(Parametros parametros, string token, string idPaquete, string rfcSolicitante)
        {
            return Task.Run(() => descargaMasivaAsync(parametros, token, idPaquete, rfcSolicitante)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Each call downloads one package id from the verification list. The requesting RFC is
        /// passed as its own argument here, not read from parametros.
        /// </summary>
        public async Task<IDescargaMasiva> descargaMasivaAsync(Parametros parametros, string token, string idPaquete, string rfcSolicitante)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement peticion = ClienteSOAP.elemento(doc, "peticionDescarga");
            ClienteSOAP.atributo(peticion, "IdPaquete", idPaquete);
            ClienteSOAP.atributo(peticion, "RfcSolicitante", rfcSolicitante);
            XmlDocument sobre = ClienteSOAP.sobreFirmado(certificado(parametros), ClienteSOAP.elemento(doc, "PeticionDescargaMasivaTercerosEntrada"), peticion);
            XmlDocument respuesta = await ClienteSOAP.enviarAsync(ConfiguracionWS.UrlDescarga, ACCION_DESCARGA, sobre, token, parametros.Proxy).ConfigureAwait(false);
            // A missing Paquete element or blank content gives a result holding null. Any other
            // content is decoded as base64, and Convert.FromBase64String throws FormatException
            // when it isn't valid base64.
            XmlElement paquete = ClienteSOAP.buscar(respuesta, "Paquete");
            string contenido = paquete?.InnerText?.Trim();
            return new DescargaMasiva(string.IsNullOrEmpty(contenido) ? null : Convert.FromBase64String(contenido));
        }

        /// <summary>
        /// Every step calls this before sending, so a missing e.firma fails with
        /// ArgumentNullException before any network traffic. The ?. also turns a null parametros
        /// into the same exception.
        /// </summary>
        private static X509Certificate2 certificado(Parametros parametros)
        {
            if (parametros?.certificado == null)
            {
                throw new ArgumentNullException("certificado", "La e.firma es requerida");
            }
            return parametros.certificado.getX509Certificate2();
        }

        /// <summary>
        /// "1" y "0" son vigente y cancelado; cualquier otro texto pasa tal cual.
        /// </summary>
        private static string estadoComprobante(string estado)
        {
            // The value is trimmed only for matching: " 1 " gives Vigente. An unmatched value,
            // empty or null included, is returned untrimmed.
            switch (estado?.Trim())
            {
                case "1": return "Vigente";
                case "0": return "Cancelado";
                default: return estado;
            }
        }

        private class Autenticacion : IAutenticacion
        {
            private readonly string _token;
            public Autenticacion(string token) { _token = token; }
            public string getToken() { return _token; }
        }

        private class SolicitudDescarga : ISolicitudDescarga
        {
            private readonly string _id;
            public SolicitudDescarga(string id) { _id = id; }
            public string getIDSolicitud() { return _id; }
        }

        private class DescargaMasiva : IDescargaMasiva
        {
            private readonly byte[] _paquete;
            public DescargaMasiva(byte[] paquete) { _paquete = paquete; }
            public byte[] getIdPaqueteFromBase64String() { return _paquete; }
        }

        /// <summary>
        /// Returns the same VerificadorMeta instance and its IdsPaquetes list, so changes a caller
        /// makes show up in later calls.
        /// </summary>
        private class VerificarSolicitud : IVerificarSolicitud<VerificadorMeta, TipoEstatus>
        {
            private readonly VerificadorMeta _meta;
            public VerificarSolicitud(VerificadorMeta meta) { _meta = meta; }
            public VerificadorMeta getStatus() { return _meta; }
            /// <summary>
            /// EstadoSolicitud 3 is finished, and 4, 5 and 6 are failures. States 1 and 2 make both
            /// checks false.
            /// </summary>
            public bool isTerminada() { return _meta.EstadoSolicitud == "3"; }
            public bool isFallo() { return _meta.EstadoSolicitud == "4" || _meta.EstadoSolicitud == "5" || _meta.EstadoSolicitud == "6"; }
            /// <summary>
            /// State 3 is not enough here; CodigoEstadoSolicitud must also be 5000. For example,
            /// state 3 with code 5004 is finished but not completed.
            /// </summary>
            public bool isCompletado() { return isTerminada() && _meta.CodigoEstadoSolicitud == "5000"; }
            public TipoEstatus getCodigoEstatus() { return new TipoEstatus(_meta.CodEstatus, _meta.Mensaje); }
            public string getEstadoSolicitud() { return _meta.EstadoSolicitud; }
            public string getCodigoEstadoSolicitud() { return _meta.CodigoEstadoSolicitud; }
            public string getNumeroCFDI() { return _meta.NumeroCFDIs; }
            public string getMensaje() { return _meta.Mensaje; }
            public List<string> getListaFolios() { return _meta.IdsPaquetes; }
        }
    }
}
