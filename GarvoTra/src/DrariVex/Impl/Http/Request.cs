/*
 * Describes one outgoing HTTP call for the user agent: target URI, method, body media type, an
 * optional token, form parameters and a proxy setting. The request factory fills it through one of
 * three constructors, and each constructor sets something the others do not. Only the first
 * creates a proxy, only the second stores an authentication entity, and only the third sets Token.
 * The remaining public properties are plain slots, read by whatever sends the request.
 */
using System;
using System.Collections.Generic;

namespace DrariVex.Impl.Http
{
    public class Request
    {

        public enum HttpMethod { GET, POST };
        /// <summary>
        /// The factory chooses X_WWW_FORM_URLENCODED for the login, consumption and registration
        /// posts, and JSON for the contract GET requests.
        /// </summary>
        public enum MediaType { X_WWW_FORM_URLENCODED, JSON };
        public int Cantidad { get; set; }
        public GarvoTra.Enum.AccionConsumo AccionConsumo { get; set; }
        public GarvoTra.Enum.ClaveConsumo ClaveConsumo { get; set; }
        public Credenciales Credenciales { get; set; }

        public GarvoTra.Consumos Consumos { get; set; }
        private Uri _uri;
        private HttpMethod _Http;
        private GarvoTra.Autenticación _user;
        private MediaType _media;
        private Credenciales _credenciales;
        private GarvoTra.Proxy proxy;
        public String Token { get; set; }
        
        /// <summary>
        /// The default proxy is a new GarvoTra.Proxy; the other two constructors leave it null
        /// until setProxy is called.
        /// </summary>
        public Request(Uri uri, HttpMethod httpMethod, MediaType media = MediaType.JSON) {
            _uri = uri;
            _Http = httpMethod;
            _media = media;
            proxy = new GarvoTra.Proxy();
        }

        public Request(Uri uri, HttpMethod httpMethod,GarvoTra.Autenticación user, MediaType media = MediaType.JSON)
        {
            _uri = uri;
            _Http = httpMethod;
            _user = user;
            _media = media;
            
        }

        public Request(Uri uri, HttpMethod httpMethod,String token, MediaType media = MediaType.JSON)
        {
            _uri = uri;
            _Http = httpMethod;
            Token = token;
            _media = media;
        }

        public void setProxy(GarvoTra.Proxy proxy) {
            this.proxy = proxy;
        }

        public GarvoTra.Proxy getProxy() {
            return proxy;
        }
        public Uri Uri
        {
            get
            {
                return _uri;
            }

            private set
            {
                value = _uri;
            }
        }

        public HttpMethod Http
        {
            get
            {
                return _Http;
            }

            private set
            {
                value = _Http;
            }
        }

        public MediaType Media
        {
            get
            {
                return _media;
            }

            private set
            {
                value = _media;
            }
        }

        public GarvoTra.Autenticación Entity
        {
            get
            {
                return _user;
            }

            private set
            {
                value = _user;
            }
        }

        /// <summary>
        /// Name-value pairs the factory sets for form posts; they stay null for the contract GET
        /// requests.
        /// </summary>
        public Dictionary<String, String> parametros { get; set; }
    }
}
