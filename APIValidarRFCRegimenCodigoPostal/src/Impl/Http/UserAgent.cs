/*
 * Sends a Request with HttpWebRequest and turns the reply into a Response. open builds the full
 * URL through handleFormEncoded and adds Basic authentication, headers and an optional proxy. It
 * then hands the prepared request to openRaw, which reads the status and body and closes the
 * reply. Only GET with form encoding is accepted; anything else throws InvalidOperationException
 * before a connection is made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace APIValidarRFCRegimenCodigoPostal.src.Impl.Http
{
    public class UserAgent
    {
        /// <summary>
        /// Set during open and openRaw; each call replaces all three, so they only ever describe
        /// the latest call.
        /// </summary>
        private HttpWebRequest _httpWebRequest;
        private HttpWebResponse _httpWebResponse;
        private StreamReader _streamReader;

        public UserAgent()
        {
            _httpWebRequest = null;
            _httpWebResponse = null;
            _streamReader = null;
        }

        /// <summary>
        /// HTTP error replies that carry a response come back as ordinary Responses, while a
        /// failure with no response surfaces as WebException.
        /// </summary>
        public Response open(Request request)
        {
            String completedURL = null;

            // Autenticación basica
            string credentials = Convert.ToBase64String(
                Encoding.ASCII.GetBytes(request?.Usuario?.getUsuario() + ":" + request?.Usuario?.getPassword()));

            RawResponse rawResponse;

            // When Usuario is null the encoded text is just a colon, so a Basic header is still
            // sent.
            if (request.Http == Request.HttpMethod.GET)
            {
                switch (request.Media)
                {
                    case Request.MediaType.X_WWW_FORM_URLENCODED:
                        {
                            completedURL = handleFormEncoded(request);
                            break;
                        }

                    default:
                        {
                            throw new InvalidOperationException("method not handled");
                        }
                }

                _httpWebRequest = (HttpWebRequest)WebRequest.Create(completedURL);
                _httpWebRequest.Method = request.Http.ToString();
                _httpWebRequest.MediaType = request.Media.ToString();
                _httpWebRequest.PreAuthenticate = true;
                _httpWebRequest.UserAgent = "TalleVex Desktop";

                // Written directly as a header, so it goes out on the first request without
                // waiting for a challenge.
                _httpWebRequest.Headers["Authorization"] = "Basic " + credentials;
                _httpWebRequest.Headers["cache-control"] = "no-cache";
            }
            else
            {
                throw new InvalidOperationException("method not handled");
            }



            // IsProxy is true only when RequestFactory copied a proxy from the parameters;
            // otherwise HttpWebRequest keeps its default proxy.
            if (request.Proxy.IsProxy)
            {
                _httpWebRequest.Proxy = getProxy(request.Proxy.Host, request.Proxy.Port);
            }

            _httpWebRequest.AllowAutoRedirect = true;
            _httpWebResponse = null;
            // _httpWebResponse is cleared first so that openRaw's finally block cannot close a
            // response left over from an earlier call.
            rawResponse = openRaw(_httpWebRequest);
            return new Response(rawResponse.getJson(), rawResponse.getContenido(), rawResponse.getCode());
        }

        /// <summary>
        /// Método para obtener la el proxy desde una hose y un puerto.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        private IWebProxy getProxy(String host, int port)
        {
            return new WebProxy(host, port);
        }

        /// <summary>
        /// Maneja las peticiones con los parametros FORMENCODER para poder crear el URI
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private string handleFormEncoded(Request request)
        {
            // Example: rfc=X1 and nombre="A B" append ?&rfc=X1&nombre=A%20B to the absolute Uri,
            // because every pair is prefixed with &.
            String completedURL = "";

            Dictionary<String, String> parameters = request.parametros;
            StringBuilder urlParameters = new StringBuilder("?");

            // With null parametros the result stays empty; a null value, such as an unset RFC,
            // makes Uri.EscapeDataString throw ArgumentNullException.
            if (parameters != null)
            {
                foreach (KeyValuePair<String, String> item in parameters)
                {
                    urlParameters.Append("&");
                    urlParameters.AppendFormat("{0}={1}", Uri.EscapeDataString(item.Key), Uri.EscapeDataString(item.Value));
                }

                completedURL = request.Uri.AbsoluteUri.ToString() + urlParameters.ToString();
            }
            return completedURL;
        }

        /// <summary>
        /// Abre la peticion y devuelve la respuesta del servicio.
        /// </summary>
        /// <param name="httpWebRequest"></param>
        /// <returns></returns>
        private RawResponse openRaw(HttpWebRequest httpWebRequest)
        {
            RawResponse rawResponse = null;
            int statusCode;
            string textStatusCode;
            string rawJson;

            try
            {
                // GetResponse throws WebException for error statuses such as 422 or 500, which
                // sends those replies to the catch block.
                _httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                statusCode = (int)_httpWebResponse.StatusCode;
                textStatusCode = _httpWebResponse.StatusCode.ToString();

                // The body is decoded as UTF-8 in both branches, whatever charset the reply
                // declares.
                _streamReader = new StreamReader(_httpWebResponse.GetResponseStream(), System.Text.Encoding.UTF8);
                rawJson = _streamReader.ReadToEnd();

                rawResponse = new RawResponse(textStatusCode, statusCode, rawJson);
            }
            catch (WebException ex)
            {
                // A status and body sent with the error (a 422 carries descripcion) are returned
                // like any other response; without one, the new exception carries only the message.
                _httpWebResponse = ex.Response as HttpWebResponse;
                if (_httpWebResponse == null)
                    throw new WebException(ex.Message);
                statusCode = (int)_httpWebResponse.StatusCode;
                textStatusCode = _httpWebResponse.StatusCode.ToString();
                _streamReader = new StreamReader(_httpWebResponse.GetResponseStream(), System.Text.Encoding.UTF8);
                rawJson = _streamReader.ReadToEnd();
                rawResponse = new RawResponse(textStatusCode, statusCode, rawJson);
            }
            finally
            {
                if (_httpWebResponse != null)
                    _httpWebResponse.Close();
            }

            return rawResponse;
        }
    }
}
