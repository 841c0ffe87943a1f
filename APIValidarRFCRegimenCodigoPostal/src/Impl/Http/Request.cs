/*
 * Describes one outgoing call for UserAgent: the target Uri, verb, encoding, query parameters,
 * credentials and proxy. RequestFactory fills it, and UserAgent sends only GET with form encoding.
 */
using APIValidarRFCRegimenCodigoPostal.src.Models;
using System;
using System.Collections.Generic;

namespace APIValidarRFCRegimenCodigoPostal.src.Impl.Http
{
    public class Request
    {
        public enum HttpMethod { GET, POST }
        public enum MediaType { X_WWW_FORM_URLENCODED, JSON }
        private Uri _uri;
        private HttpMethod _Http;
        private Dictionary<String, String> entity;
        private MediaType _media;

        public Request(Uri uri, HttpMethod httpMethod, MediaType media = MediaType.X_WWW_FORM_URLENCODED)
        {
            _uri = uri;
            _Http = httpMethod;
            _media = media;
        }

        /// <summary>
        /// Pairs that UserAgent URL-escapes and appends to Uri as the query; when this is null,
        /// handleFormEncoded returns an empty URL.
        /// </summary>
        public Dictionary<String, String> parametros { get; set; }

        public Uri Uri { get => _uri; set => _uri = value; }

        public void setUri(Uri uri)
        {
            _uri = uri;
        }

        public Request.HttpMethod Http { get => _Http; private set => value = _Http; }
        public Request.MediaType Media { get => _media; private set => value = _media; }
        public Credenciales Usuario { get; set; }
        /// <summary>
        /// Starts with IsProxy false, so no proxy is set unless one is assigned.
        /// </summary>
        public Proxy Proxy { get; set; } = new Proxy();
    }
}
