/*
 * Result that UserAgent.open returns and EstatusRFCImpl reads: GSon holds the body text,
 * RawResponse holds the status name such as "OK", and Code holds the numeric status.
 */
using System;

namespace APIValidarRFCSAT.src.Impl.Http
{
    public class Response
    {

        private String _rawResponse;            //Como entrega los datos el servidor
        private int _code;                      //Codigo de la respuesta
        private string _gson;                   //Respuesta del servidor Generico

        /// <summary>
        /// The argument order differs from RawResponse: UserAgent passes the body first, then the
        /// status name, then the code.
        /// </summary>
        public Response(String gson, String rawResponse, int code)
        {
            this._gson = gson;
            this._rawResponse = rawResponse;
            this._code = code;
        }

        public string RawResponse { get { return this._rawResponse; } private set { value = this._rawResponse; } }
        public string GSon { get { return this._gson; } private set { value = this._gson; } }
        public int Code { get { return this._code; } private set { value = this._code; } }
    }
}
