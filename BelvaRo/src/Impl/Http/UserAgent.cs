using System;
using System.Text;
using System.IO;
using System.Net;                // Manejo de Generar la Request Hacia el servidor

namespace BelvaRo.src.Impl.Http
{
    public class UserAgent
    {
        /*
     *  La siguiente clase se encarga de realizar el proceso del Get Request hacia un servidor que
     *  responde con un JSON en el Response.
     *  Instanciamos esta clase y metodo para la realizacion de un Get Request
     */
        private HttpWebRequest _httpWebRequest;
        private HttpWebResponse _httpWebResponse;
        private StreamReader _streamReader;

        /*
         * El constructor contiene todos os campos nulos para su inicialización.
         */
        public UserAgent()
        {
            _httpWebRequest = null;
            _httpWebResponse = null;
            _streamReader = null;
        }

        /*
         *  La siguiente funcion se encarga de manejar su parametro respectivamente 
         *  un Request GET y retorna un objeto Response el cual contendra el JSON
         *  que el servidor envia como respuesta.
         */
        public Response open(Request request)
        {
            /* 
             * Establece los valores necesarios del campo que lo requieren
             * para el request GET.
             */
            if (request.Http == Request.HttpMethod.GET)
            {
                _httpWebRequest = (HttpWebRequest)WebRequest.Create(request.Uri.AbsoluteUri.ToString());
                _httpWebRequest.Method = request.Http.ToString();
                _httpWebRequest.ContentType = "application/json";
                _httpWebRequest.Headers["cache-control"] = "no-cache";
            }
            /*
             * Permite seguir las redirecciones que indique el servidor.
             * 
             * Establecemos igualmente HttpWebResponse en null ya que se usa en el metodo openRaw.
             */
            _httpWebRequest.AllowAutoRedirect = true;
            _httpWebResponse = null;

            /*
             * Delegamos responsabilidad a la funcion siguiente que es la siguiente openRaw
             */
            RawResponse raw_response = this.openRaw(this._httpWebRequest);
            return new Response(raw_response.getJson(), raw_response.getContenido(), raw_response.getCode());
        }

        /*
            Este metodo ejecuta el request recibido y retorna el codigo, la descripcion del estatus
            y el contenido de la respuesta.
         */
        private RawResponse openRaw(HttpWebRequest httpWebRequest)
        {
            /*
             * Objeto raw_response que contendra la respuesta obtenida del servidor.
             */
            RawResponse rawResponse = null;
            try
            {
                try
                {
                    _httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                }
                catch (WebException e)
                {
                    _httpWebResponse = (HttpWebResponse)e.Response;
                    // Without a response (a network failure) the original error is passed on.
                    if (_httpWebResponse == null)
                        throw;
                }

                /* 
                 * Cast del Code Http es un entero.
                 */
                int code = (int)this._httpWebResponse.StatusCode;

                /*
                 * Contiene la descripcion del Code (Status HTTP).
                 */
                string status = this._httpWebResponse.StatusCode.ToString();

                /* 
                 * Manejamos un StreamReader que lee el Response.GetResponseStream del _httpWebResponse
                 * en UTF8.
                 */
                this._streamReader = new StreamReader(this._httpWebResponse.GetResponseStream(), System.Text.Encoding.UTF8);

                /* 
                 * Se le llama al metodo ReadToEnd() que lee todo el contenido del Response
                 * y lo asocia a la variable result
                 */
                var result = this._streamReader.ReadToEnd();

                /*
                 * Se crea la instancia del objeto rawResponse con la informacion del Response.
                 */
                rawResponse = new RawResponse(status, code, result);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                /*
                 * Cerramos la conexion _httpWebResponse.Close().
                 */
                if (_httpWebResponse != null)
                    _httpWebResponse.Close();
            }

            /* 
             * Retornamos la information de todos los parametros del rawReponse, donde contiene todas las propiedades del
             * Response del servidor 
             */
            return rawResponse;

        }
    }
}
