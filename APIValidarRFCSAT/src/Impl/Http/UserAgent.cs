/*
 * Sends a Request through HttpWebRequest and returns its status and body as a Response. open sets
 * the method, headers, authentication and proxy, then openRaw makes the call and reads the body as
 * UTF-8. Error statuses that arrive with a response are returned like successes, so the caller
 * decides what each code means. The last request and response are kept in instance fields, so one
 * UserAgent shares them between calls.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace APIValidarRFCSAT.src.Impl.Http
{
    public class UserAgent
    {
        private HttpWebRequest _httpWebRequest;
        private HttpWebResponse _httpWebResponse;
        private StreamReader _streamReader;

        public UserAgent()
        {
            this._httpWebRequest = null;
            this._httpWebResponse = null;
            this._streamReader = null;
        }

        public Response open(Request request)
        {
            // Basic credentials are the Usuario RFC and password joined by a colon and
            // Base64-encoded from ASCII. For example, "ABC" and "pw" encode the bytes of "ABC:pw".
            // A missing Usuario yields just ":", and non-ASCII characters become '?'.
            string encoded = Convert.ToBase64String(Encoding.ASCII.GetBytes(request?.Usuario?.RFC + ":" + request?.Usuario?.Password));

            if (request.Http == Request.HttpMethod.GET)
            {
                this._httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri.ToString());
                this._httpWebRequest.Method = request.Http.ToString();
                this._httpWebRequest.MediaType = request.Media.ToString();
                this._httpWebRequest.PreAuthenticate = true;
                this._httpWebRequest.UserAgent = "CSReporter Desktop";
                // An id/key pair replaces Basic authentication; RequestFactory sets this pair
                // together with the v2 path. The key goes out in the secret header.
                if (!String.IsNullOrWhiteSpace(request.Id) && !String.IsNullOrWhiteSpace(request.Key))
                {
                    this._httpWebRequest.Headers["id"] = request.Id;
                    this._httpWebRequest.Headers["secret"] = request.Key;
                }
                else
                {
                    this._httpWebRequest.Headers["Authorization"] = "Basic " + encoded;
                }

                this._httpWebRequest.Headers["cache-control"] = "no-cache";
            }

            // RequestFactory sets this flag to true whenever the parameters carry a proxy;
            // otherwise it stays false and no WebProxy is installed.
            if (request.Proxy.IsProxy)
            {
                this._httpWebRequest.Proxy = getProxy(request.Proxy.Host, request.Proxy.Port);
            }

            this._httpWebRequest.AllowAutoRedirect = true;
            this._httpWebResponse = null;
            RawResponse rawResponse = openRaw(this._httpWebRequest);

            return new Response(rawResponse.getJson(), rawResponse.getContenido(), rawResponse.getCode());
        }

        private IWebProxy getProxy(string host, int port)
        {
            return new WebProxy(host, port);
        }

        private RawResponse openRaw(HttpWebRequest httpWebRequest)
        {
            RawResponse rawResponse = null;

            try
            {
                // GetResponse throws WebException for error statuses such as 404 or 500, and the
                // catch below reads those responses the same way.
                this._httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                int code = (int)this._httpWebResponse.StatusCode;
                string contenido = this._httpWebResponse.StatusCode.ToString();
                this._streamReader = new StreamReader(this._httpWebResponse.GetResponseStream(), Encoding.UTF8);
                string json = this._streamReader.ReadToEnd();
                rawResponse = new RawResponse(contenido, code, json);

            }
            catch (WebException ex)
            {
                // A status and body sent with the error are returned like any other response;
                // without one, the new exception carries only the message text.
                this._httpWebResponse = ex.Response as HttpWebResponse;
                if (this._httpWebResponse == null)
                    throw new WebException(ex.Message);
                int code = (int)this._httpWebResponse.StatusCode;
                string contenido = this._httpWebResponse.StatusCode.ToString();
                this._streamReader = new StreamReader(this._httpWebResponse.GetResponseStream(), Encoding.UTF8);
                string json = this._streamReader.ReadToEnd();
                rawResponse = new RawResponse(contenido, code, json);
            }
            finally
            {
                // Closes the response on both the success path and the error path, after its body
                // has been read.
                if (this._httpWebResponse != null)
                    this._httpWebResponse.Close();
            }

            return rawResponse;
        }
    }
}
