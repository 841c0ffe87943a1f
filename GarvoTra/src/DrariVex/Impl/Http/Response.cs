/*
 * Result of one HTTP call as returned by the user agent. It holds the JSON text that callers read
 * through GSon, the raw response text, and the status code that AuthenticationImp compares with
 * 204. All values come only from the constructor, whose argument order is gson, raw, code.
 */
namespace DrariVex.Impl.Http
{
    public class Response
    {
        private string _rawResponse;
        private int _code;
        private string _gson;

        public Response(string gson, string rawResponse, int code)
        {
            _gson = gson;
            _rawResponse = rawResponse;
            _code = code;
        }

        public string RawResponse
        {
            get
            {
                return _rawResponse;
            }

            private set
            {
                value = _rawResponse;
            }
        }

        public string GSon
        {
            get
            {
                return _gson;
            }

            private set
            {
                value = _gson;
            }
        }

        public int Code
        {
            get
            {
                return _code;
            }

            private set
            {
                _code = Code;
            }





        }
    }
}
