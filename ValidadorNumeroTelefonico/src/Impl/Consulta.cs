/*
 * Read-only view over one deserialized service response, keeping the request factory, user agent
 * and parameter alongside it. The getters return TelefonoMeta fields directly and never check the
 * response. Only isvalido runs the error check first, so a failed lookup surfaces as an exception
 * there.
 */
using System;
using ValidadorNumeroTelefonico.src.Impl.Contractos;
using ValidadorNumeroTelefonico.src.Impl.Http;
using ValidadorNumeroTelefonico.src.Impl.Meta;
using ValidadorNumeroTelefonico.src.Impl.Utils;

namespace ValidadorNumeroTelefonico.src.Impl
{
    public class Consulta : IConsulta
    {
        private RequestFactory _requestFactory;
        private UserAgent _userAgent;
        private TelefonoMeta _telefonoMeta;
        private Parametro _parametro;

        public Consulta(RequestFactory requestFactory, UserAgent usert,
            TelefonoMeta telefonoMeta, Parametro parametro)
        {
            _requestFactory = requestFactory;
            _userAgent = usert;
            _telefonoMeta = telefonoMeta;
            _parametro = parametro;
        }

        public string getTelefono()
        {
            return _telefonoMeta.number;
        }

        /// <summary>
        /// Throws when the service reported failure together with an error. Otherwise it returns
        /// valid, which stays false when the body carried no such field.
        /// </summary>
        public bool isvalido()
        {
            ValidarTelefono();
            return _telefonoMeta.valid;
        }

        /// <summary>
        /// Checks nothing when success is true, and returns quietly when success is false but error
        /// is null. Codes 404, 101, 103 and 210 throw with the service's info text as the message.
        /// Any other code, such as 999, throws InvalidOperationException instead.
        /// </summary>
        private void ValidarTelefono()
        {
            if (!_telefonoMeta.success)
            {
                if (_telefonoMeta.error != null)
                {
                    switch (_telefonoMeta.error.code)
                    {
                        case "404":
                            throw new System.Exception(_telefonoMeta.error.info);
                        case "101":
                            throw new System.Exception(_telefonoMeta.error.info);
                        case "103":
                            throw new System.Exception(_telefonoMeta.error.info);
                        case "210":
                            throw new System.Exception(_telefonoMeta.error.info);
                        default:
                            throw new InvalidOperationException("method not handled");  
                    }
                }             
            }    
        }

        public string getTelefonoFormateado()
        {
            return _telefonoMeta.local_format;
        }

        public string getTelefonoFormatoInternacional()
        {
            return _telefonoMeta.international_format;
        }

        public string getPais()
        {
            return _telefonoMeta.country_name;
        }

        public string getLocalidad()
        {
            return _telefonoMeta.location;
        }

        public string getPortador()
        {
            return _telefonoMeta.carrier;
        }

        public string getTipoLinea()
        {
            return _telefonoMeta.line_type;
        }
    }
}
