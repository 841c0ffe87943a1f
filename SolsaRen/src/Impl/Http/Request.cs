/*
 * Describes one HTTP call to the download service. The URI and method are fixed at construction,
 * while the body media type and the accepted type default to JSON. The body is either a Consulta
 * serialized as JSON with null fields omitted, or a dictionary of form fields. The token and the
 * kind of server travel as properties, and a proxy can be attached. Consulta carries the filters
 * the service accepts; each call sets only the fields it needs.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolsaRen.src.Impl.Http
{
    /// <summary>
    /// One call of the download service: URI, method, body (the Consulta as JSON, or form
    /// fields), the token and the kind of server, which decides the authorization UserAgent
    /// sends.
    /// </summary>
    public class Request
    {
        public enum HttpMethod { GET, POST }
        public enum MediaType { X_WWW_FORM_URLENCODED, JSON, TEXT_XML }

        private Uri uri;
        private HttpMethod method;
        private MediaType mediaType = MediaType.JSON;
        private MediaType acceptMediaType = MediaType.JSON;
        private Consulta consulta;
        private Dictionary<String, String> entity;
        private Parametros parametros;
        private Proxy proxy;

        public Request(Uri uri, HttpMethod method)
        {
            this.uri = uri;
            this.method = method;
        }

        public String Token { get; set; }
        /// <summary>
        /// Defaults to the CS gateway; requests for another kind of server must set it.
        /// </summary>
        public Common.Enum.TipoDescargaWS TipoDescargaWS { get; set; } = Common.Enum.TipoDescargaWS.WS_Gateway_CS;

        public Uri getURI() => uri;
        public HttpMethod getMethod() => method;
        public MediaType getMediaType() => mediaType;
        public void setMediaType(MediaType mediaType) => this.mediaType = mediaType;
        public MediaType getAcceptMediaType() => acceptMediaType;
        public void setAcceptMediaType(MediaType acceptMediaType) => this.acceptMediaType = acceptMediaType;
        public Consulta getConsulta() => consulta;
        /// <summary>
        /// Takes object but casts to Consulta, so any other type throws InvalidCastException here,
        /// while null is stored as null.
        /// </summary>
        public void setConsulta(object consulta) => this.consulta = (Consulta)consulta;
        public Dictionary<String, String> getEntity() => entity;
        public void setEntity(Dictionary<String, String> entity) => this.entity = entity;
        public Parametros getParametro() => parametros;
        public void setParametro(Parametros parametros) => this.parametros = parametros;
        public Proxy getProxy() => proxy;
        public void setProxy(Proxy proxy) => this.proxy = proxy;
    }

    /// <summary>
    /// JSON body of the POST requests; fields left null are not sent.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Consulta
    {
        public string rfc { get; set; }
        public string rfcContribuyente { get; set; }
        public string password { get; set; }
        /// <summary>
        /// Nullable so an unset date is left out of the JSON rather than sent as a default date.
        /// </summary>
        public DateTime? fechaInicio { get; set; }
        public DateTime? fechaFin { get; set; }
        public string tipo { get; set; }
        public string status { get; set; }
        public string complementos { get; set; }
        public string rfcBusqueda { get; set; }
        public bool? metadata { get; set; }
        public List<string> folios { get; set; }
        public string uuid { get; set; }
        public string idContratacion { get; set; }
        public string servicio { get; set; }
    }
}
