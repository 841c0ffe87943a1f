/*
 * Describes one outgoing call for UserAgent: the target URI, the method, the media type, the
 * Basic-auth user, an optional id/key pair and proxy settings. RequestFactory creates it, may
 * replace the URI through setUri, and sets Id, Key and Proxy afterwards.
 */
using APIValidarRFCSAT.src.Models_;
using System;

namespace APIValidarRFCSAT.src.Impl.Http
{
    public class Request
    {
        private Uri _uri;
        private HttpMethod _Http;
        private MediaType _media;
        private Usuario _user;

        /// <summary>
        /// UserAgent sends the member name itself as the HTTP method, so GET goes out as "GET".
        /// </summary>
        public enum HttpMethod { GET, POST }
        public enum MediaType { X_WWW_FORM_URLENCODED, JSON }
        public Request(Uri uri, HttpMethod httpMethod, Usuario user, MediaType media = MediaType.JSON)
        {
            this._uri = uri;
            this._Http = httpMethod;
            this._user = user;
            this._media = media;
        }

        public string Key { get; set; }
        public string Id { get; set; }
        public Uri Uri { get { return this._uri; } set { value = this._uri; } }
        /// <summary>
        /// Starts as an empty Proxy with IsProxy false, so UserAgent can read the flag without a
        /// null check.
        /// </summary>
        public Proxy Proxy { get; set; } = new Proxy();
        public void setUri(Uri uri)
        {
            this._uri = uri;
        }
        public HttpMethod Http { get { return this._Http; } private set { value = this._Http; } }
        public MediaType Media { get { return this._media; } private set { value = this._media; } }
        public Usuario Usuario { get { return this._user; } private set { value = this._user; } }
    }

}
