/*
 * Read-only holder that UserAgent.openRaw fills from an HTTP reply; UserAgent.open then copies its
 * three values into a Response.
 */
using System;
using System.Web;

namespace BelvaRo.src.Impl.Http
{
    public class RawResponse
    {
        /// <summary>
        /// Receives the status name, such as "OK" for 200, not the body text; the body goes into
        /// json.
        /// </summary>
        private String contenido = "";
        private Int32 code = 0;
        private String json = "";

        public RawResponse(String contenido, Int32 code, String json)
        {
            this.contenido = contenido;
            this.code = code;
            this.json = json;
        }

        public String getContenido()
        {
            return this.contenido;
        }

        public Int32 getCode()
        {
            return this.code;
        }

        public String getJson()
        {
            return this.json;
        }
    }
}
