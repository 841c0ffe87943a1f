/*
 * Runs one validation: consultar builds the Request with RequestFactory, sends it through
 * UserAgent under the Polly policies that WebResponsePolicy builds from ConfiguracionPolly, and
 * maps the reply. Status 200 becomes a ValidarRFCRegimenCodigoPostal; 422, every other status and
 * a failed execution end in an exception.
 */
using APIValidarRFCRegimenCodigoPostal.src.Impl.Http;
using APIValidarRFCRegimenCodigoPostal.src.Impl.Utils.Factories;
using APIValidarRFCRegimenCodigoPostal.src.Models;
using Common.src.Polly;
using Newtonsoft.Json;
using Polly;
using System;

namespace APIValidarRFCRegimenCodigoPostal.src.Impl
{
    public class ValidarRFCRegimenCodigoImpl
    {
        private IRequestFactory _requestFactory;
        private UserAgent _userAgent;
        private IWebResponsePolicy _webReponsePolicy;
        private ConfiguracionPolly _configuracionPolly;

        public ValidarRFCRegimenCodigoImpl()
        {
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            _requestFactory = new RequestFactory();
            _userAgent = new UserAgent();
        }
        public IValidarRFCRegimenCodigoPostal consultar(Credenciales csCredenciales, ParametrosValidarRFCRegimenCodigoPostal ParametrosValidar)
        {
            PolicyResult<Response> policyResult = null;
            if (ParametrosValidar == null)
                throw new ArgumentNullException("ParametrosValidar para no declarados");


            Request request = _requestFactory.newRequest(csCredenciales, ParametrosValidar);

            // ExecuteAndCapture reports failures in the result instead of throwing, so the next
            // line rethrows the captured exception.
            policyResult = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture(() => _userAgent.open(request));
            if (policyResult.Outcome == OutcomeType.Failure && policyResult.FinalException != null)
                throw policyResult.FinalException;
            // Example: a 500 reply throws here with 500 at the end of the message, before the body
            // is parsed.
            if (policyResult.Result.Code != 200 && policyResult.Result.Code != 422 )
                throw new Exception("Ocurrió un error al comunicarse con el servidor de Auth de la empresa CSFacturación Código del servidor: " + policyResult.Result.Code);

            RawRespuesta rawRespuesta = JsonConvert.DeserializeObject<RawRespuesta>(policyResult.Result.GSon);

            // A 422 body is still parsed first so that its descripcion becomes the exception
            // message.
            if(policyResult.Result.Code==422)
                throw new Exception(rawRespuesta.descripcion);

            return new ValidarRFCRegimenCodigoPostal(rawRespuesta);
        }
    }
}
