using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ValidadorNumeroTelefonico.src.Impl.Http
{
    /// <summary>
    /// Performs one blocking HTTP call per open(). Connection state lives in fields, so one
    /// instance should not serve concurrent calls.
    /// </summary>
    public class UserAgent
    {
        private HttpWebRequest httpWebRequest;

        private HttpWebResponse httpWebResponse;

        private StreamReader streamReader;
        private string mediaType;
        private JsonConverterCollection json;

        public UserAgent()
        {
            httpWebRequest = null;
            httpWebResponse = null;
            streamReader = null;
        }

        public Response open(Request request)
        {
            // Methods are compared by enum name. GET gets no content type, while POST sets JSON
            // and disables redirects, so a 3xx comes back as its own status code.
            if (request.getMethod().ToString() == Request.HttpMethod.GET.ToString())
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(request.getURI().AbsoluteUri.ToString());
                httpWebRequest.Method = request.getMethod().ToString();
                
            }
            else
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(request.getURI().AbsoluteUri.ToString());
                httpWebRequest.Method = request.getMethod().ToString();
                httpWebRequest.ContentType = "application/json";
                // No body is written, so the length is stated as 0; without it Mono sends no
                // Content-Length and servers answer 411.
                httpWebRequest.ContentLength = 0;
                httpWebRequest.AllowAutoRedirect = false;
                httpWebResponse = null;
            }
            
            RawResponse response = openRaw(httpWebRequest);
         
            // Argument order differs from RawResponse. The body becomes the JSON and the status
            // name becomes the raw response.
            return new Response(response.getJson(), response.getContenido(), response.getCode());
        }

        private RawResponse openRaw(HttpWebRequest request)
        {
            RawResponse rawResponse = null;

            try
            {
                int code;
                string responseCode, html;


                try
                {
                    httpWebResponse = (HttpWebResponse)request.GetResponse();

                }
                catch (WebException e)
                {
                    // Error statuses such as 4xx and 5xx arrive as WebException. Their response is
                    // kept so the real status code is returned. On a transport failure e.Response
                    // is null and the original exception is rethrown.
                    httpWebResponse = (HttpWebResponse)e.Response;
                    if (httpWebResponse == null)
                    {
                        throw;
                    }
                }

                // code is numeric, such as 200. responseCode is the enum name, such as "OK".
                code = (int)httpWebResponse.StatusCode;
                responseCode = httpWebResponse.StatusCode.ToString();

                ///This is to read the response

                streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                html = streamReader.ReadToEnd();


                rawResponse = new RawResponse(responseCode, code, html);
            }
            catch (IOException e)
            {
                // Only the message is kept. The original exception type and stack trace are lost.
                throw new Exception(e.Message);
            }
            finally
            {
                // Closing the response releases the connection. If no response was obtained, this
                // is skipped.
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                }
            }

            return rawResponse;
        }
    }
}
