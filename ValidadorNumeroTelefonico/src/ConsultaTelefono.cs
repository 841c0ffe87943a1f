/*
 * Validates a phone number through one remote call. RequestFactory turns the parameter into a
 * request and UserAgent sends it. The JSON body is then deserialized into TelefonoMeta and wrapped
 * in an Impl.Consulta that exposes the result.
 */
using System;
using ValidadorNumeroTelefonico.src.Contractos;
using ValidadorNumeroTelefonico.src.Impl.Contractos;
using ValidadorNumeroTelefonico.src.Impl.Meta;
using ValidadorNumeroTelefonico.src.Impl.Utils;

namespace ValidadorNumeroTelefonico.src
{
    public class ConsultaTelefono 
    {
        private RequestFactory _requestFactory;
        private Impl.Http.UserAgent _usertAgent;
        private TelefonoMeta responseConsulta;

        public ConsultaTelefono()
        {
            _requestFactory = new RequestFactory();
            _usertAgent = new Impl.Http.UserAgent();
        }

        /// <summary>
        /// Throws before any network call when the number text is null. Any status other than 200
        /// throws with the code appended, for example a 404, or a 3xx, since redirects are not
        /// followed for POST. The returned Consulta shares this object's factory and user agent.
        /// </summary>
        public IConsulta consulta(Parametro parametro)
        {
            if( parametro.telefono.getTelefono() == null)
            {
                throw new System.Exception("No se agrego ningún número ");
            }
           
            var request = _requestFactory.newConsultaRequest(parametro);
            var response = _usertAgent.open(request);          

            if ( response.getCode() != 200)
            {
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." +
                    "Código del servidor: " + response.getCode());
            }

            responseConsulta = Newtonsoft.Json.JsonConvert.DeserializeObject<TelefonoMeta>(response.getAsJsonConsulta());

            return newConsulta(parametro,responseConsulta);
        }

        private Impl.Consulta newConsulta(Parametro parametros, TelefonoMeta responseConsulta)
        {
            return new Impl.Consulta(_requestFactory, _usertAgent, responseConsulta, parametros);
        }


    }
}
