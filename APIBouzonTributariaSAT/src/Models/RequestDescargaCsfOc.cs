using System;
using System.Net.Http;

namespace APIBouzonTributariaSAT.src.Models
{
    public enum MediaType
    {
        JSON,
        TEXT_XML
    }

    /// <summary>
    /// One call of the service: URI, method, media type and the JSON body (for POST) or the
    /// credentials (for GET) in ConsultaDescargaCsfOc.
    /// </summary>
    public class RequestDescargaCsfOc
    {
        public Uri Uri { get; set; }
        public HttpMethod HttpMethod { get; set; }
        public MediaType MediaType { get; set; } = MediaType.JSON;
        public ConsultaDescargaCsfOcModel ConsultaDescargaCsfOc { get; set; }

        public RequestDescargaCsfOc(Uri uri, HttpMethod httpMethod)
        {
            Uri = uri;
            HttpMethod = httpMethod;
        }
    }
}
