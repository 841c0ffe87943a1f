/*
 * Sends HTTP requests described by a Request through HttpWebRequest and turns each reply into a
 * Response, in a blocking form and a Task-based form. open and openAsync build the request with
 * the method, media type, bearer token, no-cache header and optional proxy. For non-GET requests
 * they write the body with a JSON or form writer chosen by Request.Media, then hand off to openRaw
 * or openRawAsync. Those read the whole reply as UTF-8 and turn HTTP errors into exceptions,
 * passing a 400 reply's error text through as the message. The request, response and reader sit in
 * instance fields that each call overwrites, so the cleanup in openRaw acts on what the current
 * call stored.
 */
using DrariVex.Impl.Http;
using DrariVex.Impl.Utils;
using Common.src.Utilerias;
using GarvoTra;
using GarvoTra.Model;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace DrariVex.Impl.Http
{
    public class UserAgent
    {
        /// <summary>
        /// Request, response and reader of the latest call; every open or openAsync replaces them,
        /// so an instance holds the state of one call at a time.
        /// </summary>
        private HttpWebRequest _httpWebRequest;
        private HttpWebResponse _httpWebResponse;
        private StreamReader _streamReader;
        private string _boundary = "";
        private static readonly Encoding encoding = Encoding.UTF8;
       

        public UserAgent()
        {
            _httpWebRequest = null;
            _httpWebResponse = null;
            _streamReader = null;
        }
        /// <summary>
        /// Sends the request synchronously and wraps the raw result in a Response; the proxy is
        /// set before the body is written.
        /// </summary>
        public Response open(Request request)
        {
            // A GET request gets headers and proxy only and no body is written, so Media only sets
            // the MediaType property here.
            if (request.Http == Request.HttpMethod.GET)
            {
                _httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(request.Uri.AbsoluteUri.ToString());
                _httpWebRequest.Method = request.Http.ToString();
                _httpWebRequest.MediaType = request.Media.ToString();
                _httpWebRequest.UserAgent = "TalleVex Desktop";
                _httpWebRequest.PreAuthenticate = true;
                // The token is appended as it is; a null token gives the header value "Bearer "
                // because string concatenation treats null as empty.
                _httpWebRequest.Headers["Authorization"] = "Bearer " + request.Token;
                _httpWebRequest.Headers["cache-control"] = "no-cache";
                // The proxy is applied only when getProxy() returns an object whose IsProxy is
                // true; otherwise HttpWebRequest keeps its default proxy.
                if (request.getProxy() != null)
                {
                    if (request.getProxy().IsProxy)
                    {
                        _httpWebRequest.Proxy = getProxy(request.getProxy().Host, request.getProxy().Port);
                    }
                }
            }
            else
            {

                _httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(request.Uri.AbsoluteUri.ToString());
                _httpWebRequest.Method = request.Http.ToString();
                _httpWebRequest.MediaType = request.Media.ToString();
                _httpWebRequest.UserAgent = "TalleVex Desktop";
                _httpWebRequest.PreAuthenticate = true;
                _httpWebRequest.Headers["Authorization"] = "Bearer " + request.Token;
                _httpWebRequest.Headers["cache-control"] = "no-cache";
                // This ContentType is sent for every non-GET request, whatever Media is; Media
                // only decides how the body below is encoded.
                _httpWebRequest.ContentType = "application/x-www-form-urlencoded; charset=utf-8 ";
                _httpWebRequest.MediaType = request.Media.ToString();
                if (request.getProxy() != null)
                {
                    if (request.getProxy().IsProxy)
                    {
                        _httpWebRequest.Proxy = getProxy(request.getProxy().Host, request.getProxy().Port);
                    }
                }

                // Writing the body opens the request stream, so every header and the proxy must be
                // set before this switch.
                switch (request.Media)
                {
                    case Request.MediaType.JSON:
                        hanbleJSON(_httpWebRequest, request.Entity);
                        break;
                    case Request.MediaType.X_WWW_FORM_URLENCODED:
                        hanbleFORM_URLENCODED(_httpWebRequest, request.parametros);
                        break;
                 
                    // Any Media other than JSON or X_WWW_FORM_URLENCODED stops here with
                    // InvalidOperationException, before a response is requested.
                    default:
                        throw new InvalidOperationException("method not handled");
                }
            }

            _httpWebRequest.AllowAutoRedirect = true;
            // Cleared before sending so that, if GetResponse throws, the finally in openRaw cannot
            // close a response left over from an earlier call.
            _httpWebResponse = null;

            RawResponse response = openRaw(_httpWebRequest);
            return new Response(response.getJson(), response.getContenido(), response.getCode());

        }
        /// <summary>
        /// Async twin of open with the same header, proxy and body order.
        /// </summary>
        public async Task<Response> openAsync(Request request)
        {
           
            // Builds the same request as open; the body writers are awaited, so the body is
            // complete before openRawAsync asks for the reply.
            if (request.Http == Request.HttpMethod.GET)
            {
                _httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(request.Uri.AbsoluteUri.ToString());
                _httpWebRequest.Method = request.Http.ToString();
                _httpWebRequest.MediaType = request.Media.ToString();
                _httpWebRequest.UserAgent = "TalleVex Desktop";
                _httpWebRequest.PreAuthenticate = true;
                _httpWebRequest.Headers["Authorization"] = "Bearer " + request.Token;
                _httpWebRequest.Headers["cache-control"] = "no-cache";
                if (request.getProxy() != null)
                {
                    if (request.getProxy().IsProxy)
                    {
                        _httpWebRequest.Proxy = getProxy(request.getProxy().Host, request.getProxy().Port);
                    }
                }
            }
            else
            {

                _httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(request.Uri.AbsoluteUri.ToString());
                _httpWebRequest.Method = request.Http.ToString();
                _httpWebRequest.MediaType = request.Media.ToString();
                _httpWebRequest.UserAgent = "TalleVex Desktop";
                _httpWebRequest.PreAuthenticate = true;
                _httpWebRequest.Headers["Authorization"] = "Bearer " + request.Token;
                _httpWebRequest.Headers["cache-control"] = "no-cache";
                _httpWebRequest.ContentType = "application/x-www-form-urlencoded; charset=utf-8 ";
                _httpWebRequest.MediaType = request.Media.ToString();
                if (request.getProxy() != null)
                {
                    if (request.getProxy().IsProxy)
                    {
                        _httpWebRequest.Proxy = getProxy(request.getProxy().Host, request.getProxy().Port);
                    }
                }


                switch (request.Media)
                {
                    case Request.MediaType.JSON:
                        await hanbleJSONAsync(_httpWebRequest, request.Entity);
                        break;
                    case Request.MediaType.X_WWW_FORM_URLENCODED:
                        await hanbleFORM_URLENCODEDAsync(_httpWebRequest, request.parametros);
                        break;

                    default:
                        throw new InvalidOperationException("method not handled");
                }
            }

            _httpWebRequest.AllowAutoRedirect = true;
            _httpWebResponse = null;

            RawResponse response = await openRawAsync(_httpWebRequest);
            return new Response(response.getJson(), response.getContenido(), response.getCode());

        }
        /// <summary>
        /// Returns the reply's status name, numeric code and full body in a RawResponse; HTTP error
        /// statuses leave as exceptions instead.
        /// </summary>
        private RawResponse openRaw(HttpWebRequest httpWebRequest)
        {
            RawResponse response = null;
            try
            {
                // Runs before the reply is requested; anything it throws other than a WebException
                // is caught by the generic catch below and rethrown as a plain Exception.
                VerificarConexion.IsConexionThrowNullConnection();
                // GetResponse throws WebException for HTTP error statuses such as 400 or 500, so
                // only successful replies reach the next lines.
                _httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                // For a normal reply, code is 200 and mensajeCode is the enum name "OK".
                int code = (int)_httpWebResponse.StatusCode;
                string mensajeCode = _httpWebResponse.StatusCode.ToString();
                _streamReader = new StreamReader(_httpWebResponse.GetResponseStream(), Encoding.UTF8);
                string responseFromServer = _streamReader.ReadToEnd();
                response = new RawResponse(mensajeCode, code, responseFromServer);

            }
            catch (WebException ex)
            {
                // A WebException with no attached response, such as a failed connection, matches
                // neither branch, so nothing is thrown and the method returns null.
                if (ex.Response != null)
                {
                    HttpStatusCode code = ((HttpWebResponse)ex.Response).StatusCode;

                    // Only a 400 body is parsed: {"error":"bad"} gives the message "bad", since
                    // the null errors concatenates as empty. Every other status becomes a new
                    // WebException that keeps only the original message and drops the status.
                    if (code == HttpStatusCode.BadRequest)
                    {
                        _streamReader = new StreamReader(((HttpWebResponse)ex.Response).GetResponseStream(), Encoding.UTF8);
                        string responseFromServer = _streamReader.ReadToEnd();
                        if (!String.IsNullOrWhiteSpace(responseFromServer))
                        {
                            // A body that is not JSON makes DeserializeObject throw, and that
                            // exception leaves the method unchanged.
                            LoginObject user = JsonConvert.DeserializeObject<LoginObject>(responseFromServer);
                            // Exceptions thrown inside this catch are not handled by the catch
                            // (Exception) below, so callers receive this Exception directly.
                            throw new Exception(user.errors + user.error); //mensaje del error error
                        }
                        else
                            throw new WebException(ex.Message);
                    }
                    else
                        throw new WebException(ex.Message);
                }

            }
            catch (Exception ex)
            {
                // Any other exception from the try block is replaced by a plain Exception with the
                // same message; its type and stack trace are lost.
                throw new Exception(ex.Message);
            }
            finally
            {

                // Runs on success and on every throw; on success the body has already been read in
                // full before the response is closed.
                if (_httpWebResponse != null)
                {
                    _httpWebResponse.Close();
                }
            }

            return response;
        }
        /// <summary>
        /// Async twin of openRaw, except that a WebException without a response is rethrown.
        /// </summary>
        private async Task<RawResponse> openRawAsync(HttpWebRequest httpWebRequest)
        {
            RawResponse response = null;
            try
            {

                VerificarConexion.IsConexionThrowNullConnection();
                // Awaits the reply; HTTP error statuses arrive as WebException, as in openRaw.
                _httpWebResponse = (HttpWebResponse)await httpWebRequest.GetResponseAsync();
                int code = (int)_httpWebResponse.StatusCode;
                string mensajeCode = _httpWebResponse.StatusCode.ToString();
                _streamReader = new StreamReader(_httpWebResponse.GetResponseStream(), Encoding.UTF8);
                string responseFromServer = await _streamReader.ReadToEndAsync();
                response = new RawResponse(mensajeCode, code, responseFromServer);
            }
            catch (WebException ex)
            {
                // throw; rethrows the original WebException with its stack trace, and the generic
                // catch below does not see it.
                if (ex.Response == null)
                    throw;
                HttpStatusCode code = ((HttpWebResponse)ex.Response).StatusCode;

                if (code == HttpStatusCode.BadRequest)
                {
                    _streamReader = new StreamReader(((HttpWebResponse)ex.Response).GetResponseStream(), Encoding.UTF8);
                    string responseFromServer = _streamReader.ReadToEnd();
                    if (!String.IsNullOrWhiteSpace(responseFromServer))
                    {
                        LoginObject user = JsonConvert.DeserializeObject<LoginObject>(responseFromServer);
                        throw new Exception(user.errors + user.error); //mensaje del error error
                    }
                    else
                        throw new WebException(ex.Message);
                }
                else
                    throw new WebException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {

                if (_httpWebResponse != null)
                {
                    _httpWebResponse.Close();
                }
            }

            return response;
        }
        private IWebProxy getProxy(string host, int port)
        {
            IWebProxy proxy = new WebProxy(host, port);
            return proxy;
        }
        /// <summary>
        /// Serializes entity with default Json.NET settings and writes it as the body; a null
        /// entity is sent as the text null.
        /// </summary>
        private void hanbleJSON(HttpWebRequest httpWebRequest, Autenticación entity)
        {
            string data = JsonConvert.SerializeObject(entity);
            byte[] byteArray = Encoding.UTF8.GetBytes(data);
            // ContentLength must equal the bytes actually written, so it counts UTF-8 bytes and
            // not characters: a 10-character string holding one é is 11 bytes. StreamWriter's
            // default encoding is UTF-8 without a byte-order mark, which keeps the two counts
            // equal.
            httpWebRequest.ContentLength = byteArray.Length;
            using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(data);
                streamWriter.Flush();
                streamWriter.Close();
            }
        }
        /// <summary>
        /// Same body and length as hanbleJSON, with the stream obtained and written asynchronously.
        /// </summary>
        private async Task hanbleJSONAsync(HttpWebRequest httpWebRequest, Autenticación entity)
        {
            string data = JsonConvert.SerializeObject(entity);
            byte[] byteArray = Encoding.UTF8.GetBytes(data);
            httpWebRequest.ContentLength = byteArray.Length;
            using (StreamWriter streamWriter = new StreamWriter(await httpWebRequest.GetRequestStreamAsync()))
            {
                await streamWriter.WriteAsync(data);
                streamWriter.Flush();
                streamWriter.Close();
            }
        }
        /// <summary>
        /// Joins key=value pairs with &amp; in the dictionary's enumeration order, with keys and
        /// values inserted as they are (no percent-encoding): {a:"1", b:"2"} gives a=1&amp;b=2. An
        /// empty dictionary gives an empty body with ContentLength 0, and a null one throws at the
        /// foreach.
        /// </summary>
        private void hanbleFORM_URLENCODED(HttpWebRequest httpWebRequest, Dictionary<string, string> myDict)
        {
            string postData = "";
            int i = 0;
            foreach (KeyValuePair<string, string> post in myDict)
            {
                if (i == 0)
                {
                    postData = postData + post.Key + "=" + post.Value;
                }
                else
                {
                    postData = postData + "&" + post.Key + "=" + post.Value;
                }
                i++;

            }
            byte[] byteArray = Encoding.UTF8.GetBytes(postData.ToString());
            httpWebRequest.ContentLength = byteArray.Length;
            Stream newStream = httpWebRequest.GetRequestStream();
            newStream.Write(byteArray, 0, byteArray.Length);
            newStream.Close();


            // Clears the caller's dictionary (request.parametros), so sending the same Request
            // again posts an empty body; setting the parameter to null only affects this local
            // copy.
            myDict.Clear();
            myDict = null;
            // Blocks until pending finalizers have run, then forces a full collection.
            GC.WaitForPendingFinalizers();
            GC.Collect();

        }
        /// <summary>
        /// Async twin of hanbleFORM_URLENCODED, with the same encoding and the same clearing of the
        /// caller's dictionary.
        /// </summary>
        private async Task hanbleFORM_URLENCODEDAsync(HttpWebRequest httpWebRequest, Dictionary<string, string> myDict)
        {
            string postData = "";
            int i = 0;
            foreach (KeyValuePair<string, string> post in myDict)
            {
                if (i == 0)
                {
                    postData = postData + post.Key + "=" + post.Value;
                }
                else
                {
                    postData = postData + "&" + post.Key + "=" + post.Value;
                }
                i++;

            }
            byte[] byteArray = Encoding.UTF8.GetBytes(postData.ToString());
            httpWebRequest.ContentLength = byteArray.Length;
            Stream newStream = await httpWebRequest.GetRequestStreamAsync();
            await newStream.WriteAsync(byteArray, 0, byteArray.Length);
            newStream.Close();


            myDict.Clear();
            myDict = null;
            GC.WaitForPendingFinalizers();
            GC.Collect();

        }

    }
}

namespace GarvoTra.Impl.Http
{
    using System.Net.Http;
    using System.Net.Http.Headers;

    /// <summary>
    /// Sends one JSON POST with HttpClient, throws HttpRequestException on a non-success status,
    /// and prints the reply body to the console.
    /// </summary>
    public class UserAgentExample
    {
        public async Task send()
        {
            var client = new HttpClient();
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Post,
                RequestUri = new Uri("https://account.example/api/v1/login"),
                Headers =
    {
        { "Accept", "application/json" },
        { "Content-Type", "application/json" },
    },
                Content = new StringContent("{\"email\":\".com\",\"password\":\"xxx\",\"client\":\"\"}")
                {
                    Headers =
        {
            ContentType = new MediaTypeHeaderValue("application/json")
        }
                }
            };
            using (var response = await client.SendAsync(request))
            {
                response.EnsureSuccessStatusCode();
                var body = await response.Content.ReadAsStringAsync();
                Console.WriteLine(body);
            }
        }
    }
}
