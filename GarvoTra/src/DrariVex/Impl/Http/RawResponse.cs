/*
 * Immutable holder for a response's content, status code and JSON text, all set once in the
 * constructor and read through three getters. Its argument order differs from the order used by
 * Response.
 */
namespace DrariVex.Impl.Http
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
