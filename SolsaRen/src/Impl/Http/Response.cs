/*
 * Keeps a JSON consultation string, the raw response text and the status code together. All three
 * are fixed at construction and read back through getters.
 */
using System;

namespace SolsaRen.src.Impl.Http
{
    public class Response
    {
        String rawResponse;
        int code;
        String gson;
        public Response(String gson, String rawResponse, int code)
        {
            this.gson = gson;
            this.rawResponse = rawResponse;
            this.code = code;
        }
        public string getAsJsonConsulta()
        {
            return gson;
        }
        public String getRawResponse()
        {
            return rawResponse;
        }
        public int getCode()
        {
            return code;
        }
    }
}
