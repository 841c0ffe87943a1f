/*
 * Holds one reply as openRaw fills it: the status name goes in contenido, the numeric status in
 * code and the UTF-8 decoded body in json.
 */
namespace APIValidarRFCRegimenCodigoPostal.src.Impl.Http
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
            return contenido;
        }

        public int getCode()
        {
            return code;
        }

        public string getJson()
        {
            return json;
        }
    }
}
