using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Common.Enum;
using Common.src.Polly;
using Newtonsoft.Json;
using Polly;
using SolsaRen.src.Impl.Http;
using SolsaRen.src.Impl.Utils;
using SolsaRen.src.Model;

namespace SolsaRen.src.Impl
{
    /// <summary>
    /// Esta clase representa la implementación del reporte de compras o ventas.
    /// </summary>
    public class CSReporterImpl : ICloseableCSReporter
    {
        /// <summary>
        /// Representa el setCredenciales del WS.
        /// </summary>
        private Credenciales csCredenciales = null;

        /// <summary>
        /// Representa el setUserAgente
        /// </summary>
        private UserAgent usertAgent;

        /// <summary>
        /// Representa la fabrica de request.
        /// </summary>
        private RequestFactory requestFactory;

        /// <summary>
        /// Representa el response de la consulta.
        /// </summary>
        private ResponseConsulta responseConsulta;

        /// <summary>
        /// Propiedad privara de política web
        /// </summary>
        private WebResponsePolicy _webReponsePolicy;

        /// <summary>
        /// Propiedad privara de configuración
        /// </summary>
        private ConfiguracionPolly _configuracionPolly;

        /// <summary>
        /// Propiedad privada para los parámetros
        /// </summary>
        private Parametros _parametros;

        /// <summary>
        /// Constructor con fabrica de request y credenciales
        /// </summary>
        /// <param name="requestFactory"></param>
        /// <param name="csCredenciales"></param>
        public CSReporterImpl(RequestFactory requestFactory = null, Credenciales csCredenciales = null)
        {
            // Both parameters may be null. A null requestFactory is stored as null, unlike the
            // other constructors, which create one.
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            this.requestFactory = requestFactory;
            this.csCredenciales = csCredenciales;
            // This UserAgent is handed to every consulta created by this reporter, so close()
            // affects all of them.
            usertAgent = new UserAgent();
        }

        /// <summary>
        /// Contructor con credenciales
        /// </summary>
        /// <param name="csCredenciales"></param>
        public CSReporterImpl(Credenciales csCredenciales)
        {
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            requestFactory = new RequestFactory();
            usertAgent = new UserAgent();
            this.csCredenciales = csCredenciales;
        }

        /// <summary>
        /// Constructor vacio.
        /// </summary>
        public CSReporterImpl()
        {
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            requestFactory = new RequestFactory();
            usertAgent = new UserAgent();
        }

        /// <summary>
        /// Permite consultar los resultados del web service a partir de las credenciales de la empresa,
        /// del sat y de los parámetros.
        /// </summary>
        /// <param name="satCredenciales"></param>
        /// <param name="parametros"></param>
        public IConsulta consultar(Credenciales satCredenciales, Parametros parametros)
        {
            PolicyResult<Response> response = null;

            // Company credentials are validated only for WS_Gateway_CS. SAT credentials are validated
            // for every type.
            if (parametros.getTipoWS() == TipoDescargaWS.WS_Gateway_CS)
                ConsultaUtils.validarCredencialesCS(csCredenciales);

            ConsultaUtils.validarCredencialesSAT(satCredenciales);

            var request = requestFactory.newConsultaRequest(csCredenciales, satCredenciales, parametros);

            response = _webReponsePolicy.GetPolicies(_configuracionPolly)
                .ExecuteAndCapture(() => { return usertAgent.open(request); });

            // ExecuteAndCapture swallows the exception, so it is rethrown after the retries are
            // exhausted.
            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                throw response.FinalException;

            // The body is deserialized before the status code is checked, so a non-JSON error body
            // fails here rather than in the code checks below. The result is kept for
            // getResponseConsulta.
            responseConsulta = JsonConvert.DeserializeObject<ResponseConsulta>(response.Result.getAsJsonConsulta());

            string UUID = "";
            string Idcontratacion = "";
            
            // Any code other than 200 throws with the server code in the message.
            if (response.Result.getCode() != 200)
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." +
                    "Código del servidor: " + response.Result.getCode());


            if (response.Result.getCode() != 200)
                throw new Exception(String.Format("Error en WS de descarga {0}", response.Result.getCode()));


            if (parametros.getTipoWS() == TipoDescargaWS.WS_Gateway_CS)
            {
                // An error text sent by the service becomes the exception message as it is.
                if (!string.IsNullOrWhiteSpace(responseConsulta?.data?.error))
                {
                    throw new Exception(responseConsulta.data.error);
                }
                // Without a uuid, idConsulta is used as the folio and the contratacion flag is not
                // checked.
                if (responseConsulta.data.uuid == null)
                {
                    UUID = responseConsulta.data.idConsulta;
                }
                else
                {
                    // With a uuid, the idContratacion is captured and the contratacion flag must
                    // be true, otherwise the query is rejected.
                    UUID = responseConsulta.data.uuid;
                    Idcontratacion = responseConsulta.data.idContratacion;
                    if (!responseConsulta.data.contratacion)
                    {
                        // An empty mensaje falls back to the default text.
                        var msg = responseConsulta.data.mensaje.Length > 0 ? responseConsulta.data.mensaje : "No cuentas con una contratación disponible";
                        throw new Exception(msg);
                    }
                }
            }
            else
            {
                // Other service types read idConsulta from the top level of the response instead
                // of from data.
                if (responseConsulta.idConsulta != null)
                {
                    UUID = responseConsulta.idConsulta;
                }
            }

            // An empty or null folio means the service returned no query id. The service message
            // is used when it has one.
            if (String.IsNullOrEmpty(UUID))
            {
                var msg = responseConsulta.data.mensaje.Length > 0 ? responseConsulta.data.mensaje : "Error en el Web Service, no se devolvió el ID de consulta.";
                throw new Exception(msg);
            }

            // The parameters are remembered so that later contablizar and autenticacion calls
            // reuse them instead of building minimal ones.
            _parametros = parametros;
            // New queries start with zero new records and are marked authenticated.
            return newConsultaWithChecker(parametros, UUID, Idcontratacion, 0, true);
        }

        /// <summary>
        /// Permite consultar los resultados del web service a partir de las credenciales de la empresa,
        /// del sat y de los parámetros de forma asincrona.
        /// </summary>
        /// <param name="satCredenciales"></param>
        /// <param name="parametros"></param>
        public async Task<IConsulta> consultarAsync(Credenciales satCredenciales, Parametros parametros)
        {
            if (parametros.getTipoWS() == TipoDescargaWS.WS_Gateway_CS)
                ConsultaUtils.validarCredencialesCS(csCredenciales);

            ConsultaUtils.validarCredencialesSAT(satCredenciales);

            var request = requestFactory.newConsultaRequest(csCredenciales, satCredenciales, parametros);

            // The async path uses the async policy set, so retries wait without blocking a thread.
            var response = await _webReponsePolicy.GetPoliciesAsync(_configuracionPolly)
            .ExecuteAndCaptureAsync(() => { return usertAgent.openAsync(request); });

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                throw response.FinalException;

            responseConsulta = JsonConvert.DeserializeObject<ResponseConsulta>(response.Result.getAsJsonConsulta());

            string folio = "";
            string Idcontratacion = "";
            if (response.Result.getCode() != 200)
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." +
                        "Código del servidor: " + response.Result.getCode());


            if (response.Result.getCode() != 200)
                throw new Exception(String.Format("Error en WS de descarga {0}", response.Result.getCode()));


            if (parametros.getTipoWS() == TipoDescargaWS.WS_Gateway_CS)
            {
                if (!string.IsNullOrWhiteSpace(responseConsulta?.data?.error))
                {
                    throw new Exception(responseConsulta.data.error);
                }
                if (responseConsulta.data.uuid == null)
                {
                    folio = responseConsulta.data.idConsulta;
                }
                else
                {
                    folio = responseConsulta.data.uuid;
                    Idcontratacion = responseConsulta.data.idContratacion;
                    if (!responseConsulta.data.contratacion)
                    {
                        var msg = responseConsulta.data.mensaje.Length > 0 ? responseConsulta.data.mensaje : "No cuentas con una contratación disponible";
                        throw new Exception(msg);
                    }
                }
            }
            else
            {
                if (responseConsulta.idConsulta != null)
                {
                    folio = responseConsulta.idConsulta;
                }
            }

            if (String.IsNullOrEmpty(folio))
            {
                var msg = responseConsulta.data.mensaje.Length > 0 ? responseConsulta.data.mensaje : "Error en el Web Service, no se devolvió el ID de consulta.";
                throw new Exception(msg);
            }

            _parametros = parametros;
            return newConsultaWithChecker(parametros, folio, Idcontratacion, 0, true);
        }

        /// <summary>
        /// Busca una petición de la empresa por el folio que se le da.
        /// </summary>
        /// <param name="folio"></param>
        /// <returns></returns>
        public IConsulta buscar(string folio, Parametros parametros)
        {
            if (folio == null || !(folio.Length > 0))
                throw new ArgumentNullException("UUID no declarado.");

            return newConsultaWithChecker(parametros, folio);
        }

        /// <summary>
        /// Pide al servicio repetir la consulta del folio y devuelve la consulta de ese folio.
        /// </summary>
        /// <param name="folio"></param>
        /// <returns></returns>
        public IConsulta repetir(string folio)
        {
            if (String.IsNullOrEmpty(folio))
                throw new ArgumentNullException("UUID no declarado.");

            var request = requestFactory.newRepetirConsultaRequest(folio);
            PolicyResult<Response> response = _webReponsePolicy.GetPolicies(_configuracionPolly)
                .ExecuteAndCapture(() => { return usertAgent.open(request); });

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                throw response.FinalException;

            if (response.Result.getCode() != 200)
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." +
                    "Código del servidor: " + response.Result.getCode());

            return newConsultaWithChecker(_parametros, folio);
        }

        /// <summary>
        /// Busca una petición de la empresa por el folio que se le da de forma asincrona.
        /// </summary>
        /// <param name="folio"></param>
        /// <returns></returns>
        public async Task<IConsulta> buscarAsync(string folio, Parametros parametros)
        {
            if (folio == null || !(folio.Length > 0))
                throw new ArgumentNullException("UUID no declarado.");

            return newConsultaWithChecker(parametros, folio);
        }

        /// <summary>
        /// Obtiene el nombre del folio.
        /// </summary>
        /// <returns></returns>
        protected string getJsonConsultaIdParamName()
        {
            // The fixed name of the folio field in the consulta JSON.
            return "UUID";
        }

        /// <summary>
        /// Contruye una  nueva consulta validando que los parametros de la misma sean validos.
        /// </summary>
        /// <param name="parametros"></param>
        /// <param name="folio"></param>
        /// <param name="Idcontratacion"></param>
        /// <param name="totalRegistroNuevos"></param>
        /// <param name="isAutenticado"></param>
        /// <returns></returns>
        private ConsultaImpl newConsultaWithChecker(Parametros parametros, string folio, string Idcontratacion = "", int totalRegistroNuevos=0, bool isAutenticado=true)
        {
            // Both the checked and async builders delegate directly to newConsulta.
            return newConsulta(parametros, folio, Idcontratacion, totalRegistroNuevos, isAutenticado);
        }

        /// <summary>
        /// Construye la nueva consulta de manera asincrona.
        /// </summary>
        /// <param name="parametros"></param>
        /// <param name="folio"></param>
        /// <param name="Idcontratacion"></param>
        /// <param name="totalRegistroNuevos"></param>
        /// <param name="isAutenticado"></param>
        /// <returns></returns>
        private async Task<ConsultaImpl> newConsultaWithCheckerAsync(Parametros parametros, string folio, string Idcontratacion = "", int totalRegistroNuevos = 0, bool isAutenticado = true)
        {
            return newConsulta(parametros, folio, Idcontratacion, totalRegistroNuevos, isAutenticado);
        }

        /// <summary>
        /// Contruye una  nueva consulta.
        /// </summary>
        /// <param name="parametros"></param>
        /// <param name="folio"></param>
        /// <returns></returns>
        private ConsultaImpl newConsulta(Parametros parametros, string folio, string Idcontratacion = "", int totalRegistroNuevos = 0, bool isAutenticado = true)
        {
            // The consulta shares this reporter's UserAgent and RequestFactory rather than
            // receiving copies.
            return new ConsultaImpl(folio, usertAgent, requestFactory, parametros, Idcontratacion, totalRegistroNuevos, isAutenticado);
        }

        /// <summary>
        /// Obtiene la respuesta obtenida del WS.
        /// </summary>
        /// <returns></returns>
        public ResponseConsulta getResponseConsulta()
        {
            return responseConsulta;
        }

        /// <summary>
        /// Cierra el setUserAgente de la consulta.
        /// </summary>
        public void close()
        {
            // Closing the shared UserAgent affects every consulta created from this reporter.
            usertAgent.close();
        }

        /// <summary>
        /// Contabiliza la cantidad de facturas obtenidas en la búsqueda de su folio.
        /// </summary>
        /// <param name="folio"></param>
        /// <param name="csCredenciales"></param>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public IConsulta contablizar(string folio, Credenciales csCredenciales, string idContratacion, Proxy proxy = null, TipoDescargaWS tipoDescargaWS=TipoDescargaWS.WS_Gateway_CS)
        {
            IConsulta result = null;
            var totalRegistroNuevos = 0;
            // For any service type other than WS_Gateway_CS, nothing is sent and null is returned.
            if (tipoDescargaWS == TipoDescargaWS.WS_Gateway_CS)
            {
                ConsultaUtils.validarCredencialesCS(csCredenciales);
                if (folio == null || !(folio.Length > 0))
                    throw new ArgumentNullException("UUID no declarado.");

                PolicyResult<Response> response = null;
                // The user of the company credentials is sent separately, together with the
                // credentials themselves.
                var request = requestFactory.newContabilizar(folio, csCredenciales.getUsuario(), idContratacion, proxy, csCredenciales);

                response = _webReponsePolicy.GetPolicies(_configuracionPolly)
                            .ExecuteAndCapture(() => { return usertAgent.open(request); });

                if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                    throw response.FinalException;

                var responseConsulta = JsonConvert.DeserializeObject<ResultadoContabilizar>(
                    response.Result.getAsJsonConsulta()
                );

                if (responseConsulta != null)
                {
                    // The first run of digits in count is taken, so "125 registros" yields 125. If
                    // count has no digits, Convert.ToInt32 receives an empty string and throws
                    // FormatException. A value above int.MaxValue throws OverflowException.
                    string resultString = Regex.Match(
                        responseConsulta.data.count,
                        @"\d+"
                    ).Value;

                    totalRegistroNuevos = Convert.ToInt32(resultString);
                }

                
                // When consultar has not run on this reporter, minimal parameters holding only the
                // service type are built and kept for later calls.
                if (_parametros == null)
                {
                    _parametros = new ParametrosBuilder()
                                        .addTipoWS(tipoDescargaWS)
                                        .Build();
                }

                // The count is stored in the consulta and returned later by getContabilizar
                // without another request.
                result = newConsultaWithChecker(_parametros, folio, idContratacion, totalRegistroNuevos, true);
            }
            return result; 
        }

        /// <summary>
        /// Contabiliza la cantidad de facturas obtenidas en la búsqueda de su folio de manera asincrona.
        /// </summary>
        /// <param name="folio"></param>
        /// <param name="csCredenciales"></param>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public async Task<IConsulta> contablizarAsync(string folio, Credenciales csCredenciales, string idContratacion, Proxy proxy = null, TipoDescargaWS tipoDescargaWS = TipoDescargaWS.WS_Gateway_CS)
        {
            IConsulta consulta = null;
            var totalRegistroNuevos = 0;
            if (tipoDescargaWS == TipoDescargaWS.WS_Gateway_CS)
            {
                ConsultaUtils.validarCredencialesCS(csCredenciales);

                if (folio == null || !(folio.Length > 0))
                    throw new ArgumentNullException("UUID no declarado.");

                var request = requestFactory.newContabilizar(folio, csCredenciales.getUsuario(), idContratacion, proxy, csCredenciales);

                // This call is not wrapped in the retry policy, so a single transport failure
                // reaches the caller.
                var response = await usertAgent.openAsync(request);

                var responseConsulta = JsonConvert.DeserializeObject<ResultadoContabilizar>(
                    response.getAsJsonConsulta()
                );

                if (responseConsulta != null)
                {
                    string resultString = Regex.Match(
                        responseConsulta.data.count,
                        @"\d+"
                    ).Value;

                    totalRegistroNuevos = Convert.ToInt32(resultString);
                }

                if(_parametros == null)
                {
                    _parametros = new ParametrosBuilder()
                                        .addTipoWS(tipoDescargaWS)
                                        .Build();
                }

                consulta = newConsultaWithChecker(_parametros, folio, idContratacion, totalRegistroNuevos, true);
            }
            return consulta;
        }

        /// <summary>
        /// Autentica las credenciales del SAT de la solicitud.
        /// </summary>
        /// <param name="satCredenciales"></param>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public IConsulta autenticacion(Credenciales satCredenciales, Proxy proxy = null, TipoDescargaWS tipoDescargaWS = TipoDescargaWS.WS_Gateway_CS)
        {
            IConsulta result = null;
            if (tipoDescargaWS == TipoDescargaWS.WS_Gateway_CS)
            {
                Response response = null;
                // The proxy is optional and is passed through to the request as given.
                var request = requestFactory.newAutenticacion(satCredenciales, tipoDescargaWS, proxy);

                // No retry policy wraps this call, so failures propagate directly from the
                // UserAgent.
                response = usertAgent.open(request);

                var responseConsulta = JsonConvert.DeserializeObject<ResultadoAutenticar>(
                response.getAsJsonConsulta()
                );

                if (_parametros == null)
                {
                    _parametros = new ParametrosBuilder()
                                        .addTipoWS(tipoDescargaWS)
                                        .Build();
                }

                // The authentication outcome is taken from the response body, not from the HTTP
                // code.
                var isAutenticado = responseConsulta.autenticado;
                // The returned consulta has an empty folio and exists only to carry the
                // authentication result through getIsAutenticado.
                result = newConsultaWithChecker(_parametros, "", "",0, isAutenticado);
            }
            return result;
        }

        /// <summary>
        /// Autentica las credenciales del SAT de la solicitud de forma asincrona.
        /// </summary>
        /// <param name="satCredenciales"></param>
        /// <param name="proxy"></param>
        /// <returns></returns>
        public async Task<IConsulta> autenticacionAsync(Credenciales satCredenciales, Proxy proxy = null, TipoDescargaWS tipoDescargaWS = TipoDescargaWS.WS_Gateway_CS)
        {
            IConsulta consulta = null;
            // For service types other than WS_Gateway_CS, no request is made and null is returned.
            if (tipoDescargaWS == TipoDescargaWS.WS_Gateway_CS)
            {
                var request = requestFactory.newAutenticacion(satCredenciales, tipoDescargaWS, proxy);

                var response = await usertAgent.openAsync(request);

                var responseConsulta = JsonConvert.DeserializeObject<ResultadoAutenticar>(
                    response.getAsJsonConsulta()
                );

                if (_parametros == null)
                {
                    _parametros = new ParametrosBuilder()
                                        .addTipoWS(tipoDescargaWS)
                                        .Build();
                }

                bool isAutenticado = responseConsulta.autenticado;
                consulta = newConsultaWithChecker(_parametros, "", "",0, isAutenticado);
            }
            return consulta;
        }
    }
}
