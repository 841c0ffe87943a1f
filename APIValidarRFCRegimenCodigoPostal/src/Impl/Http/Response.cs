/*
 * Result of UserAgent.open: GSon holds the reply body, RawResponse holds the status name such as
 * OK, and Code holds the numeric status that consultar checks.
 */
using System;

namespace APIValidarRFCRegimenCodigoPostal.src.Impl.Http
{
    public class Response
    {
        private String _rawResponse;
        private int _code;
        private String _gson;

        public Response(String gson, String rawResponse, int code)
        {
            _gson = gson;
            _rawResponse = rawResponse;
            _code = code;
        }

        public String RawResponse { get => _rawResponse; private set => value = _rawResponse; }
        public String GSon { get => _gson; private set => value = _gson; }
        public int Code { get => _code; private set => value = _code; }
    }
}
