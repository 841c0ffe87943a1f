/*
 * Builds lookup requests from a scheme, host, port and path that are fixed when the factory is
 * constructed. An explicit host wins over everything else. Otherwise BLACKLIST_URL supplies the
 * scheme, host and port, and the built-in defaults fill any remaining gaps. newConsultaRequest
 * appends the RFC to the path, switches to a v2 path when both Id and Key are given, and copies
 * the caller's proxy.
 */
using BlackList.Impl.Http;
using System;

namespace BlackList.Impl
{
    public class RequestFactory
    {
        public static string HOST_DEFAULT = "desarrollo.quanomex.com";
        public static string PATH_DEFAULT = "/csblacklist/publicados/";
        public static string SCHEMA_DEFAULT = "https";
        /// <summary>
        /// Setting (environment variable) with the base URL of another server, for example
        /// http://127.0.0.1:8080; it replaces the default scheme, host and port.
        /// </summary>
        public static string URL_SETTING = "BLACKLIST_URL";
        private String wsSchema;
        private String wsHost;
        private String wsPath;
        /// <summary>
        /// -1 tells UriBuilder to use the scheme's default port, so the URL carries no explicit
        /// port.
        /// </summary>
        private int wsPort = -1;
        public RequestFactory(string wsSchema = null, string wsHost = null, string wsPath = null)
        {
            string url = Environment.GetEnvironmentVariable(URL_SETTING);
            if (wsHost == null && !string.IsNullOrWhiteSpace(url))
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
            return newBaseURIBuilder(wsPath);
        }

        protected UriBuilder newBaseURIBuilder(string path)
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = wsSchema;
            uriBuilder.Host = wsHost;
            uriBuilder.Port = wsPort;
            uriBuilder.Path = wsPath + path;
            return uriBuilder;
        }

        public Request newConsultaRequest(Credenciales csCredenciales, Parametros parametros)
        {
            UriBuilder builder = newBaseURIBuilder();
            builder.Scheme = wsSchema;
            builder.Host = wsHost;
            // Replaces whatever path the base builder set, giving wsPath followed by the RFC, e.g.
            // /csblacklist/publicados/ plus the RFC.
            builder.Path = wsPath + parametros.getRFC();
            var request = new Request(new Uri(builder.ToString()), Request.HttpMethod.GET);
            request.setCredenciales(csCredenciales);
            // Parametros defaults Id and Key to empty strings, so the v2 path is used only when
            // the caller sets both. That path is a fixed literal and ignores any custom wsPath.
            if (!string.IsNullOrWhiteSpace(parametros.Id) && !string.IsNullOrWhiteSpace(parametros.Key))
            {
                builder.Path = "/csblacklist/v2/publicados/" + parametros.getRFC();
                request.setId(parametros.Id);
                request.setKey(parametros.Key);
            }
            if(parametros.Proxy != null)
            {
                request.setProxy(parametros.Proxy);
            }
            // The URI given to the constructor above is replaced here, so the v2 path change is
            // actually applied.
            request.setUri(new Uri(builder.ToString()));
            return request;
        }
    }
}
