/*
 * Validates one RFC per call to consultar: RequestFactory turns the parameters into a Request, and
 * UserAgent sends it under the policy built from ConfiguracionPolly. The JSON body is then mapped
 * to RawValidacion and wrapped in ValidarRFCEstatus. A captured exception, a status other than 200
 * or 422, and a 422 itself are all turned into thrown exceptions, so a caller gets either a result
 * or an exception.
 */
using APIValidarRFCSAT.src.Impl.Http;
using APIValidarRFCSAT.src.Impl.Utils.Factories;
using APIValidarRFCSAT.src.Models;
using APIValidarRFCSAT.src.Models_;
using Common.src.Polly;
using Newtonsoft.Json;
using Polly;
using System;
using System.Net;

namespace APIValidarRFCSAT.src.Impl
{
    public class EstatusRFCImpl : IEstatusRFCImpl
    {
        private IRequestFactory _requestFactory;
        private UserAgent _userAgent;
        private IWebResponsePolicy _webReponsePolicy;
        private ConfiguracionPolly _configuracionPolly;

        public EstatusRFCImpl() 
        {
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            _requestFactory = new RequestFactory();
            _userAgent = new UserAgent();
        }

        public IValidarRFCEstatus consultar(Models_.ParametrosValidar ParametrosValidar)
        {

            PolicyResult<Response> response = null;

            if (ParametrosValidar == null)
            {
                throw new ArgumentNullException("ParametrosValidar para no declarados");
            }

                Request request = _requestFactory.newRequest(ParametrosValidar);
                // ExecuteAndCapture records the outcome instead of throwing, which is why the
                // captured failure is checked and rethrown below.
                response = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture(() => _userAgent.open(request));

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
            {
                throw response.FinalException;
            }
            else if (response.Result.Code != (int)HttpStatusCode.OK && response.Result.Code != 422)//Error en el servidor de validación, no en el ws del sat
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor de Auth de la empresa CSFacturación Código del servidor: " + response.Result.Code);
            }
           
            // Only 200 and 422 get this far, and both carry a body in the RawValidacion shape.
            RawValidacion rawValidacion = JsonConvert.DeserializeObject<RawValidacion>(response.Result.GSon);

            if(response.Result.Code == 422)
            {
                // For 422 the service's own mensaje becomes the exception text, so a rejected
                // request surfaces as an exception and not as a result.
                throw new Exception(rawValidacion.Mensaje);
            }

            return new ValidarRFCEstatus(rawValidacion);

        }
    }
}
