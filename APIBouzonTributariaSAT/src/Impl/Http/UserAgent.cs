using APIBouzonTributariaSAT.src.Models;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace APIBouzonTributariaSAT.src.Impl.Http
{
    /// <summary>
    /// Reply of the service: GSon holds the body and Code the numeric status.
    /// </summary>
    public class Response
    {
        public Response(string gson, string rawResponse, int code)
        {
            GSon = gson;
            RawResponse = rawResponse;
            Code = code;
        }

        public string RawResponse { get; }
        public string GSon { get; }
        public int Code { get; }
    }

    /// <summary>
    /// Sends one request with HttpWebRequest. A POST carries the model as its JSON body; a GET
    /// carries the model's rfc and password as Basic authorization.
    /// </summary>
    public class UserAgent
    {
        private HttpWebRequest _httpWebRequest;
        private HttpWebResponse _httpWebResponse;

        public Response open(RequestDescargaCsfOc request)
        {
            _httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri);
            _httpWebRequest.Method = request.HttpMethod.Method;
            _httpWebRequest.UserAgent = "TalleVex Desktop";
            _httpWebRequest.Accept = request.MediaType == MediaType.TEXT_XML ? "text/xml" : "application/json";
            _httpWebRequest.Headers["cache-control"] = "no-cache";
            _httpWebRequest.AllowAutoRedirect = true;

            ConsultaDescargaCsfOcModel consulta = request.ConsultaDescargaCsfOc;
            if (request.HttpMethod == HttpMethod.Get)
            {
                if (consulta != null)
                {
                    string credenciales = Convert.ToBase64String(Encoding.UTF8.GetBytes(consulta.rfc + ":" + consulta.password));
                    _httpWebRequest.Headers["Authorization"] = "Basic " + credenciales;
                }
            }
            else
            {
                byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(consulta));
                _httpWebRequest.ContentType = "application/json";
                _httpWebRequest.ContentLength = data.Length;
                using (Stream stream = _httpWebRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            return openRaw(_httpWebRequest);
        }

        /// <summary>
        /// Error statuses keep their code and body so the caller can report the service message;
        /// a failure without an answer is rethrown as WebException.
        /// </summary>
        private Response openRaw(HttpWebRequest httpWebRequest)
        {
            _httpWebResponse = null;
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
                using (StreamReader reader = new StreamReader(_httpWebResponse.GetResponseStream(), Encoding.UTF8))
                {
                    return new Response(reader.ReadToEnd(), _httpWebResponse.StatusCode.ToString(), (int)_httpWebResponse.StatusCode);
                }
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
    }
}
