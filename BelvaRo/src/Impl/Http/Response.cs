using System;

// Manejo de el Response
namespace BelvaRo.src.Impl.Http
{
    /// <summary>
    /// Values are fixed at construction, and callers only read them through the getters.
    /// </summary>
    public class Response
    {
        /*
         * Descripcion del codigo de estatus HTTP de la respuesta del servidor.
         */
        private string _rawResponse;
        /// <summary>
        /// HTTP status code; IxneToImpl.registrar treats anything other than exactly 200 as
        /// failure.
        /// </summary>
        private int _code;
        /*
         * Cadena JSON de respuesta del servidor.
         */
        private string _gson;

        /*
         * Este Constructor recibe tres parametros: el JSON de respuesta (gson), la descripcion del
         * estatus HTTP (rawResponse) y el codigo HTTP (code).
         */
        public Response(String gson, String rawResponse, int code)
        {
            _gson = gson;
            _rawResponse = rawResponse;
            _code = code;
        }

        /*
         * Retorna la descripcion del estatus HTTP de la respuesta.
         */
        public string RawResponse
        {
            get { return _rawResponse; }
            private set { value = _rawResponse; }
        }

        /// <summary>
        /// Raw JSON body; IxneToImpl deserializes it into Meta, so it must match that shape.
        /// </summary>
        public string GSon
        {
            get { return _gson; }
            private set { value = _gson; }
        }
        /*
         * Respectivamente el servidor retorna el code respuesta HTTP es un entero
         */
        public int Code
        {
            get { return _code; }
            private set { value = _code; }
        }
    }
}
