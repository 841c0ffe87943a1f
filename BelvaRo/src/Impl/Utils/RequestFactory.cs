using System;
using System.Collections.Specialized;
using System.Web;
using BelvaRo.src.Impl.Http;
using BelvaRo.src.Impl.Utils.Helpers;

namespace BelvaRo.src.Impl.Utils
{
    /// <summary>
    /// Esta clase tiene el proposito de generar un request http dependiendo de los parametrod necesarios
    /// para una peticion (request)
    /// </summary>
    public class RequestFactory
    {
        public static String HOST_DEFAULT = "www.registro-facturas.example";
        public static String PATH_DEFAULT = "activaCuenta.php";
        public static String SCHEMA_DEFAULT = "https";
        /// <summary>
        /// Setting (environment variable) with the base URL of another server, for example
        /// http://127.0.0.1:8080; it replaces the default scheme, host and port.
        /// </summary>
        public static string URL_SETTING = "BELVARO_URL";
        private String wsSchema;
        private String wsHost;
        private String wsPath;
        private int wsPort = -1;
        /// <summary>
        /// Este constructor la ruta es el host y la url de si peticion
        /// </summary>
        public RequestFactory(String wsSchema = null, String wsHost = null, String wsPath = null)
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
            this.wsPath = wsPath == null ? PATH_DEFAULT : wsPath;
        }

        /// <summary>
        /// Genera la uri base con el esquema http, el host y el path
        /// </summary>
        protected UriBuilder newBaseURIBuilder()
        {
            return newBaseURIBuilder("");
        }

        /// <summary>
        /// sobrecarga que agrega el path recibido al path del request 
        /// </summary>
        protected UriBuilder newBaseURIBuilder(String path)
        {
            UriBuilder uriBuilderComplete = new UriBuilder();
            uriBuilderComplete.Scheme = this.wsSchema; // el esquema de un url http / https
            uriBuilderComplete.Host = this.wsHost; // host del request 
            uriBuilderComplete.Port = this.wsPort;
            uriBuilderComplete.Path = this.wsPath + path; // path del request
            return uriBuilderComplete;
        }

        /// <summary>
        /// Esta clase genera un request GET que concatena la uri con sus querys para generar la peticion (request)
        /// este metodo recibe de parametro el usuario que se codifica en Base64 y se concatena
        /// con la uri
        /// </summary>
        public Request newActivaCuentaRequest(Usuario usuario)
        {
            UriBuilder uriBuilderComplete = this.newBaseURIBuilder();
            // Aqui puedes agregar parametros extras a la URL utilizando la collection NameValueCollection
            NameValueCollection queryCollection = HttpUtility.ParseQueryString(uriBuilderComplete.Query);
            queryCollection["jsonRegistro"] = Base64String.convertJsonToBase64(usuario);
            uriBuilderComplete.Query = queryCollection.ToString();
            Request request = new Request(new Uri(uriBuilderComplete.ToString()), Request.HttpMethod.GET, Request.MediaType.JSON);

            return request; // setea el request en su repuesta completa de la url compleja del request 
        }
    }
}
