/*
 * Describes an outgoing call as a URI, HTTP method and media type, all fixed at construction;
 * RequestFactory builds one and UserAgent.open reads it.
 */
using System;

namespace BelvaRo.src.Impl.Http
{
    public class Request
    {
        private Uri _uri;

        /// <summary>
        /// UserAgent.open sends the enum name as the method string, so names must match HTTP verbs.
        /// </summary>
        public enum HttpMethod { GET, POST };
        private HttpMethod _Http;

        public enum MediaType { X_WWW_FORM_URLENCODED, JSON };
        private MediaType _media;

        /// <summary>
        /// Media falls back to JSON when the caller leaves it out.
        /// </summary>
        public Request(Uri uri, HttpMethod httpMethod, MediaType media = MediaType.JSON)
        {
            this._uri = uri;
            this._Http = httpMethod;
            this._media = media;
        }

        public Uri Uri
        {
            get { return _uri; }
            private set { value = this._uri; }
        }
        public HttpMethod Http {
            get { return _Http; }
            private set { value = this._Http; }
        }

        public MediaType Media
        {
            get { return _media; }
            private set { value = this._media; }
        }
    }
}
