/*
 * Describes an outgoing call: the target URI and HTTP method are fixed at construction, plus the
 * Parametro it was built from and media type settings.
 */
using System;
using Newtonsoft.Json;

namespace ValidadorNumeroTelefonico.src.Impl.Http
{
    public class Request
    {
        public enum HttpMethod
        {
            GET, POST
        }

        public enum MediaType
        {
            X_WWW_FORM_URLENCODED,
            JSON,
            TEXT_XML

        }
        private Uri uri;

        private HttpMethod method;

        private string XML;

        /// <summary>
        /// Defaults to JSON. acceptMediaType has no initializer, so it starts at
        /// X_WWW_FORM_URLENCODED, the enum's zero value.
        /// </summary>
        private MediaType mediaType = MediaType.JSON;

        private MediaType acceptMediaType;

        private Parametro _parametro;

        /// <summary>
        /// UserAgent.open reads only the method and URI from here; for POST it sets
        /// application/json itself.
        /// </summary>
        public Request(Uri uri, HttpMethod httpMethod)
        {
            this.uri = uri;
            this.method = httpMethod;
        }

        public Parametro getParametro()
        {
            return _parametro;
        }
        /// <summary>
        /// Each setter stores the value and returns it.
        /// </summary>
        public Parametro setParametro(Parametro parametro)
        {
            return _parametro = parametro;
        }

        public Uri getURI()
        {
            return uri;
        }

        public HttpMethod getMethod()
        {
            return method;
        }

        public MediaType getAcceptMediaType()
        {
            return acceptMediaType;
        }

        public MediaType setAcceptMediaType(MediaType acceptMediaType)
        {
            return this.acceptMediaType = acceptMediaType;
        }

        public MediaType getMediaType()
        {
            return mediaType;
        }

        public MediaType setMediaType(MediaType mediaType)
        {
            return this.mediaType = mediaType;
        }
    }
}
