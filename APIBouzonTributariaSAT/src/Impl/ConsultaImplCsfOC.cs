using APIBouzonTributariaSAT.src.Impl.Http;
using APIBouzonTributariaSAT.src.Impl.Utils.Factories;
using APIBouzonTributariaSAT.src.Models;
using Common.src.Polly;
using Newtonsoft.Json;
using Polly;
using System;
using System.Threading;

namespace APIBouzonTributariaSAT.src.Impl
{
    /// <summary>
    /// Requests the constancia de situación fiscal (CSF) or the opinión de cumplimiento (OC) of a
    /// company, waits until the service has produced it and downloads the PDF.
    /// </summary>
    public class ConsultaImplCsfOC
    {
        public static string EN_PROCESO = "EN_PROCESO";
        /// <summary>
        /// The verification asks up to INTENTOS times, ESPERA_SEGUNDOS apart, while the request is
        /// EN_PROCESO.
        /// </summary>
        public static int INTENTOS = 20;
        public static int ESPERA_SEGUNDOS = 3;

        private readonly Parametros _parametros;
        private readonly IRequestDescargaCsfOcFactory _requestFactory;
        private readonly UserAgent _userAgent;
        private readonly IWebResponsePolicy _webReponsePolicy;
        private readonly ConfiguracionPolly _configuracionPolly;
        private ResponseProgreso _estatusFinal;

        public ConsultaImplCsfOC(Parametros parametros)
        {
            _parametros = parametros;
            _requestFactory = new RequestDescargaCsfOcFactory();
            _userAgent = new UserAgent();
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
        }

        public ResponseProgreso solicitudCSF()
        {
            if (_parametros?.CsCredenciales == null || _parametros.SatCredenciales == null)
                throw new ArgumentNullException("Credenciales para la constancia no declaradas");
            return enviar<ResponseProgreso>(_requestFactory.solicitudCSFRequest(_parametros.CsCredenciales, _parametros.SatCredenciales, _parametros));
        }

        public ResponseProgreso solicitudOC()
        {
            if (_parametros?.CsCredenciales == null || _parametros.SatCredenciales == null)
                throw new ArgumentNullException("Credenciales para la opinión de cumplimiento no declaradas");
            return enviar<ResponseProgreso>(_requestFactory.solicitudOCRequest(_parametros.CsCredenciales, _parametros.SatCredenciales, _parametros));
        }

        /// <summary>
        /// Asks for the progress of the request until it leaves EN_PROCESO or the attempts run
        /// out; the last answer is kept for verificarEstatusConsulta and getEstatusFinal.
        /// </summary>
        public ResponseProgreso VerificarSolicitudCsfOC(string id, Parametros parametros)
        {
            if (String.IsNullOrWhiteSpace(id))
                throw new ArgumentNullException("La solicitud no devolvió un identificador");

            for (int intento = 1; intento <= INTENTOS; intento++)
            {
                _estatusFinal = enviar<ResponseProgreso>(_requestFactory.verificarRequest(id, parametros));
                if (_estatusFinal?.status != EN_PROCESO)
                    break;
                if (intento < INTENTOS)
                    Thread.Sleep(TimeSpan.FromSeconds(ESPERA_SEGUNDOS));
            }
            return _estatusFinal;
        }

        public string verificarEstatusConsulta()
        {
            return _estatusFinal?.status ?? "";
        }

        public ResponseProgreso getEstatusFinal()
        {
            return _estatusFinal;
        }

        public document DescargarCSF(string id, Parametros parametros)
        {
            document documento = enviar<document>(_requestFactory.solicitudArchivoCsfRequest(id, parametros));
            if (String.IsNullOrEmpty(documento?.pdf))
                throw new Exception("El servicio no devolvió el documento " + id);
            return documento;
        }

        public document DescargarOC(string id, Parametros parametros)
        {
            document documento = enviar<document>(_requestFactory.solicitudArchivoOcRequest(id, parametros));
            if (String.IsNullOrEmpty(documento?.pdf))
                throw new Exception("El servicio no devolvió el documento " + id);
            return documento;
        }

        /// <summary>
        /// Sends the request through the retry policy; any status other than 200 or 201 throws
        /// with the service's mensaje when the body has one.
        /// </summary>
        private T enviar<T>(RequestDescargaCsfOc request)
        {
            PolicyResult<Response> policyResult = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture(() => _userAgent.open(request));
            if (policyResult.Outcome == OutcomeType.Failure && policyResult.FinalException != null)
                throw policyResult.FinalException;

            Response response = policyResult.Result;
            if (response.Code != 200 && response.Code != 201)
            {
                string mensaje = null;
                try
                {
                    mensaje = JsonConvert.DeserializeObject<ResponseProgreso>(response.GSon)?.mensaje;
                }
                catch (JsonException)
                {
                }
                throw new Exception(String.IsNullOrWhiteSpace(mensaje)
                    ? "Ocurrió un error al comunicarse con el servidor de documentos del SAT. Código del servidor: " + response.Code
                    : mensaje);
            }
            return JsonConvert.DeserializeObject<T>(response.GSon);
        }
    }
}
