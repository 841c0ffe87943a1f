/*
 * Builds the request objects that a client of the tax mailbox service sends. Each public method
 * picks an endpoint path, fills a ConsultaDescargaCsfOcModel body with the credentials it
 * receives, and pairs the URI with an HTTP method and a media type. The constructor fixes scheme,
 * host, base path and port once, taking them from its arguments, from the BUZON_TRIBUTARIO_URL
 * environment variable or from the static defaults, and every builder reads those instance fields.
 * URIs start from newBaseURIBuilder, which applies the port and base path differently for the
 * default host than for any other host. Several methods then overwrite scheme, host and path on
 * that builder, so only the port survives from it. Nothing is sent here; the returned
 * RequestDescargaCsfOc carries everything the caller needs to send.
 */
using System;
using System.Collections.Specialized;
using System.Net.Http;
using System.Web;
using APIBouzonTributariaSAT.src.Models;

namespace APIBouzonTributariaSAT.src.Impl.Utils.Factories
{
    /// <summary>
    /// The private fields are assigned only in the constructor, so each instance keeps one endpoint
    /// configuration for its whole lifetime.
    /// </summary>
    public class RequestDescargaCsfOcFactory : IRequestDescargaCsfOcFactory
    {
        /// <summary>
        /// Public and static, so a change affects every instance, including the host comparison in
        /// newBaseURIBuilder that decides how the port and path are handled.
        /// </summary>
        public static string HOST_DEFAULT = "api.service.example";
        /// <summary>
        /// Ends with a slash so that relative endpoint names such as csf or v2/auth can be appended
        /// to it directly.
        /// </summary>
        public static string PATH_DEFAULT = "/buzon-tributario/";
        public static string SCHEMA_DEFAULT = "https";
        public static int PORT_DEFAULT;
        /// <summary>
        /// Setting (environment variable) with the base URL of another server, for example
        /// http://127.0.0.1:8080; it replaces the default scheme, host and port.
        /// </summary>
        public static string URL_SETTING = "BUZON_TRIBUTARIO_URL";
        private string wsSchema;
        private string wsHost;
        private string wsPath;
        /// <summary>
        /// Zero means no explicit port; newBaseURIBuilder turns it into -1 for the UriBuilder.
        /// </summary>
        private int wsPort;
        private string wsMethod = "";
        private bool isWSQuanoMex = true;

        public RequestDescargaCsfOcFactory(string wsSchema = null, string wsHost = null, string wsPath = null, int wsPort = 0, string wsMethod = null)
        {
            string url = Environment.GetEnvironmentVariable(URL_SETTING);
            if (wsHost == null && !String.IsNullOrWhiteSpace(url))
            {
                Uri uri = new Uri(url);
                wsSchema = uri.Scheme;
                wsHost = uri.Host;
                wsPort = uri.Port;
            }
            // Only null falls back to a default; an empty string is kept as given.
            this.wsSchema = wsSchema == null ? SCHEMA_DEFAULT : wsSchema;
            this.wsHost = wsHost == null ? HOST_DEFAULT : wsHost;            
            this.wsPath = wsPath == null ? PATH_DEFAULT : wsPath;
            // A port of 0 is stored as given and means the scheme's default. Any other port is
            // applied only when the host differs from HOST_DEFAULT.
            this.wsPort = wsPort;
            this.wsMethod = wsMethod;
        }

        /// <summary>
        /// Gives the default host plus wsPath, or another host with an empty path. Callers usually
        /// overwrite Path afterwards.
        /// </summary>
        protected System.UriBuilder newBaseURIBuilder()
        {
            return newBaseURIBuilder("", null, null);
        }

        /// <summary>
        /// The optional scheme and host override the instance values for this URI only, but the
        /// port and path decision below still compares this.wsHost, not the override.
        /// </summary>
        protected System.UriBuilder newBaseURIBuilder(string path, string wsSchema = null, string wsHost = null)
        {
            System.UriBuilder baseURIBuilder = new System.UriBuilder();
            baseURIBuilder.Scheme = wsSchema == null ? this.wsSchema : wsSchema;
            baseURIBuilder.Host = wsHost == null ? this.wsHost : wsHost;

            // The port and the base path depend on whether the configured host is the default one.
            // With the default host, the port is left unset so the scheme's default applies, and
            // wsPath is prefixed. With any other host, a nonzero wsPort is applied and wsPath is dropped, so
            // the path argument must then be the full path.
            if(this.wsHost != HOST_DEFAULT)
            {
                // -1 tells UriBuilder to leave the port out of the URI, so the scheme's default
                // port applies.
                baseURIBuilder.Port = wsPort == 0 ? -1 : wsPort;
                baseURIBuilder.Path = path;
            }
            else
            {
                baseURIBuilder.Path = wsPath + path;
            }
            
            return baseURIBuilder;
        }

        /**
	     * Generar request para mandar una solicitud de descarga.
	     *
	     * @param CS
	     * @param SAT
	     * @param parametros
	     * @return
	     */

        public RequestDescargaCsfOc solicitudRequest(CredencialesAuthModel CS, CredencialesAuthModel SAT, Parametros parametros)
        {
            ConsultaDescargaCsfOcModel consultaDescarga = null;

            System.UriBuilder uriBuilder = newBaseURIBuilder();
            uriBuilder.Scheme = wsSchema;
            uriBuilder.Host = wsHost;
            uriBuilder.Path = wsPath + "csf";

            // CS fills rfcContribuyente and password; SAT.Usuario goes out as X_RFC and
            // SAT.Password as X_CIEC.
            consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfcContribuyente = CS.Usuario,
                password = CS.Password,
                X_CIEC = SAT.Password,
                X_RFC = SAT.Usuario
            };

            HttpMethod httpMethod = HttpMethod.Post;
            // The URI is rebuilt from the builder's string form, and the initializer attaches the
            // JSON body.
            RequestDescargaCsfOc requestDescargaSolicitarCsfOc = new RequestDescargaCsfOc(new System.Uri(uriBuilder.ToString()), httpMethod)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = httpMethod
            };
            return requestDescargaSolicitarCsfOc;
        }



        /**
         * Generar request para mandar una solicitud de descarga OpinionCumplimiento.
         *
         * @param CS
         * @param SAT
         * @param parametros
         * @return
         */

        public RequestDescargaCsfOc solicitudOCRequest(CredencialesAuthModel CS, CredencialesSATModel SAT, Parametros parametros)
        {
            ConsultaDescargaCsfOcModel consultaDescarga = null;

            System.UriBuilder uriBuilder = newBaseURIBuilder();
            uriBuilder.Scheme = wsSchema;
            uriBuilder.Host = wsHost;
            uriBuilder.Path = wsPath + "c32d";

            consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfcContribuyente = CS.Usuario,
                password = CS.Password,
                X_CIEC = SAT.password,
                X_RFC = SAT.usuario
            };

            HttpMethod httpMethod = HttpMethod.Post;
            RequestDescargaCsfOc requestDescargaSolicitarCsfOcOcOc = new RequestDescargaCsfOc(new System.Uri(uriBuilder.ToString()), httpMethod)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = httpMethod
            };
            return requestDescargaSolicitarCsfOcOcOc;
        }

        /**
         * Generar request para mandar una solicitud de descarga de CSF.
         *
         * @param CS
         * @param SAT
         * @param parametros
         * @return
         */

        public RequestDescargaCsfOc solicitudCSFRequest(CredencialesAuthModel CS, CredencialesSATModel SAT, Parametros parametros)
        {
            // Same URI and body as solicitudRequest. Only the type of the SAT credentials differs.
            ConsultaDescargaCsfOcModel consultaDescarga = null;

            System.UriBuilder uriBuilder = newBaseURIBuilder();
            uriBuilder.Scheme = wsSchema;
            uriBuilder.Host = wsHost;
            uriBuilder.Path = wsPath + "csf";

            consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfcContribuyente = CS.Usuario,
                password = CS.Password,
                X_CIEC = SAT.password,
                X_RFC = SAT.usuario
            };

            HttpMethod httpMethod = HttpMethod.Post;
            RequestDescargaCsfOc requestDescargaSolicitarCsf = new RequestDescargaCsfOc(new System.Uri(uriBuilder.ToString()), httpMethod)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = httpMethod
            };

            return requestDescargaSolicitarCsf;

        }

        /**
       * Generar request para mandar una solicitud de autenticacion.
       *
       * @param rfc
       * @param password
       * @return
       */

        public RequestDescargaCsfOc newAutenticacion(string rfc, string password)
        {
            // Authentication is a JSON POST of rfc and password to wsPath plus v2/auth, for
            // example /buzon-tributario/v2/auth.
            System.UriBuilder uriBuilder = newBaseURIBuilder();
            NameValueCollection nvc = new NameValueCollection();

            nvc = HttpUtility.ParseQueryString(uriBuilder.Query);

            uriBuilder.Scheme = wsSchema;
            uriBuilder.Host = wsHost;
            uriBuilder.Path = wsPath + "v2/auth";

            ConsultaDescargaCsfOcModel consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfc = rfc,
                password = password
            };
            HttpMethod httpMethod = HttpMethod.Post;
            RequestDescargaCsfOc requestDescargaAutenticacionCsfOc = new RequestDescargaCsfOc(new System.Uri(uriBuilder.ToString()), HttpMethod.Post)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = httpMethod
            };

            return requestDescargaAutenticacionCsfOc;
        }

        /**
         * Generar request para verificar consulta de descarga.
         *
         * @param id
         * @param parametrosCS
         * @return
         */

        public RequestDescargaCsfOc verificarRequest(string id, Parametros parametrosCS)
        {

            // The path is queries/ID with no leading slash. On the default host it becomes
            // /buzon-tributario/queries/ID. On any other host wsPath is not applied.
            Uri uri = newVerificaURIBuilder(id).Uri;
            // The credentials come from parametrosCS.CsCredenciales, so a null parametrosCS or
            // CsCredenciales throws NullReferenceException here.
            ConsultaDescargaCsfOcModel consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfc = parametrosCS.CsCredenciales.Usuario,
                password = parametrosCS.CsCredenciales.Password
            };

            RequestDescargaCsfOc requestDescargaVerificacionCsfOc = new RequestDescargaCsfOc(new Uri(uri.ToString()), HttpMethod.Post)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = HttpMethod.Get
            };
            return requestDescargaVerificacionCsfOc;
        }

        /**
         * Generar request para obtener la llave de solicitud de descarga de un CSF.
         *
         * @param id
         * @param parametrosCS
         * @return
         */

        public RequestDescargaCsfOc solicitudArchivoCsfRequest(string id, Parametros parametrosCS)
        {

            // Same shape as verificarRequest with csf/ID, so id 42 gives /buzon-tributario/csf/42
            // on the default host.
            Uri uri = newSolicitudArchivoCsfURIBuilder(id).Uri;
            ConsultaDescargaCsfOcModel consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfc = parametrosCS.CsCredenciales.Usuario,
                password = parametrosCS.CsCredenciales.Password
            };

           RequestDescargaCsfOc requestDescargaVerificacionCsfOc = new RequestDescargaCsfOc(new Uri(uri.ToString()), HttpMethod.Post)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = HttpMethod.Get
            };
            return requestDescargaVerificacionCsfOc;
        }

        /**
         * Generar request para obtener la llave de solicitud de descarga de un OC.
         *
         * @param id
         * @param parametrosCS
         * @return
         */

        public RequestDescargaCsfOc solicitudArchivoOcRequest(string id, Parametros parametrosCS){

            // Same shape as verificarRequest with c32d/ID.
            Uri uri = newSolicitudArchivoOcURIBuilder(id).Uri;
            ConsultaDescargaCsfOcModel consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfc = parametrosCS.CsCredenciales.Usuario,
                password = parametrosCS.CsCredenciales.Password
            };

            RequestDescargaCsfOc requestDescargaVerificacionCsfOc = new RequestDescargaCsfOc(new Uri(uri.ToString()), HttpMethod.Post)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = HttpMethod.Get
            };
            return requestDescargaVerificacionCsfOc;
        }
        /**
         * Generar request para mandar a descontar el uso.
         *
         * @param uuid
         * @param idContratacion
         * @param rfcContratacion
         * @param passwordContratacion
         * @return
         */

        public RequestDescargaCsfOc contabilizarRequest(string uuid,
                                                            string idContratacion,
                                                            string rfcContratacion,
                                                            string passwordContratacion)
        {

            ConsultaDescargaCsfOcModel consultaDescarga = null;

            // Path is wsPath plus v3/contar. The body carries only the contracting RFC and
            // password, as rfcContribuyente and password.
            System.UriBuilder uriBuilder = newBaseURIBuilder();
            uriBuilder.Scheme = wsSchema;
            uriBuilder.Host = wsHost;
            uriBuilder.Path = wsPath + "v3/contar";

            consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfcContribuyente = rfcContratacion,
                password = passwordContratacion
            };

            HttpMethod httpMethod = HttpMethod.Post;
            RequestDescargaCsfOc requestDescargaConsumoCsfOc = new RequestDescargaCsfOc(new System.Uri(uriBuilder.ToString()), httpMethod)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = httpMethod
            };

            return requestDescargaConsumoCsfOc;
        }

        /**
        * Metodo que genera request para obtener el resumen de resultados de la verificacion
        * @param folio
        * @param parametros
        * @return
        */
        public RequestDescargaCsfOc resumenRequest(string folio, Parametros parametros)
        {
            // Resolves to queries, then the folio, then resumen, under the base URI.
            return newResultadosRequest(folio, "/resumen", parametros);
        }

        /**
         * Metodo que genera request para obtener la lista detallada de resultados de consulta de la verificacion
         * @param folio
         * @param pagina
         * @param parametros
         * @return
         */

        public RequestDescargaCsfOc resultadosRequest(string folio, int pagina, Parametros parametros)
        {
            // pagina is appended in decimal form with no range check, so page 3 gives
            // queries/FOLIO/3.
            return newResultadosRequest(folio, "/" + pagina, parametros);
        }

        private RequestDescargaCsfOc newResultadosRequest(string folio, string path, Parametros parametros)
        {
            // Results requests carry no body and no media type, only a GET URI.
            RequestDescargaCsfOc requestDescargaObtieneResultadosCsfOc = new RequestDescargaCsfOc(newResultadosURIBuilder(folio, path).Uri, HttpMethod.Get);
            requestDescargaObtieneResultadosCsfOc.HttpMethod = HttpMethod.Get;
            return requestDescargaObtieneResultadosCsfOc;
        }

        protected System.UriBuilder newDescargaURIBuilder(string folio, string folioCFDI)
        {
            // folio and folioCFDI become consecutive path segments under descargas.
            return newBaseURIBuilder("/descargas/" + folio + "/" + folioCFDI, null, null);
        }

        public RequestDescargaCsfOc descargaRequest(string folio, string folioCFDI, Parametros parametros)
        {

            RequestDescargaCsfOc requestDescargaDescargarCsfOc = new RequestDescargaCsfOc(newDescargaURIBuilder(folio, folioCFDI).Uri, HttpMethod.Get);
            // Asks for TEXT_XML instead of the JSON used by the other requests.
            requestDescargaDescargarCsfOc.MediaType = MediaType.TEXT_XML;
            requestDescargaDescargarCsfOc.HttpMethod = HttpMethod.Get;
            return requestDescargaDescargarCsfOc;
        }

        public RequestDescargaCsfOc descargaZipRequest(string folio, Parametros parametros)
        {

            // An empty suffix makes the URI the query resource queries/FOLIO itself, in XML.
            RequestDescargaCsfOc requestDescargaDescargarCsfOc = new RequestDescargaCsfOc(newResultadosURIBuilder(folio, "").Uri, HttpMethod.Get);
            requestDescargaDescargarCsfOc.MediaType = MediaType.TEXT_XML;
            return requestDescargaDescargarCsfOc;
        }

        public RequestDescargaCsfOc repetirRequest(string folio, string rfc, string password)
        {

            // Builds a GET on wsPath plus v3/repetir with the folio as the uuid query parameter,
            // so folio abc yields ?uuid=abc. The credentials travel in the JSON body.
            System.UriBuilder uriBuilder = newBaseURIBuilder();
            NameValueCollection nvc = new NameValueCollection();
            nvc = HttpUtility.ParseQueryString(uriBuilder.Query);
            nvc.Add(nvc);
            // Set replaces any existing uuid value instead of adding a second one.
            nvc.Set("uuid", folio);
            uriBuilder.Scheme = wsSchema;
            uriBuilder.Host = wsHost;
            uriBuilder.Path = wsPath + "v3/repetir";
            ConsultaDescargaCsfOcModel consultaDescarga = new ConsultaDescargaCsfOcModel
            {
                rfcContribuyente = rfc,
                password = password
            };
            // The collection from HttpUtility.ParseQueryString serialises to a URL-encoded
            // key=value string, which becomes the query.
            uriBuilder.Query = nvc.ToString();
            HttpMethod httpMethod = HttpMethod.Get;
            RequestDescargaCsfOc requestReintentarConsumoCsfOc = new RequestDescargaCsfOc(new System.Uri(uriBuilder.ToString()), HttpMethod.Get)
            {
                ConsultaDescargaCsfOc = consultaDescarga,
                MediaType = MediaType.JSON,
                HttpMethod = httpMethod
            };

            return requestReintentarConsumoCsfOc;
        }

        /// <summary>
        /// path is appended directly after the folio, so callers pass it with its own leading
        /// slash, or empty.
        /// </summary>
        protected System.UriBuilder newResultadosURIBuilder(string folio, string  path)
        {

             return newBaseURIBuilder("/queries/" + folio + path, null, null);
        }

        /// <summary>
        /// A relative path with no leading slash, unlike the one in newResultadosURIBuilder.
        /// </summary>
        protected System.UriBuilder newVerificaURIBuilder(string id)
        {

             return newBaseURIBuilder("queries/" + id, null, null);
        }

        /// <summary>
        /// Relative csf/ID path, joined to wsPath only on the default host.
        /// </summary>
        protected System.UriBuilder newSolicitudArchivoCsfURIBuilder(string id)
        {

            return newBaseURIBuilder("csf/" + id, null, null);
        }

        /// <summary>
        /// Relative c32d/ID path, joined to wsPath only on the default host.
        /// </summary>
        protected System.UriBuilder newSolicitudArchivoOcURIBuilder(string id)
        {

            return newBaseURIBuilder("c32d/" + id, null, null);
        }

    }
}
