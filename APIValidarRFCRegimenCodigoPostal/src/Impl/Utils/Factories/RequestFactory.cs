/*
 * Builds the Request for the validation service. The constructor settles scheme, host, port and
 * path once, taking them from its arguments, the URL_SETTING environment variable or the defaults.
 * newRequest joins them into the base Uri, adds rfc, nombre and domicilio_fiscal as query
 * parameters, and attaches credentials and any proxy.
 */
using APIValidarRFCRegimenCodigoPostal.src.Impl.Http;
using APIValidarRFCRegimenCodigoPostal.src.Models;
using System;
using System.Collections.Generic;
using static APIValidarRFCRegimenCodigoPostal.src.Impl.Http.Request;

namespace APIValidarRFCRegimenCodigoPostal.src.Impl.Utils.Factories
{
    public class RequestFactory : IRequestFactory
    {
        public static string HOST_DEFAULT = "desarrollo.quanomex.example";
        public static string PATH_DEFAULT = "/validarfc/v2";
        public static string SCHEMA_DEFAULT = "https";
        /// <summary>
        /// Setting (environment variable) with the base URL of another server, for example
        /// http://127.0.0.1:8080; it replaces the default scheme, host and port.
        /// </summary>
        public static string URL_SETTING = "VALIDARRFC_REGIMEN_URL";
        private string wsSchema;
        private string wsHost;
        private string wsPath;
        /// <summary>
        /// -1 makes UriBuilder use the scheme's default port; only URL_SETTING replaces it.
        /// </summary>
        private int wsPort = -1;

        /// <summary>
        /// URL_SETTING is read only when wsHost is null, and then its scheme overrides any wsSchema
        /// argument; wsPath never comes from it. A value that is not an absolute URI makes new Uri
        /// throw UriFormatException.
        /// </summary>
        public RequestFactory(string wsSchema = null, string wsHost = null, string wsPath = null)
        {
            string url = Environment.GetEnvironmentVariable(URL_SETTING);
            if (wsHost == null && !String.IsNullOrWhiteSpace(url))
            {
                Uri uri = new Uri(url);
                wsSchema = uri.Scheme;
                wsHost = uri.Host;
                wsPort = uri.Port;
            }
            this.wsSchema = (null == wsSchema) ? SCHEMA_DEFAULT : wsSchema;
            this.wsHost = (null == wsHost) ? HOST_DEFAULT : wsHost;
            this.wsPath = (null == wsPath) ? PATH_DEFAULT : wsPath;
        }

        protected UriBuilder newBaseURIBuilder()
        {
            return newBaseURIBuilder(wsPath);
        }

        protected UriBuilder newBaseURIBuilder(String path)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = wsSchema; ;
            uriBuilder.Host = wsHost;
            uriBuilder.Port = wsPort;
            uriBuilder.Path = wsPath;
            return uriBuilder;
        }
        public Request newRequest(Credenciales csCredenciales, ParametrosValidarRFCRegimenCodigoPostal parametros)
        {
            // The query values are stored unescaped here; UserAgent escapes them when it builds
            // the URL.
            UriBuilder uriBuilder = newBaseURIBuilder(System.IO.Path.Combine(PATH_DEFAULT));
            
            Dictionary<String, String> dic = new Dictionary<String, String>();
            dic.Add("rfc", parametros.RFC);
            dic.Add("nombre", parametros.Nombre);
            dic.Add("domicilio_fiscal", parametros.CodigoPostal);

            Request request = new Request(new Uri(uriBuilder.ToString()), HttpMethod.GET, MediaType.X_WWW_FORM_URLENCODED);
            request.parametros = dic;
            request.Usuario = csCredenciales;
            // The caller's Proxy object is assigned, not copied, and its IsProxy is set here, so
            // UserAgent routes through it even when the caller left the flag false.
            if (parametros.Proxy != null)
            {
                request.Proxy = parametros.Proxy;
                request.Proxy.IsProxy = true;
            }

            return request;
        }
    }
}
