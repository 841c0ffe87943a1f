/*
 * Holds one HTTP result as three values: body text, status code and JSON text. They are set once
 * in the constructor and only read afterwards.
 */
using System;

namespace SolsaRen.src.Impl.Http
{
    public class RawResponse
    {
        String contenido;
        int code;
        String json;
        public RawResponse(string contenido, int code, String json)
        {
            this.contenido = contenido;
            this.code = code;
            this.json = json;
        }
        public String getContenido()
        {
            return contenido;
        }
        public int getCode()
        {
            return code;
        }
        public String getJson()
        {
            return json;
        }

    }
}
