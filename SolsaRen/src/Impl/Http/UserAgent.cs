/*
 * Turns a Request into one HTTP exchange through HttpWebRequest and returns a Response. open and
 * openAsync follow the same steps: create the request for the URI, set the method and user agent,
 * add a bearer token or taxpayer credential headers according to TipoDescargaWS, write a JSON or
 * form body for non-GET calls, apply an optional proxy, then hand off to openRaw or openRawAsync.
 * Those read the body as UTF-8 text into a RawResponse and call close in a finally block. The
 * request, response and reader of the current call are kept in fields, so one instance serves one
 * call at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace SolsaRen.src.Impl.Http
{
    public class UserAgent
    {

        /// <summary>
        /// Every open or openAsync call overwrites these fields, and close reads httpWebResponse,
        /// so calls on the same instance must not overlap.
        /// </summary>
        private HttpWebRequest httpWebRequest;
        private HttpWebResponse httpWebResponse;
        private StreamReader streamReader;
        private String mediaType;
        private JsonConverterCollection json;


        public UserAgent()
        {
            httpWebRequest = null;
            httpWebResponse = null;
            streamReader = null;
        }

        /// <summary>
        /// Builds and sends the request synchronously; the returned Response is built from the
        /// status code and body text that openRaw read.
        /// </summary>
        public Response open(Request request)
        {
            // Methods are compared by their enum name; every method other than GET takes the
            // second branch.
            if (request.getMethod().ToString().Equals(Request.HttpMethod.GET.ToString()))
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(request.getURI().AbsoluteUri.ToString());
                httpWebRequest.Method = request.getMethod().ToString();
                httpWebRequest.UserAgent = "CSReporter Desktop";
                // A GET only gets a bearer token for WS_Gateway_CS. The taxpayer credential
                // headers are added only on the POST path.
                if (request.TipoDescargaWS.Equals(Common.Enum.TipoDescargaWS.WS_Gateway_CS))
                {
                    httpWebRequest.Headers["Authorization"] = "Bearer " + request.Token;
                }
            }
            else
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(request.getURI().AbsoluteUri.ToString());
                // The method is fixed to POST here, whatever Request.getMethod returns.
                httpWebRequest.Method = Request.HttpMethod.POST.ToString();
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.UserAgent = "CSReporter Desktop";
                // Only WS_Gateway_CS and WS_Privado add authentication; any other TipoDescargaWS
                // value sends the POST with no Authorization or credential headers.
                if (request.TipoDescargaWS.Equals(Common.Enum.TipoDescargaWS.WS_Gateway_CS))
                {
                    httpWebRequest.Headers["Authorization"] = "Bearer " + request.Token;
                }
                else if (request.TipoDescargaWS.Equals(Common.Enum.TipoDescargaWS.WS_Privado))
                {
                    // The rfc and password headers are added only when the taxpayer RFC is not
                    // blank, so a WS_Privado request without an RFC goes out with no credential
                    // headers.
                    if (!string.IsNullOrWhiteSpace(request.getConsulta().rfcContribuyente))
                    {
                        httpWebRequest.Headers.Add("rfc", request.getConsulta().rfcContribuyente);
                        httpWebRequest.Headers.Add("password", request.getConsulta().password);
                    }
            
                }

                // The body is written to the request stream here, before the response is
                // requested; an unhandled media type throws before any body is written.
                switch (request.getMediaType())
                {
                    case Request.MediaType.JSON:
                        hanbleJSONConsulta(httpWebRequest, request.getConsulta());
                        break;
                    case Request.MediaType.X_WWW_FORM_URLENCODED:
                        handleFormEncoded(httpWebRequest, request.getEntity());
                        break;
                    default:
                        throw new InvalidOperationException("method not handled");
                }
                httpWebRequest.AllowAutoRedirect = true;
                httpWebResponse = null;
            }
            // A proxy is used only when one is given and its IsProxy flag is true; otherwise the
            // request keeps the default proxy that WebRequest assigns.
            if (request.getProxy()!=null)
            {
                if (request.getProxy().IsProxy)
                {
                    httpWebRequest.Proxy = getProxy(request.getProxy().Host,request.getProxy().Port);
                }
            }
            // openRaw has already closed the response by the time Response is built, so only the
            // copied status code and text are carried forward.
            RawResponse response = openRaw(httpWebRequest);
            return new Response(response.getJson(), response.getContenido(), response.getCode());
        }


      

        /// <summary>
        /// Uses the same header, body and proxy rules as open; body writes and response reads are
        /// awaited.
        /// </summary>
        public async Task<Response> openAsync(Request request)
        {
            if (request.getMethod().ToString().Equals(Request.HttpMethod.GET.ToString()))
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(request.getURI().AbsoluteUri.ToString());
                httpWebRequest.Method = request.getMethod().ToString();
                httpWebRequest.UserAgent = "CSReporter Desktop";
                if (request.TipoDescargaWS.Equals(Common.Enum.TipoDescargaWS.WS_Gateway_CS))
                {
                    httpWebRequest.Headers["Authorization"] = "Bearer " + request.Token;
                }
            }
            else
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(request.getURI().AbsoluteUri.ToString());
                httpWebRequest.Method = Request.HttpMethod.POST.ToString();
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.UserAgent = "CSReporter Desktop";
                if (request.TipoDescargaWS.Equals(Common.Enum.TipoDescargaWS.WS_Gateway_CS))
                {
                    httpWebRequest.Headers["Authorization"] = "Bearer " + request.Token;
                }
                else if (request.TipoDescargaWS.Equals(Common.Enum.TipoDescargaWS.WS_Privado))
                {
                    if (!string.IsNullOrWhiteSpace(request.getConsulta().rfcContribuyente))
                    {
                        httpWebRequest.Headers.Add("rfc", request.getConsulta().rfcContribuyente);
                        httpWebRequest.Headers.Add("password", request.getConsulta().password);
                    }
                }

                switch (request.getMediaType())
                {
                    case Request.MediaType.JSON:
                        await hanbleJSONConsultaAsync(httpWebRequest, request.getConsulta());
                        break;
                    case Request.MediaType.X_WWW_FORM_URLENCODED:
                        await handleFormEncodedAsync(httpWebRequest, request.getEntity());
                        break;
                    default:
                        throw new InvalidOperationException("method not handled");
                }
                httpWebRequest.AllowAutoRedirect = true;
                httpWebResponse = null;
            }
            if (request.getProxy() != null)
            {
                if (request.getProxy().IsProxy)
                {
                    httpWebRequest.Proxy = getProxy(request.getProxy().Host, request.getProxy().Port);
                }
            }
            RawResponse response = await openRawAsync(httpWebRequest);
            return new Response(response.getJson(), response.getContenido(), response.getCode());
        }




        private IWebProxy getProxy(string host, int port)
        {
            return new WebProxy(host, port);
        }
        

 

        /// <summary>
        /// Joins the entries as key=value pairs, each followed by '&amp;', without URL-encoding, in
        /// the dictionary's enumeration order; for example a=1 and b=2 give "a=1&amp;b=2&amp;".
        /// </summary>
        private void handleFormEncoded(HttpWebRequest httpWebRequest, Dictionary<String, String> entity)
        {

            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in entity)
            {
                builder.Append(kvp.Key + "=" + kvp.Value + "&");
            }
            byte[] byteArray = Encoding.UTF8.GetBytes(builder.ToString());
            // ContentLength must be set before the request stream is opened, and it is the UTF-8
            // byte count, not the character count; a value of "ñ" counts as two bytes.
            httpWebRequest.ContentLength = byteArray.Length;
            Stream dataStream = httpWebRequest.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);
            dataStream.Close();
        }

        private async Task handleFormEncodedAsync(HttpWebRequest httpWebRequest, Dictionary<String, String> entity)
        {

            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in entity)
            {
                builder.Append(kvp.Key + "=" + kvp.Value + "&");
            }
            byte[] byteArray = Encoding.UTF8.GetBytes(builder.ToString());
            httpWebRequest.ContentLength = byteArray.Length;
            Stream dataStream = await httpWebRequest.GetRequestStreamAsync();
            await dataStream.WriteAsync(byteArray, 0, byteArray.Length);
            dataStream.Close();
        }

        /// <summary>
        /// Serializes the dictionary as a flat JSON object of strings, such as {"a":"1"}. The
        /// length from GetByteCount matches what StreamWriter writes, because its default encoding
        /// is UTF-8 without a byte-order mark.
        /// </summary>
        private void hanbleJSON(HttpWebRequest httpWebRequest, Dictionary<String, String> entity)
        {

            string json = JsonConvert.SerializeObject(entity);
            httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(json);
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(json);
                streamWriter.Flush();
                streamWriter.Close();
            }
        }
        private async Task hanbleJSONAsync(HttpWebRequest httpWebRequest, Dictionary<String, String> entity)
        {

            string json = JsonConvert.SerializeObject(entity);
            httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(json);
            // The request stream is opened synchronously; only the write is awaited.
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                await streamWriter.WriteAsync(json);
                streamWriter.Flush();
                streamWriter.Close();
            }
        }

        /// <summary>
        /// Serializes the whole Consulta with Json.NET's default settings, so the JSON body carries
        /// whatever public members Consulta exposes.
        /// </summary>
        private void hanbleJSONConsulta(HttpWebRequest httpWebRequest, Consulta consulta)
        {

            string json = JsonConvert.SerializeObject(consulta);
            byte[] data = Encoding.UTF8.GetBytes(json);
            httpWebRequest.ContentLength = data.Length;
            Stream dataStream = httpWebRequest.GetRequestStream();
            dataStream.Write(data, 0, data.Length);
            dataStream.Close();
        }

        private async Task hanbleJSONConsultaAsync(HttpWebRequest httpWebRequest, Consulta consulta)
        {
            string json = JsonConvert.SerializeObject(consulta);
            byte[] data = Encoding.UTF8.GetBytes(json);
            httpWebRequest.ContentLength = data.Length;
            // The stream is opened synchronously; only the write is awaited.
            Stream dataStream = httpWebRequest.GetRequestStream();
            await dataStream.WriteAsync(data, 0, data.Length);
            dataStream.Close();
        }

        /// <summary>
        /// Sends the prepared request, reads the whole body as UTF-8 text, and returns it in a
        /// RawResponse with the numeric status and its enum name.
        /// </summary>
        private RawResponse openRaw(HttpWebRequest request)
        {
            RawResponse response = null;
            try
            {
                // GetResponse throws WebException for error statuses such as 404 or 500, so only
                // other statuses reach the lines below; redirects are followed first.
                httpWebResponse = (HttpWebResponse)request.GetResponse();
                int code = (int)httpWebResponse.StatusCode;
                // For HttpStatusCode.OK, code is 200 and mensajeCode is "OK".
                string mensajeCode = httpWebResponse.StatusCode.ToString();

                streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                string responseFromServer = streamReader.ReadToEnd();

                response = new RawResponse(mensajeCode, code, responseFromServer);
            }
            catch (WebException ex)
            {
                // The exception is replaced by a new WebException built from the message alone, so
                // callers do not receive the original Status or Response.
                throw new WebException(ex.Message);
            }
            finally
            {
                // Runs on both success and failure, closing the response once its body has been
                // read into a string.
                close();
            }

            return response;
        }

        private async Task<RawResponse> openRawAsync(HttpWebRequest request)
        {
            RawResponse response;
            try
            {
                // Awaited counterpart of openRaw, with the same status, text and exception
                // handling.
                httpWebResponse = (HttpWebResponse) await request.GetResponseAsync();
                int code = (int) httpWebResponse.StatusCode;
                string mensajeCode = httpWebResponse.StatusCode.ToString();

                streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                string responseFromServer = await streamReader.ReadToEndAsync();

                response = new RawResponse(mensajeCode, code, responseFromServer);
            }
            catch (WebException ex)
            {
                throw new WebException(ex.Message);
            }
            finally
            {
                close();
            }

            return response;
        }



        public JsonConverterCollection getJSONCOnvert()
        {
            return json;
        }


        /// <summary>
        /// Closes only the last response stored in httpWebResponse, which stays assigned
        /// afterwards; an IOException is rethrown carrying only its message.
        /// </summary>
        public void close()
        {
            try
            {
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                }
            }
            catch (IOException ex)
            {
                throw new IOException(ex.Message);
            }
        }
    }
}
