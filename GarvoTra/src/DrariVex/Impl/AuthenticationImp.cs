/*
 * Client for the remote account service. Each public method checks its argument, asks the request
 * factory for a prepared request, sends it through the user agent, and turns the response into a
 * wrapper object, a boolean or an exception. The synchronous methods run the send inside the
 * policy built from the Polly configuration and rethrow the policy's final exception on failure.
 * The async variants await the user agent once, with no policy around the call. The contract,
 * consumption and CSRAU registration calls take a token string, while login and the plain
 * registration call need none.
 */
using Common.src.Polly;
using DrariVex.Impl.Utils;
using GarvoTra;
using GarvoTra.Enum;
using GarvoTra.Impl;
using GarvoTra.Model;
using Newtonsoft.Json;
using Polly;
using System;
using System.Threading.Tasks;

namespace DrariVex.Impl
{
    /// <summary>
    /// Holds one factory, one user agent, one policy source and one Polly configuration per
    /// instance. All four are built in the constructor and shared by every call made through this
    /// object.
    /// </summary>
    public class AuthenticationImp : IAuthenticationImp
    {
        private IRequestFactory _requestFactory;
        private DrariVex.Impl.Http.UserAgent _userAgent ;
        private IWebResponsePolicy _webReponsePolicy;
        /// <summary>
        /// Passed to GetPolicies on every synchronous call, so the policy is built again for each
        /// call from this same configuration.
        /// </summary>
        private ConfiguracionPolly _configuracionPolly;
        /// <summary>
        /// RequestFactory is created with no arguments. Its base address therefore comes from the
        /// DRARIVEX_URL environment variable, read once when this object is constructed, or from
        /// the defaults if the variable is unset.
        /// </summary>
        public AuthenticationImp()
        {
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            _requestFactory = new RequestFactory();
            _userAgent = new Http.UserAgent();
        }

        /// <summary>
        /// Sincorinzo
        /// </summary>
        public ILoginImpl login(Credenciales credencial)
        {
            PolicyResult<Http.Response> brute = null;
            if (credencial == null)
            {
                throw new ArgumentNullException("Credenciales para autenticar no declarados");
            }
            Http.Request request = _requestFactory.newLoginRequest(credencial);
            // ExecuteAndCapture catches whatever open throws under the policy and returns it
            // inside a PolicyResult instead of throwing.
            brute = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture<Http.Response>
                (() => _userAgent.open(request));

            // A failed outcome is turned back into the exception that ended the policy run, so the
            // caller receives that exception directly.
            if (brute.Outcome == OutcomeType.Failure && brute.FinalException!=null)
            throw brute.FinalException;

            // The JSON body is read from GSon, which is the first constructor argument of
            // Response. A null result is reported as a token parse error.
            LoginObject user = JsonConvert.DeserializeObject<LoginObject>(brute.Result.GSon);

            if (user == null)
            {
                throw new Exception("Ocurrio un error en parsear el token");
            }
            return new LoginImpl(user);
        }

        /// <summary>
        /// Asincrono
        /// </summary>
        public async Task<ILoginImpl> loginAsync(Credenciales credencial)
        {
            if (credencial == null)
            {
                throw new ArgumentNullException("Credenciales para autenticar no declarados");
            }
            Http.Request request = _requestFactory.newLoginRequest(credencial);
            // Awaited once with no policy, so any failure of the send propagates straight to the
            // caller without a retry.
            Http.Response response =await _userAgent.openAsync(request);
           LoginObject user = JsonConvert.DeserializeObject<LoginObject>(response.GSon);
            
            if (user == null)
            {
                throw new Exception("Ocurrio un error en parsear el token");
            }
            return new LoginImpl(user);
        }
        
        /// <summary>
        /// Sincrono
        /// </summary>
        public IContratacionImpl contratacion(string token)
        {
            PolicyResult<Http.Response> brute = null;
            if (token == null)
            {
                throw new ArgumentNullException("Token null");
            }
            // Requests the CSRN service contract list, with the token attached to the request.
            Http.Request request = _requestFactory.newContratacionRequest(token);
            brute = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture<Http.Response>
                (() => _userAgent.open(request));

            if (brute.Outcome == OutcomeType.Failure && brute.FinalException != null)
                throw brute.FinalException;

            ContratacionObject contratacion = JsonConvert.DeserializeObject<ContratacionObject>(brute.Result.GSon);
            
            if (contratacion == null)
            {
                throw new Exception("Ocurrio un error en parsear las contrataciones");
            }
            // The token is passed on, together with the parsed data, to the contract wrapper.
            return new ContratacionImpl(contratacion,token);
        }

        public IContratacionImpl contratacionAuto(string token)
        {
            PolicyResult<Http.Response> brute = null;
            if (token == null)
                throw new ArgumentNullException("Token null");

            // Same flow as contratacion, but the request targets the CSRAU service instead of
            // CSRN.
            Http.Request request = _requestFactory.newContratacionAutoRequest(token);

            brute = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture<Http.Response>
                (() => _userAgent.open(request));

            if (brute.Outcome == OutcomeType.Failure && brute.FinalException != null)
                throw brute.FinalException;

            ContratacionObject contratacion = JsonConvert.DeserializeObject<ContratacionObject>(brute.Result.GSon);
            if (contratacion == null)
                throw new Exception("Ocurrio un error en parsear las contrataciones");

            return new ContratacionImpl(contratacion, token);
        }
        /// <summary>
        /// Asincrono
        /// </summary>
        public async Task<IContratacionImpl> contratacionAsync(string token)
        {
            if (token == null)
            {
                throw new ArgumentNullException("Token null");
            }
            Http.Request request = _requestFactory.newContratacionRequest(token);
            // No policy here; send failures reach the caller exactly as thrown.
            Http.Response response =await _userAgent.openAsync(request);
            ContratacionObject user = JsonConvert.DeserializeObject<ContratacionObject>(response.GSon);

            if (user == null)
            {
                throw new Exception("Ocurrio un error en parsear las contrataciones");
            }

            return new ContratacionImpl(user, token);
        }

        /// <summary>
        /// Sincrono
        /// </summary>
        public bool consumo(String token,AccionConsumo accion,int cantidad,ClaveConsumo claveConsumo)
        {
            bool isOK = false;
            PolicyResult<Http.Response> brute = null;
            if (token == null)
            {
                throw new ArgumentNullException("Token null");
            }

            // The factory posts the consumption key, amount and action as form fields to the CSRN
            // consumos path.
            Http.Request request = _requestFactory.newConsumo(token,accion,cantidad,claveConsumo);
            brute = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture<Http.Response>
                (() => _userAgent.open(request));

            if (brute.Outcome == OutcomeType.Failure && brute.FinalException != null)
                throw brute.FinalException;


            // Success is judged only by status 204. The body is not read, and any other code
            // returned through the policy gives false.
            if (brute.Result.Code == 204)
            {
                isOK = true;
            }
            return isOK;
        }


        /// <summary>
        /// Asincrono
        /// </summary>
        public async Task<bool> consumoAsync(String token, AccionConsumo accion, int cantidad, ClaveConsumo claveConsumo)
        {
            bool isComplete = false;

            if (token == null)
            {
                throw new ArgumentNullException("Token null");
            }

            Http.Request request = _requestFactory.newConsumo(token, accion, cantidad, claveConsumo);
            Http.Response response = await _userAgent.openAsync(request);
            // Same 204 rule as consumo, applied to a single send with no policy.
            if (response.Code == 204)
            {
                isComplete = true;
            }
            return isComplete;
        }

        /// <summary>
        /// Sincrono
        /// </summary>
        public bool registroContrataciones(RegistroContrataciones contrataciones)
        {
            bool isOK = false;
            PolicyResult<Http.Response> brute = null;
            if (contrataciones == null)
            {
                throw new ArgumentNullException("Contrataciones no declarados");
            }
            // Built without a token; the registration data itself travels in the form fields.
            Http.Request request = _requestFactory.newRegistroContrataciones(contrataciones);
            brute = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture<Http.Response>
                (() => _userAgent.open(request));

            if (brute.Outcome == OutcomeType.Failure && brute.FinalException != null)
                throw brute.FinalException;

            // The body is parsed only to look for an error field. A non-blank error is thrown as
            // the exception message before the status code is checked, so an error body wins even
            // over a 204.
            ContratacionObject user = JsonConvert.DeserializeObject<ContratacionObject>(brute.Result.GSon);
            if (user != null)
            {
                if (!String.IsNullOrWhiteSpace(user.error))
                {
                    throw new Exception(user.error);
                }
            }
            // Example: a 204 whose body carries no error returns true, while a 200 with no error
            // field returns false.
            if (brute.Result.Code == 204)
            {
                isOK = true;
            }
            return isOK;
        }

        public bool registroContratacionesCSRAU(string token)
        {
            bool isOK = false;
            PolicyResult<Http.Response> brute = null;
            if (token == null)
                throw new ArgumentNullException("Token nulo");

            // The request carries the token plus the fixed CSRAU product and service keys.
            Http.Request request = _requestFactory.newRegistroContratacionesCSRAU(token);

            brute = _webReponsePolicy.GetPolicies(_configuracionPolly).ExecuteAndCapture<Http.Response>
                (() => _userAgent.open(request));

            if (brute.Outcome == OutcomeType.Failure && brute.FinalException != null)
                throw brute.FinalException;

            // Same error-then-204 check as registroContrataciones.
            ContratacionObject user = JsonConvert.DeserializeObject<ContratacionObject>(brute.Result.GSon);
            if (user != null)
            {
                if (!String.IsNullOrWhiteSpace(user.error))
                {
                    throw new Exception(user.error);
                }
            }
            if (brute.Result.Code == 204)
                isOK = true;

            return isOK;
        }
        /// <summary>
        /// Asincrono
        /// </summary>
        public async Task<bool> registroContratacionesAsync(RegistroContrataciones contrataciones)
        {
            bool isOK = false;
            if (contrataciones == null)
            {
                throw new ArgumentNullException("Contrataciones no declarados");
            }
            Http.Request request = _requestFactory.newRegistroContrataciones(contrataciones);
            // Single awaited send; the error-field and 204 rules match the synchronous version.
            Http.Response response = await _userAgent.openAsync(request);
            ContratacionObject user = JsonConvert.DeserializeObject<ContratacionObject>(response.GSon);

            if (user != null)
            {
                if (!String.IsNullOrWhiteSpace(user.error))
                {
                    throw new Exception(user.error);
                }
            }
            if (response.Code == 204)
            {
                isOK = true;
            }
            return isOK;
        }
    }
}
