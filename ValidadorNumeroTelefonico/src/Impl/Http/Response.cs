/*
 * Result handed from UserAgent to ConsultaTelefono: gson is the response body that
 * getAsJsonConsulta returns for deserialization, rawResponse is the status name text and code is
 * the numeric status.
 */
namespace ValidadorNumeroTelefonico.src.Impl.Http
{
    public class Response
    {
        private string rawResponse;

        private int code;

        private string gson;

        public Response(string gson, string rawResponse, int code)
        {
            this.gson = gson;
            this.rawResponse = rawResponse;
            this.code = code;
        }

        public string getAsJsonConsulta()
        {
            return gson;
        }

        public string getRawResponse()
        {
            return rawResponse;
        }

        public int getCode()
        {
            return code;
        }
    }
}
