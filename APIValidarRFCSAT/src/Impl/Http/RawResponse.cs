/*
 * Holds what UserAgent.openRaw reads off an HTTP response: the status name (e.g. "OK"), the
 * numeric code (e.g. 200) and the body text. UserAgent then copies these values into a Response.
 */
namespace APIValidarRFCSAT.src.Impl.Http
{
    public class RawResponse
    {
        private string contenido;
        private int code;
        private string json;

        public RawResponse(string contenido, int code, string json)
        {
            this.contenido = contenido;
            this.code = code;
            this.json = json;
        }

        public string getContenido()
        {
            return this.contenido;
        }

        public int getCode()
        {
            return this.code;
        }

        public string getJson()
        {
            return this.json;
        }

    }
}
