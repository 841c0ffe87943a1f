/*
 * Looks up one RFC on a remote blacklist service and wraps the answer in a ConsultaImpl. consultar
 * checks credentials, builds a GET request with RequestFactory, runs UserAgent.open through a
 * Polly policy from WebResponsePolicy, then deserializes the JSON body into ResponseConsulta.
 * Status 200 sets isConsultaBlackList true, 422 sets it false, and any other code throws.
 * consultarAsync follows the same steps but awaits openAsync directly, without the policy. Both
 * rethrow every failure as a plain Exception.
 */
using BlackList.Impl.Http;
using BlackList.Impl.Utils;
using Common.src.Polly;
using Newtonsoft.Json;
using Polly;
using System;
using System.Threading.Tasks;

namespace BlackList.Impl
{
    public class BlackListImpl : IBlackList
    {
        private ResponseConsulta responseConsulta;
        private Credenciales _csCredenciales;
        private UserAgent _usertAgent;
        private RequestFactory _requestFactory;
        private IWebResponsePolicy _webReponsePolicy;
        private ConfiguracionPolly _configuracionPolly;

        public BlackListImpl(Credenciales csCredenciales)
        {
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            // RequestFactory is built with no arguments, so BLACKLIST_URL is read once here and
            // fixes the target for every call on this instance.
            _requestFactory = new RequestFactory();
            _usertAgent = new UserAgent();
            _csCredenciales = csCredenciales;
        }

        public IConsulta consultar(Parametros parametros)
        {
            try
            {
                PolicyResult<Response> policyResult = null;
                ConsultaUtils.validarCredencialesCS(_csCredenciales);
                Request request = _requestFactory.newConsultaRequest(_csCredenciales, parametros);
                // ExecuteAndCapture does not throw; failures end up in the PolicyResult and are
                // rethrown just below, so the caller still sees them.
                policyResult = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture(() => _usertAgent.open(request));
                if (policyResult.Outcome == OutcomeType.Failure && policyResult.FinalException != null)
                {
                    throw policyResult.FinalException;
                }
                var settings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };
                ResponseConsulta responseConsulta = JsonConvert.DeserializeObject<ResponseConsulta>(policyResult.Result.getAsJsonConsulta(), settings);
                // Only 200 and 422 are accepted as answers; for example a 500 throws with the code
                // appended to the message.
                if (policyResult.Result.getCode() != 200 && policyResult.Result.getCode() != 422)
                {
                    throw new Exception("Ocurrió un error al comunicarse con el servidor de la BlackListCódigo del servidor: " + policyResult.Result.getCode());
                }
                // 422 is still treated as a valid answer and is reported to callers as "not on the
                // list" rather than as an error.
                if (policyResult.Result.getCode() == 422)
                {
                    responseConsulta.isConsultaBlackList = false;
                }
                else if (policyResult.Result.getCode() == 200)
                {
                    responseConsulta.isConsultaBlackList = true;
                }
                return newConsulta(parametros, responseConsulta);
            }
            catch (Exception msg)
            {
                // Only the message is carried over: the original exception type, inner exception
                // and stack trace are not kept.
                throw new Exception(msg.Message);
            }
        }

        /// <summary>
        /// Unlike consultar, the request is awaited directly with no policy wrapper, so a single
        /// failed call goes straight to the catch below.
        /// </summary>
        public async Task<IConsulta> consultarAsync(Parametros parametros)
        {
            try
            {
                ConsultaUtils.validarCredencialesCS(_csCredenciales);
                Request request = _requestFactory.newConsultaRequest(_csCredenciales, parametros);
                Response response = await _usertAgent.openAsync(request);
                var settings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };
                ResponseConsulta responseConsulta = JsonConvert.DeserializeObject<ResponseConsulta>(response.getAsJsonConsulta(), settings);
                if (response.getCode() != 200 && response.getCode() != 422)
                {
                    throw new Exception("Ocurrió un error al comunicarse con el servidor de la BlackListCódigo del servidor: " + response.getCode());
                }
                if (response.getCode() == 422)
                {
                    responseConsulta.isConsultaBlackList = false;

                }
                else if (response.getCode() == 200)
                {
                    responseConsulta.isConsultaBlackList = true;
                }
                return newConsulta(parametros, responseConsulta);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// The result shares this instance's UserAgent and RequestFactory rather than creating new
        /// ones.
        /// </summary>
        private ConsultaImpl newConsulta(Parametros parametros, ResponseConsulta responseConsulta)
        {
            return new ConsultaImpl(responseConsulta, _usertAgent, _requestFactory, parametros);
        }
    }
}
