/*
 * Builds Requests for the validation service from a base scheme, host, port and path. The base
 * comes from the constructor arguments, otherwise from the VALIDARRFC_URL environment variable,
 * otherwise from the defaults. newRequest then appends a versioned RFC path and picks either v1.3
 * with Basic credentials or v2 with an id/key pair.
 */
using APIValidarRFCSAT.src.Impl.Http;
using APIValidarRFCSAT.src.Models_;
using System;
using System.IO;

namespace APIValidarRFCSAT.src.Impl.Utils.Factories
{
    public class RequestFactory: IRequestFactory
    {


        public static string HOST_DEFAULT = "desarrollo.quanomex.com";
        public static string PATH_DEFAULT = "/validarfc";
        public static string SCHEMA_DEFAULT = "https";
        /// <summary>
        /// Setting (environment variable) with the base URL of another server, for example
        /// http://127.0.0.1:8080; it replaces the default scheme, host and port.
        /// </summary>
        public static string URL_SETTING = "VALIDARRFC_URL";

        private string wsSchema;

        private string wsHost;

        private string wsPath;
        /// <summary>
        /// A value of -1 makes UriBuilder use the scheme's default port; only the environment URL
        /// sets an explicit port.
        /// </summary>
        private int wsPort = -1;

        public RequestFactory(string wsSchema = null, string wsHost = null, string wsPath = null)
        {
            string url = Environment.GetEnvironmentVariable(URL_SETTING);
            // The environment URL applies only when no host was passed, and then its scheme
            // overrides any wsSchema argument. Its path is not used, so wsPath still falls back to
            // /validarfc.
            if (wsHost == null && !String.IsNullOrWhiteSpace(url))
            {
                Uri uri = new Uri(url);
                wsSchema = uri.Scheme;
                wsHost = uri.Host;
                wsPort = uri.Port;
            }
            this.wsSchema = wsSchema == null ? SCHEMA_DEFAULT : wsSchema;
            this.wsHost = wsHost == null ? HOST_DEFAULT : wsHost;
            this.wsPath = wsPath == null ? PATH_DEFAULT : wsPath;
        }
        protected UriBuilder newBaseURIBuilder()
        {
            return newBaseURIBuilder(this.wsPath);
        }

        protected UriBuilder newBaseURIBuilder(string path)
        {

            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = this.wsSchema;
            uriBuilder.Host = this.wsHost;
            uriBuilder.Port = this.wsPort;
            // The given path is appended to the base path; for example, /validarfc plus /v1.3/ABC
            // gives /validarfc/v1.3/ABC.
            uriBuilder.Path = this.wsPath + path;

            return uriBuilder;
        }

        public Request newRequest(ParametrosValidar parametros)
        {

            UriBuilder builder = newBaseURIBuilder(Path.Combine("/v1.3", parametros.RFC));

            Request request = new Request(new Uri(builder.ToString()), Request.HttpMethod.GET, parametros.Usuario, Request.MediaType.JSON);

            // The caller's own Proxy object is reused and its IsProxy flag is set on it, and that
            // flag is what makes UserAgent apply the proxy.
            if (parametros.Proxy != null)
            {
                request.Proxy = parametros.Proxy;
                request.Proxy.IsProxy = true;
            }

            // Both Id and Key must be non-blank to switch to the v2 path; otherwise the v1.3 URI
            // and Basic authentication stay.
            if(!String.IsNullOrWhiteSpace(parametros.Id) && !String.IsNullOrWhiteSpace(parametros.Key))
            {
                request.Id = parametros.Id;
                request.Key = parametros.Key;

                builder = newBaseURIBuilder(Path.Combine("/v2", parametros.RFC));
                request.setUri(new Uri(builder.ToString()));
            }

            return request;
        }


    }
}
