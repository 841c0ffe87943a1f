/*
 * Builds the validation request URL from a scheme, host, path and method, each with a default or
 * taken from the TELEFONO_URL environment variable. It then adds the query parameters from
 * Parametro.
 */
using System.Collections.Specialized;
using System.Web;
using System;
using ValidadorNumeroTelefonico.src.Impl.Http;

namespace ValidadorNumeroTelefonico.src.Impl.Utils
{
    public class RequestFactory
    {
        public static string HOST_DEFAULT = "apilayer.net";
        public static string PATH_DEFAULT = "/api/validate";
        public static string SCHEMA_DEFAULT = "https";
        /// <summary>
        /// Setting (environment variable) with the base URL of another server, for example
        /// http://127.0.0.1:8080; it replaces the default scheme, host and port.
        /// </summary>
        public static string URL_SETTING = "TELEFONO_URL";
        public static int PORT_DEFAULT;
        public static string METHOD_DEFAULT;

        private static string ACCES_KEY = "YOUR_ACCESS_KEY";

        private string wsSchema;
        private string wsHost;
        private string wsPath;
        /// <summary>
        /// With -1, UriBuilder uses the scheme's default port, so no port appears in the URL unless
        /// the environment URL supplies one.
        /// </summary>
        private int wsPort = -1;
        private string wsMethod;
        private bool isWSCSFacturacion = true;

        public RequestFactory(string wsSchema = null, string wsHost = null, string wsPath = null,
            string wsMethod = null)
        {
            string url = Environment.GetEnvironmentVariable(URL_SETTING);
            if (wsHost == null && !String.IsNullOrWhiteSpace(url))
            {
                Uri uri = new Uri(url);
                wsSchema = uri.Scheme;
                wsHost = uri.Host;
                wsPort = uri.Port;
            }
            this.wsSchema = wsSchema == null ? SCHEMA_DEFAULT : wsSchema;
            this.wsHost = wsHost == null ? HOST_DEFAULT : wsHost;
            // Arguments get a leading slash, so wsPath "v2" becomes "/v2". METHOD_DEFAULT is null,
            // so with no method the path is just wsPath, such as /api/validate.
            this.wsPath = wsPath == null ? PATH_DEFAULT : "/" + wsPath;
            this.wsMethod = wsMethod == null ? METHOD_DEFAULT : "/" + wsMethod;
        }


        public Request newConsultaRequest(Parametro parametros)
        {
            var localBuilder = new UriBuilder();
            localBuilder.Scheme = wsSchema;
            localBuilder.Path = wsPath + wsMethod;
            localBuilder.Host = wsHost;
            localBuilder.Port = wsPort;

            // Starts from the builder's empty query. The collection's ToString URL-encodes the
            // values, and country_code is the enum name, such as MX.
            NameValueCollection queryString = HttpUtility.ParseQueryString(localBuilder.Query);
            queryString["access_key"] = ACCES_KEY.ToString();
            queryString["number"] = parametros.telefono.getTelefono();
            queryString["country_code"] = parametros.tipoPais.ToString();
            queryString["format"] = "1";
            localBuilder.Query = queryString.ToString();
            Request localRequest = new Request(new Uri(localBuilder.ToString()), Request.HttpMethod.POST);
            localRequest.setParametro(parametros);
            return localRequest;
        }
       
    }
}
