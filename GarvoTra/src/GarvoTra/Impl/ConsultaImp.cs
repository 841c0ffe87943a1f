/*
 * Loads the user and their contrataciones with the token held in the Autenticación given at
 * construction. getUser and getUserAsync build a request with newContratacionRequest, send it
 * through the shared UserAgent, accept codes 200 and 422, and deserialize the body into
 * Autenticación. The contrataciones from that body are cached, so getContrataciones returns null
 * until one of the two calls succeeds, and after that the list from the latest call.
 */
using DrariVex.Impl.Http;
using DrariVex.Impl.Utils;
using GarvoTra;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvoTra.Impl
{
    public class ConsultaImp : IConsultaImp
    {
        private readonly Autenticación _autenticacion;
        private readonly UserAgent _userAgent;
        private readonly IRequestFactory _requestFactory;
        private List<DrariVex.Contratacion> _contratacion;
        public ConsultaImp(Autenticación autenticacion, UserAgent userAgent, IRequestFactory requestFactory)
        {
            _autenticacion = autenticacion;
            _userAgent = userAgent;
            _requestFactory = requestFactory;
        }
        public User getUser()
        {
            // _autenticacion.user must be non-null, or this check itself throws
            // NullReferenceException; a null token stops before any request is sent.
            if (_autenticacion.user.token == null)
            {
                throw new Exception("Token no declarado");
            }

            Request request = _requestFactory.newContratacionRequest(_autenticacion.user.token);
            Response response = _userAgent.open(request);
            // A 422 body is parsed the same way as a 200 body; any other code throws with the code
            // in the message.
            if (response.Code != 200 && response.Code != 422)
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor de Auth de la empresa ValbeTra Código del servidor: " + response.Code);
            }

            // Null JSON values leave properties untouched, and unknown keys are skipped instead of
            // throwing.
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            Autenticación user = JsonConvert.DeserializeObject<Autenticación>(response.GSon, settings);
            // Overwrites the cache on every successful call, even with null when the body has no
            // contrataciones.
            _contratacion = user.contrataciones;
            return user.user;
        }
        public async Task<User> getUserAsync()
        {
            if (_autenticacion.user.token == null)
            {
                throw new Exception("Token no declarado");
            }
            Request request = _requestFactory.newContratacionRequest(_autenticacion.user.token);
            Response response = await _userAgent.openAsync(request);
            if (response.Code != 200 && response.Code != 422)
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor de Auth de la empresa ValbeTra Código del servidor: " + response.Code);
            }

            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            Autenticación user = JsonConvert.DeserializeObject<Autenticación>(response.GSon, settings);
            _contratacion = user.contrataciones;
            return user.user;
        }
        public List<DrariVex.Contratacion> getContrataciones()
        {
            return _contratacion;
        }
        protected UserAgent getUserAgent()
        {
            return _userAgent;
        }

        protected IRequestFactory getRequestFactory()
        {
            return _requestFactory;
        }
        public string getToken()
        {
            return _autenticacion.user.token;
        }
    }
}
