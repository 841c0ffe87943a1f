/*
 * Builds an HttpWebRequest from a Request and sends it either synchronously or asynchronously,
 * then wraps the reply in a Response. The body, status name and numeric code come from a
 * RawResponse. open and openAsync both call newHttpWebRequest first, which stores the new request
 * in a field and clears the previous response. The send method then fills _httpWebResponse,
 * readRaw reads from that field, and the finally block closes it. RawResponse only holds the three
 * values.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace BlackList.Impl.Http
{
    /// <summary>
    /// Sends the GET query of the black list. The request, response and reader are kept in fields,
    /// so one instance should not serve parallel calls.
    /// </summary>
    public class UserAgent
    {
        private HttpWebRequest _httpWebRequest;
        private HttpWebResponse _httpWebResponse;
        private StreamReader _streamReader;

        public UserAgent()
        {
            _httpWebRequest = null;
            _httpWebResponse = null;
            _streamReader = null;
        }

        public Response open(Request request)
        {
            newHttpWebRequest(request);
            RawResponse rawResponse = openRaw(_httpWebRequest);
            // Argument order matters: the body goes to gson, the status name to rawResponse, and
            // the numeric code to code.
            return new Response(rawResponse.getJson(), rawResponse.getContenido(), rawResponse.getCode());
        }

        public async Task<Response> openAsync(Request request)
        {
            newHttpWebRequest(request);
            // Only the wait for the reply is asynchronous; readRaw still reads the body
            // synchronously.
            RawResponse rawResponse = await openRawAsync(_httpWebRequest);
            return new Response(rawResponse.getJson(), rawResponse.getContenido(), rawResponse.getCode());
        }

        /// <summary>
        /// Id and key headers are sent when both are set; otherwise the contract credentials go as
        /// Basic authorization.
        /// </summary>
        private void newHttpWebRequest(Request request)
        {
            Credenciales credenciales = request.getCredenciales();
            // Built on every call, even when the id and secret headers are used. With null
            // credentials both ?. calls give null, which concatenates as empty, so the text
            // encoded is just ":".
            string encoded = Convert.ToBase64String(Encoding.ASCII.GetBytes(credenciales?.getUsuario() + ":" + credenciales?.getPassword()));

            _httpWebRequest = (HttpWebRequest)WebRequest.Create(request.getURI().AbsoluteUri);
            _httpWebRequest.Method = request.getMethod().ToString();
            _httpWebRequest.Accept = "application/json";
            _httpWebRequest.UserAgent = "TalleVex Desktop";
            _httpWebRequest.PreAuthenticate = true;
            if (!String.IsNullOrWhiteSpace(request.getId()) && !String.IsNullOrWhiteSpace(request.getKey()))
            {
                _httpWebRequest.Headers["id"] = request.getId();
                _httpWebRequest.Headers["secret"] = request.getKey();
            }
            else
            {
                _httpWebRequest.Headers["Authorization"] = "Basic " + encoded;
            }
            _httpWebRequest.Headers["cache-control"] = "no-cache";

            // A proxy is set only when one is given with IsProxy true; otherwise the request keeps
            // the default proxy of WebRequest.
            if (request.getProxy() != null && request.getProxy().IsProxy)
            {
                _httpWebRequest.Proxy = new WebProxy(request.getProxy().Host, request.getProxy().Port);
            }
            _httpWebRequest.AllowAutoRedirect = true;
            // Cleared so that a failure before any reply arrives leaves the finally block with
            // nothing to close from an earlier call.
            _httpWebResponse = null;
        }

        /// <summary>
        /// An error status still yields its code and body (a 422 carries noEncontrado); only a
        /// failure without an answer throws WebException.
        /// </summary>
        private RawResponse openRaw(HttpWebRequest httpWebRequest)
        {
            try
            {
                try
                {
                    _httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    _httpWebResponse = (HttpWebResponse)ex.Response;
                }
                return readRaw();
            }
            catch (WebException ex)
            {
                // Only the message is carried over, so the new exception has no Status or Response
                // from the original.
                throw new WebException(ex.Message);
            }
            finally
            {
                if (_httpWebResponse != null)
                    _httpWebResponse.Close();
            }
        }

        private async Task<RawResponse> openRawAsync(HttpWebRequest httpWebRequest)
        {
            try
            {
                try
                {
                    // Same flow as openRaw, with the reply awaited.
                    _httpWebResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    _httpWebResponse = (HttpWebResponse)ex.Response;
                }
                return readRaw();
            }
            catch (WebException ex)
            {
                throw new WebException(ex.Message);
            }
            finally
            {
                if (_httpWebResponse != null)
                    _httpWebResponse.Close();
            }
        }

        private RawResponse readRaw()
        {
            // For example, a 404 reply gives code 404 and the status name "NotFound".
            int code = (int)_httpWebResponse.StatusCode;
            string contenido = _httpWebResponse.StatusCode.ToString();
            // The body is decoded as UTF-8 whatever charset the reply declares.
            _streamReader = new StreamReader(_httpWebResponse.GetResponseStream(), Encoding.UTF8);
            return new RawResponse(contenido, code, _streamReader.ReadToEnd());
        }
    }

    /// <summary>
    /// Status name, numeric status and body of one reply.
    /// </summary>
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
