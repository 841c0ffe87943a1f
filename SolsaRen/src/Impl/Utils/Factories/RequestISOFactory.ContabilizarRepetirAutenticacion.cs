using System;
using SolsaRen.src.Impl.Http;

namespace SolsaRen.src.Impl.Utils.Factories
{
    /// <summary>
    /// The requests of RequestISOFactory that charge a finished query to the contract, repeat a
    /// query and log in for a given kind of server.
    /// </summary>
    public partial class RequestISOFactory
    {
        /// <summary>
        /// POST "contabilizar" with the folio, the contract and the contract credentials; the
        /// answer's data.count is the number of new records charged.
        /// </summary>
        public Request newContabilizar(string folio, string rfcContratacion, string idContratato, Proxy proxy, Credenciales csCredenciales, Common.Enum.Servicio servicio = Common.Enum.Servicio.ContabilizarFolios)
        {
            UriBuilder buildURI = newBaseURIBuilder();
            buildURI.Path = wsPath + "contabilizar";

            Consulta consulta = new Consulta
            {
                uuid = folio,
                idContratacion = idContratato,
                rfcContribuyente = rfcContratacion,
                password = csCredenciales.getPassword(),
                servicio = servicio.ToString()
            };

            Request request = new Request(new Uri(buildURI.ToString()), Request.HttpMethod.POST);
            request.setConsulta(consulta);
            request.setMediaType(Request.MediaType.JSON);
            request.TipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Gateway_CS;
            if (proxy != null)
            {
                request.setProxy(proxy);
            }
            return request;
        }

        /// <summary>
        /// GET "v2/consultas/{folio}/repetir" asks the service to run the query again.
        /// </summary>
        public Request newRepetirConsultaRequest(string folio)
        {
            Uri uri = newResultadosURIBuilder(folio, "/repetir").Uri;
            Request request = new Request(uri, Request.HttpMethod.GET);
            request.TipoDescargaWS = Common.Enum.TipoDescargaWS.WS_Gateway_CS;
            return request;
        }

        /// <summary>
        /// The login request marked with the kind of server it goes to.
        /// </summary>
        public Request newAutenticacion(Credenciales satCredenciales, Common.Enum.TipoDescargaWS tipoDescargaWS, Proxy proxy)
        {
            Request request = newAutenticacion(satCredenciales, proxy);
            request.TipoDescargaWS = tipoDescargaWS;
            return request;
        }
    }
}
