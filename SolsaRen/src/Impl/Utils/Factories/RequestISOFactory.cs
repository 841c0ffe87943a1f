/*
 * Builds the Request objects sent to a remote web service for searches, authentication, progress,
 * summaries, result pages and downloads. The constructor fixes the scheme, host, path and port
 * once. They come from its arguments, from the SOLSAREN_URL setting when no host is passed, or
 * from the static defaults, and every builder method reads those fields. The GET requests get
 * their URI through newBaseURIBuilder, while the search and authentication requests set scheme,
 * host and path themselves. Every request except authentication carries a token made of the
 * parameters' data id and key joined by a colon.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using SolsaRen.src.Impl.Http;
using Common.Enum;
using SolsaRen.src.Impl.Utils;

namespace SolsaRen.src.Impl.Utils.Factories
{
    public partial class RequestISOFactory : IRequestFactory
    {
        /// <summary>
        /// These defaults are public static and not readonly, so assigning one changes the values
        /// used by every factory constructed afterwards.
        /// </summary>
        public static string HOST_DEFAULT = "api.cfdi-gateway.example";
        public static String PATH_DEFAULT = "/v2/";
        public static String SCHEMA_DEFAULT = "https";
        /// <summary>
        /// Zero here means no explicit port; newBaseURIBuilder turns it into -1, so the scheme's
        /// default port is used.
        /// </summary>
        public static int PORT_DEFAULT = 0;
        /// <summary>
        /// Setting (environment variable) with the base URL of another server, for example
        /// http://127.0.0.1:8080; it replaces the default scheme, host and port.
        /// </summary>
        public static string URL_SETTING = "SOLSAREN_URL";

        string wsMethod = "";

        bool isWSQuanoMex = true;
        private string wsSchema, wsHost, wsPath;
        private int wsPort;

        /// <summary>
        /// Arguments left as null or 0 fall back to the setting or the static defaults; the setting
        /// never supplies the path, which stays wsPath or PATH_DEFAULT.
        /// </summary>
        public RequestISOFactory(string wsSchema = null, string wsHost = null, string wsPath = null, int wsPort = 0, string wsMethod = null)
        {
            string url = Environment.GetEnvironmentVariable(URL_SETTING);
            if (wsHost == null && !String.IsNullOrWhiteSpace(url))
            {
                Uri uri = new Uri(url);
                wsSchema = uri.Scheme;
                wsHost = uri.Host;
                wsPort = uri.Port;
            }
            this.wsSchema = (wsSchema == null) ? SCHEMA_DEFAULT : wsSchema;
            this.wsHost = (wsHost == null) ? HOST_DEFAULT : wsHost;
            this.wsPath = (wsPath == null) ? PATH_DEFAULT : wsPath;
            this.wsPort = (wsPort == 0) ? PORT_DEFAULT : wsPort;
            this.wsMethod = wsMethod;
        }

        protected UriBuilder newBaseURIBuilder()
        {
            return newBaseURIBuilder("", null, null);
        }

        /// <summary>
        /// The arguments override only scheme and host; the port always comes from the instance.
        /// </summary>
        protected UriBuilder newBaseURIBuilder(String path, string wsSchema = null, string wsHost = null)
        {
            UriBuilder builder = new UriBuilder();
            builder.Scheme = (wsSchema == null) ? this.wsSchema : wsSchema;
            builder.Host = (wsHost == null) ? this.wsHost : wsHost;
            // A port of 0 keeps the scheme's default port.
            builder.Port = (this.wsPort == 0) ? -1 : this.wsPort;
            if(this.wsHost != "www.billing-portal.example")
            {
                builder.Path = path;                
            }
            else
            {
                builder.Path = wsPath + path;
            }
            return builder;
        }

        /// <summary>
        /// Always a JSON POST. A normal search sends a date range and filters; any other search
        /// type sends folios instead.
        /// </summary>
        public Request newConsultaRequest( Credenciales csCredenciales, Credenciales satCredenciales, Parametros parametros)
        {
            Request.HttpMethod m_medoto = Request.HttpMethod.POST;
            Request.MediaType m_mediaType = Request.MediaType.JSON;
            NameValueCollection queryParam = new NameValueCollection();
            Consulta consulta = null;
            UriBuilder buildURI = newBaseURIBuilder();
            buildURI.Scheme = wsSchema;
            buildURI.Host = wsHost;
            // Unlike newBaseURIBuilder, this always prefixes wsPath, so the default path gives
            // /v2/consultar.
            buildURI.Path = wsPath + "consultar";
            // A fresh builder has no query, so this collection starts empty and the query written
            // back before the URI is built stays empty.
            queryParam = System.Web.HttpUtility.ParseQueryString(buildURI.Query);
            if (parametros.getTipoBusqueda() == TipoBusqueda.Normal)
            {
                Boolean isMetadata = false;
                if (parametros.getIsMetadata())
                {
                    isMetadata = true;
                }

                // The stored SAT password is passed through DecryptKey, so the body carries it
                // decrypted. A null or empty search text becomes an empty rfcBusqueda.
                consulta = new Consulta
                {
                    rfcContribuyente = satCredenciales.getUsuario().ToString(),
                    password = Common.src.Utilerias.Security.EncryptAESHelp.DecryptKey(satCredenciales.getPassword()),
                    fechaInicio = parametros.getFechaInicio(),
                    fechaFin = parametros.getFechaFin(),
                    tipo = ConsultaUtils.getBusquedaConsultaEnum(parametros.getTipo()),
                    status = ConsultaUtils.getBusquedaStatusEnum(parametros.getStatus()),
                    complementos = ConsultaUtils.getBusquedaComplementoEnum(parametros.getComplemento()),
                    rfcBusqueda = (parametros.getSearch() == null || parametros.getSearch().Length <= 0) ? "" : parametros.getSearch(),
                    metadata = isMetadata
                };

            }
            else
            {
                // Any request type other than FORM_URLENCODED keeps the "consultar" path and adds
                // the configured port. It also clears isWSQuanoMex, which nothing here sets back
                // to true.
                if(!parametros.getTipoPeticion().ToString().Equals("FORM_URLENCODED"))
                {
                    this.isWSQuanoMex = false;
                    buildURI.Port = (wsPort == 0) ? -1 : wsPort;

                }

                consulta = new Consulta();
                consulta.rfcContribuyente = satCredenciales.getUsuario();
                consulta.password = Common.src.Utilerias.Security.EncryptAESHelp.DecryptKey(satCredenciales.getPassword());
                consulta.folios = parametros.getFolios();
                // The request type is matched by its enum name. Only FORM_URLENCODED switches the
                // path to wsPath plus buscadorFolios; the method and media type stay POST and
                // JSON.
                if (parametros.getTipoPeticion().ToString().Equals("FORM_URLENCODED"))
                {
                    m_medoto = Request.HttpMethod.POST;
                    m_mediaType = Request.MediaType.JSON;
                    buildURI.Scheme = wsSchema;
                    buildURI.Host = wsHost;
                    buildURI.Path = wsPath + "buscadorFolios";
                    consulta.rfcContribuyente = satCredenciales.getUsuario();
                    consulta.password = Common.src.Utilerias.Security.EncryptAESHelp.DecryptKey(satCredenciales.getPassword());
                    consulta.folios = parametros.getFolios();
                }
                
                
            }
            buildURI.Query = queryParam.ToString();
            // The id and key are joined as they are. For example, id abc and key 123 give abc:123.
            String tokenBasic = parametros.getDataId() + ":" + parametros.getDataKey();

            var uri = new Uri(buildURI.ToString());
            Request request = new Request(uri, m_medoto);
            request.setParametro(parametros);
            request.setConsulta(consulta);
            request.setMediaType(m_mediaType);
            request.Token = tokenBasic;
            request.TipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Gateway_CS;
            // A proxy is attached only when the parameters carry one.
            if (parametros.getProxy() != null)
            {
                request.setProxy(parametros.getProxy());
            }
            return request;
        }
        /// <summary>
        /// GET for one document, path v2/cfdi/{folio}/{folioCFDI}, asking for TEXT_XML. For
        /// example, folio F1 with C9 gives v2/cfdi/F1/C9.
        /// </summary>
        public Request newDescargaRequest(string folio, string folioCFDI, Parametros parametros)
        {
            Uri uri = newDescargaURIBuilder(folio, folioCFDI).Uri;

            var request = new Request(uri, Request.HttpMethod.GET);

            request.setAcceptMediaType(Request.MediaType.TEXT_XML);
            if (parametros.getProxy() != null)
            {
                request.setProxy(parametros.getProxy());
            }
            String tokenBasic = parametros.getDataId() + ":" + parametros.getDataKey();
            request.TipoDescargaWS= Common.Enum.TipoDescargaWS.WS_Gateway_CS;
            request.Token = tokenBasic;
            return request;
        }
        /// <summary>
        /// The empty suffix targets v2/consultas/{folio} itself, and no accept type is set.
        /// </summary>
        public Request newDescargaZipRequest(string folio, Parametros parametros)
        {
            Uri uri = newResultadosURIBuilder(folio, "").Uri;

            var request = new Request(uri, Request.HttpMethod.GET);

            if (parametros.getProxy() != null)
            {
                request.setProxy(parametros.getProxy());
            }
            String tokenBasic = parametros.getDataId() + ":" + parametros.getDataKey();
            request.TipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Gateway_CS;
            request.Token = tokenBasic;
            return request;
        }
        /// <summary>
        /// The page number becomes a path segment, so page 3 of F1 gives v2/consultas/F1/3.
        /// </summary>
        public Request newResultadosRequest(string folio, int pagina, Parametros parametros)
        {
            return newResultadosRequest(folio, "/" + pagina, parametros);
        }
        public Request newResumenRequest(string folio, Parametros parametros)
        {
            return newResultadosRequest(folio, "/resumen", parametros);
        }
        /// <summary>
        /// Unlike the other builders, the proxy is attached only when it is non-null and its
        /// IsProxy flag is true. A null parametros skips that step, but building the token then
        /// throws NullReferenceException.
        /// </summary>
        public Request newStatusRequest(string folio, Parametros parametros)
        {
            Uri uri = newResultadosURIBuilder(folio, "/progreso").Uri;

            var request = new Request(uri, Request.HttpMethod.GET);

            if (parametros?.getProxy() != null && parametros.getProxy().IsProxy)
            {
                request.setProxy(parametros.getProxy());
            }
            String tokenBasic = parametros.getDataId() + ":" + parametros.getDataKey();
            request.TipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Gateway_CS;
            request.Token = tokenBasic;
            return request;
        }

        protected UriBuilder newResultadosURIBuilder(string folio, String path)
        {
            return newBaseURIBuilder("v2/consultas/" + folio + path);
        }

        /// <summary>
        /// Shared by the page and summary requests: a GET with an optional proxy and the id:key
        /// token.
        /// </summary>
        private Request newResultadosRequest(string folio, string path, Parametros parametros)
        {
            Uri uri = newResultadosURIBuilder(folio, path).Uri;

            var request = new Request(uri, Request.HttpMethod.GET);

            if (parametros.getProxy() != null)
            {
                request.setProxy(parametros.getProxy());
            }
            String tokenBasic = parametros.getDataId() + ":" + parametros.getDataKey();
            request.TipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Gateway_CS;
            request.Token = tokenBasic;
            return request;
        }

        protected UriBuilder newDescargaURIBuilder(string folio, string folioCFDI)
        {
            return newBaseURIBuilder("v2/cfdi/" + folio + "/" + folioCFDI);
        }
        /// <summary>
        /// A JSON POST to wsPath plus v2/auth, which gives /v2/v2/auth with the defaults. The
        /// password is sent as stored, without the DecryptKey call used for searches, and no token
        /// or TipoDescargaWS is set.
        /// </summary>
        public Request newAutenticacion(Credenciales satCredenciales, Proxy proxy)
        {
            
            UriBuilder buildURI = newBaseURIBuilder();            
            NameValueCollection queryParam = new NameValueCollection();
            queryParam = System.Web.HttpUtility.ParseQueryString(buildURI.Query);

            Request.MediaType m_mediaType = Request.MediaType.JSON;

            buildURI.Scheme = wsSchema;
            buildURI.Host = wsHost;
            buildURI.Path = wsPath + "v2/auth";

            Consulta consulta = new Consulta
            {
                rfc = satCredenciales.getUsuario(),
                password = satCredenciales.getPassword(),
            };

            var uri = new Uri(buildURI.ToString());
            Request request = new Request(uri, Request.HttpMethod.POST);
            request.setConsulta(consulta);
            request.setMediaType(m_mediaType);
            if (proxy != null)
            {
                request.setProxy(proxy);
            }
            return request;

        }

    }
}
