/*
 * Builds every Http.Request the authentication client sends. A base address of scheme, host, port
 * and path is fixed at construction, from the arguments, the DRARIVEX_URL setting or the defaults.
 * Each newX method appends its own endpoint path, picks the method and media type, attaches the
 * token where the call needs one, and fills the form parameters. Service and product keys are
 * private constants, so the service a request targets depends on which method is called, not on
 * the caller.
 */
using DrariVex.Impl.Http;
using GarvoTra;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace DrariVex.Impl.Utils
{
    public class RequestFactory : IRequestFactory
    {

        /// <summary>
        /// Fallbacks the constructor uses for any null argument. Scheme and host can instead come
        /// from the setting.
        /// </summary>
        public static string HOST_DEFAULT = "auth.provider.example";
        public static string PATH_DEFAULT = "/drarivex";
        public static string SCHEMA_DEFAULT = "https";
        /// <summary>
        /// Setting (environment variable) with the base URL of another server, for example
        /// http://127.0.0.1:8080; it replaces the default scheme, host and port.
        /// </summary>
        public static string URL_SETTING = "DRARIVEX_URL";

        /// <summary>
        /// The CSRN keys drive the login, contract, consumption and general registration requests.
        /// The CSRAU keys are used only by the auto contract query and the CSRAU registration.
        /// </summary>
        private static string CLAVE_SERVICIO_CSREPORTER = "CSRN";
        private static string CLAVE_SERVICIO_CSRAU = "CSRAU";
        private static string CLAVE_PRODUCTO_DEMO_CSREPORTER = "CSRN00";
        private static string CLAVE_PRODUCTO_DEMO_CSRAU = "CSRAU00";
        private static string CLAVE_SOURCE = "CSRN";
        private static string CLAVE_SOURCE_CSRAU = "CSRAU";

        private string wsSchema;
        private string wsHost;
        private string wsPath;
        /// <summary>
        /// A value of -1 makes UriBuilder use the scheme's default port; only the setting changes
        /// it.
        /// </summary>
        private int wsPort = -1;
        public RequestFactory(string wsSchema = null, string wsHost = null, string wsPath = null )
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
        protected UriBuilder newBaseURIBuilder()
        {
            return newBaseURIBuilder(wsPath);
        }

        /// <summary>
        /// The argument is appended to wsPath, not put in its place. For example, "/x" becomes the
        /// path "/drarivex/x" with the defaults.
        /// </summary>
        protected UriBuilder newBaseURIBuilder(String path)
        {
            UriBuilder builder = new UriBuilder();
            builder.Scheme = wsSchema;
            builder.Host = wsHost;
            builder.Port = wsPort;
            builder.Path = wsPath + path;
            return builder;
        }

        public Http.Request newLoginRequest(Credenciales csCredenciales)
        {
            // Login is a form POST with no token. Values are URL-encoded here, before they go into
            // the dictionary, and the service key is fixed to CSRN.
            UriBuilder builder = newBaseURIBuilder(Path.Combine("/v2", "login"));
            Dictionary<String, String> parametros = new Dictionary<String, String>();

            String rfc = WebUtility.UrlEncode(csCredenciales.UserName);
            String password = WebUtility.UrlEncode(csCredenciales.Password);
            String servicio = WebUtility.UrlEncode(CLAVE_SERVICIO_CSREPORTER);
            parametros.Add("rfc", rfc);
            parametros.Add("password", password);
            parametros.Add("servicio", servicio);
            Http.Request request = new Http.Request(new Uri(builder.ToString()), Http.Request.HttpMethod.POST, Http.Request.MediaType.X_WWW_FORM_URLENCODED);
            request.parametros = parametros;
            return request;
        }

        public Http.Request newContratacionRequest(string token)
        {
            // The contract list is a GET on the contrataciones endpoint for CSRN; the token is
            // carried by the request rather than in the parameters.
            UriBuilder builder = newBaseURIBuilder(Path.Combine("/v2/contrataciones", CLAVE_SERVICIO_CSREPORTER));

            Http.Request request = new Http.Request(new Uri(builder.ToString()), Http.Request.HttpMethod.GET,token, Http.Request.MediaType.JSON);
            request.Token = token;
            return request;
        }

        public Http.Request newContratacionAutoRequest(string token)
        {
            // Identical to newContratacionRequest, except that the service segment is CSRAU.
            UriBuilder builder = newBaseURIBuilder(Path.Combine("/v2/contrataciones", CLAVE_SERVICIO_CSRAU));

            Http.Request request = new Http.Request(new Uri(builder.ToString()), Http.Request.HttpMethod.GET, token, Http.Request.MediaType.JSON);
            request.Token = token;
            return request;
        }



        public Http.Request newConsumo(String token, GarvoTra.Enum.AccionConsumo accion, int cantidad, GarvoTra.Enum.ClaveConsumo claveConsumo)
        {
            // The endpoint nests consumos under the CSRN contract path. Parameters are
            // clave_consumo as the enum name, cantidad as text, and accion as produced by
            // AccionConsumoParse.
            UriBuilder builder = newBaseURIBuilder(Path.Combine("/v2/contrataciones", Path.Combine(CLAVE_SERVICIO_CSREPORTER,"consumos")));
            Dictionary<String, String> parametros = new Dictionary<String, String>();

            parametros.Add("clave_consumo", claveConsumo.ToString());
            parametros.Add("cantidad", cantidad.ToString());
            parametros.Add("accion", GarvoTra.Enum.AccionConsumoParse.parseAccionConsumoToString(accion));

            Http.Request request = new Http.Request(new Uri(builder.ToString()), Http.Request.HttpMethod.POST,token, Http.Request.MediaType.X_WWW_FORM_URLENCODED);
            request.Token = token;
            request.parametros = parametros;
            return request;
        }

        ///<summary>
        ///Genera la petición HTTP para registrar una contratación al servicio
        ///</summary>
        public Http.Request newRegistroContrataciones(RegistroContrataciones registroContrataciones)
        {
            UriBuilder builder = newBaseURIBuilder(Path.Combine("/v2", "api/contrataciones"));
            Dictionary<String, String> parametros = new Dictionary<String, String>();

            // Only '&' in the RFC is replaced by %26, and the other fields are added as given. A
            // null RFC throws here.
            String rfc = registroContrataciones.RFC.Replace("&", "%26");

            parametros.Add("contact_name", (registroContrataciones.NombreContacto));
            parametros.Add("rfc", rfc);
            parametros.Add("razon-social", (registroContrataciones.RazonSocial));
            parametros.Add("email", (registroContrataciones.Email));
            parametros.Add("phone1", (registroContrataciones.TelefonoUno));
            parametros.Add("phone2", (registroContrataciones.TelefonoDos));
            parametros.Add("origin_busqueda", (registroContrataciones.OrigenBusqueda));
            parametros.Add("password", (registroContrataciones.Password));
            // Service, product and source are fixed constants, so every registration from this
            // method asks for the CSRN product key.
            parametros.Add("clave_servicio", (CLAVE_SERVICIO_CSREPORTER));
            parametros.Add("clave_producto", (CLAVE_PRODUCTO_DEMO_CSREPORTER));
            parametros.Add("source", (CLAVE_SOURCE));
            parametros.Add("regimen", (registroContrataciones.RegimenFiscal));
            parametros.Add("cp", (registroContrataciones.CodigoPostal));

            // Uses the constructor that sets no token.
            Http.Request request = new Http.Request(new Uri(builder.ToString()), Http.Request.HttpMethod.POST, Http.Request.MediaType.X_WWW_FORM_URLENCODED);
            request.parametros = parametros;
            return request;
        }

        public Http.Request newRegistroContratacionesCSRAU(string token)
        {
            // CSRAU registration posts only the fixed product and service keys; the account is
            // identified by the token.
            UriBuilder builder = newBaseURIBuilder(Path.Combine("/v2", "contratacion/create"));
            Dictionary<String, String> parametros = new Dictionary<String, String>();

            parametros.Add("clave_producto", CLAVE_PRODUCTO_DEMO_CSRAU);
            parametros.Add("clave_servicio", CLAVE_SERVICIO_CSRAU);

            Http.Request request = new Http.Request(new Uri(builder.ToString()), Http.Request.HttpMethod.POST, token, Http.Request.MediaType.X_WWW_FORM_URLENCODED);
            request.Token = token;
            request.parametros = parametros;
            return request;
        }
    }
}
