namespace BlackList.Impl.Http
{
    /// <summary>
    /// Reply of the black-list service: gson holds the body, rawResponse the status name and code
    /// the numeric status.
    /// </summary>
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
