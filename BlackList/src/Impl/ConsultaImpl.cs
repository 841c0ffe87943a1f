/*
 * Wraps a deserialized ResponseConsulta and answers IConsulta queries from it; the UserAgent,
 * RequestFactory and Parametros are only stored here.
 */
using BlackList.Impl.Http;

namespace BlackList.Impl
{
    public class ConsultaImpl : IConsulta
    {
        private readonly UserAgent _userAgent;
        private RequestFactory _requestFactory;
        private Parametros _parametros;
        private ResponseConsulta _responseConsulta;

        public ConsultaImpl(ResponseConsulta responseConsulta, UserAgent userAgent, RequestFactory resquestFactory, Parametros parametros = null)
        {
            _responseConsulta = responseConsulta;
            _userAgent = userAgent;
            _requestFactory = resquestFactory;
            _parametros = parametros;
        }

        public Contribuyente getContribuyente()
        {
            return _responseConsulta.CONTRIBUYENTE;
        }

        /// <summary>
        /// A non-empty noEncontrado forces the answer to false and writes that back into the shared
        /// response object, so later calls also return false.
        /// </summary>
        public bool isConsultaBlackList()
        {
            if (!string.IsNullOrEmpty(_responseConsulta.noEncontrado))
            {
                _responseConsulta.isConsultaBlackList = false;
            }
            return _responseConsulta.isConsultaBlackList;
        }
    }
}
