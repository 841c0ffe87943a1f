using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Polly;
using Newtonsoft.Json;
using Polly;
using SolsaRen.src.Impl.Http;
using SolsaRen.src.Impl.Utils;
using SolsaRen.src.Model;
using Log = Common.Loggin.LoggerService;

namespace SolsaRen.src.Impl
{
    /// <summary>
    /// Esta clase representa la implementacion de la consulta.
    /// </summary>
    public class ConsultaImpl : IConsulta
    {
        /// <summary>
        /// Represa el setUserAgente de la consulta
        /// </summary>
        private UserAgent userAgent;

        /// <summary>
        /// Representa la fabrica de request
        /// </summary>
        private RequestFactory requestFactory;

        /// <summary>
        /// Representa el folio de la consulta
        /// </summary>
        private string folio;

        /// <summary>
        /// Representa el total de registros nuevos de la consulta.
        /// </summary>
        private readonly int totalRegistrosNuevos = 0;

        /// <summary>
        /// Representa las paginas de la consulta
        /// </summary>
        private int paginas = -1;

        /// <summary>
        /// Representa el total resultados de la consulta
        /// </summary>
        private int totalResultados;

        /// <summary>
        /// Representa los parametros de la consulta
        /// </summary>
        private Parametros parametros;

        /// <summary>
        /// Representa el id de contratacion
        /// </summary>
        private readonly String _idcontratacion;

        /// <summary>
        /// Estatus de la consulta.
        /// </summary>
        private EstadoConsulta status;

        /// <summary>
        /// Estado de la consulta.
        /// </summary>
        private string estado;

        /// <summary>
        /// Representa la cantidad de resultados encontrados.
        /// </summary>
        private int encontrado;

        /// <summary>
        /// Resultado de la autenticacion
        /// </summary>
        private bool _isAutenticado = true;

        /// <summary>
        /// Propiedad privara de política web
        /// </summary>
        private IWebResponsePolicy _webReponsePolicy;

        /// <summary>
        /// Propiedad privara de configuración
        /// </summary>
        private ConfiguracionPolly _configuracionPolly;

        /// <summary>
        /// COntructor
        /// </summary>
        /// <param name="folio"></param>
        /// <param name="userAgent"></param>
        /// <param name="resquestFactory"></param>
        /// <param name="parametros"></param>
        /// <param name="Idcontratacion"></param>
        /// <param name="totalRegistrosNuevos"></param>
        /// <param name="isAutenticado"></param>
        public ConsultaImpl(string folio, UserAgent userAgent, RequestFactory resquestFactory, Parametros parametros, string Idcontratacion = "", int totalRegistrosNuevos = 0, bool isAutenticado = true)
        {
            // Each instance builds its own retry policy and configuration, so retry state is never
            // shared between queries.
            _webReponsePolicy = new WebResponsePolicy();
            _configuracionPolly = new ConfiguracionPolly();
            this.folio = folio;
            // This field is readonly and the constructor is its only assignment. getContabilizar
            // returns this stored value and does not ask the service again.
            this.totalRegistrosNuevos = totalRegistrosNuevos;
            this.userAgent = userAgent;
            this.requestFactory = resquestFactory;
            this.parametros = parametros;
            this._idcontratacion = Idcontratacion;
            this._isAutenticado = isAutenticado;
        }

        /// <summary>
        /// Obtiene el UUID asociado a la consulta.
        /// </summary>
        /// <returns></returns>
        public string getFolio()
        {
            return folio;
        }

        /// <summary>
        /// Obtiene la respuesta del sat con el resumen de la consulta.
        /// </summary>
        /// <returns></returns>
        private Response getResumen()
        {
            var request = requestFactory.newResumenRequest(folio, parametros);
            return userAgent.open(request);
        }

        /// <summary>
        /// Obtiene la respuesta del sat con el resumen de la consulta asincrono.
        /// </summary>
        /// <returns></returns>
        private async Task<Response> getResumenAsync()
        {
            var request = requestFactory.newResumenRequest(folio, parametros);
            return await userAgent.openAsync(request);
        }

        /// <summary>
        /// Obtiene el CFDI a partir de un CFDIMeta.
        /// </summary>
        /// <param name="cfdi"></param>
        /// <returns></returns>
        public string getCFDIXML(CFDIMeta cfdi)
        {
            return getCFDIXML(cfdi.folio);
        }

        /// <summary>
        /// Intenta obtener a partir de folioCFDI el el XML.
        /// </summary>
        /// <param name="folioCFDI"></param>
        /// <returns></returns>
        public string getCFDIXML(string folioCFDI)
        {
            // The query must be finished before any XML is requested. That check alone performs at
            // least one delayed status poll.
            PolicyResult<Response> response = null;
            validarTerminada();

            response = _webReponsePolicy.GetPolicies(_configuracionPolly)
                            .ExecuteAndCapture(() => { return getUserAgent().open(getRequestFactory().newDescargaRequest(this.folio, folioCFDI, this.parametros)); });

            // ExecuteAndCapture does not throw, so the captured exception is rethrown here. After
            // the retries are spent, callers see the last failure.
            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                throw response.FinalException;

            // Any code other than 200 after a successful call is reported as a missing XML for
            // that folio.
            if (response.Result.getCode() != 200)
                throw new Exception("No se encontró el XML para el folio: " + folioCFDI);

            return response.Result.getRawResponse();
        }

        /// <summary>
        /// Intenta obtener a partir de folioCFDI el el XML de forma asincrona.
        /// </summary>
        /// <param name="folioCFDI"></param>
        /// <returns></returns>
        /// <summary>
        /// Looks for the CFDI with the given folio in the result pages of the finished query;
        /// null when no page holds it.
        /// </summary>
        public CFDIMeta getCFDI(string folioCFDI)
        {
            int totalPaginas = getPaginas();
            for (int pagina = 1; pagina <= totalPaginas; pagina++)
            {
                var response = userAgent.open(requestFactory.newResultadosRequest(folio, pagina, parametros));
                foreach (CFDIMeta cfdi in newResultadosList(response))
                {
                    if (String.Equals(cfdi.folio, folioCFDI, StringComparison.OrdinalIgnoreCase))
                        return cfdi;
                }
            }
            return null;
        }

        public async Task<string> getCFDIXMLAsync(string folioCFDI)
        {
            // Unlike the synchronous version, this call is not wrapped in the retry policy.
            await validarTerminadaAsync();
            var response = await getUserAgent().openAsync(getRequestFactory().newDescargaRequest(this.folio, folioCFDI, this.parametros));

            if (response.getCode() != 200)
            {
                throw new Exception("No se encontró el XML para el folio: " + folioCFDI);
            }

            return response.getRawResponse();
        }

        /// <summary>
        /// Obtiene los parametros actuales de la consulta.
        /// </summary>
        /// <returns></returns>
        public Parametros getParametros()
        {
            return parametros;
        }

        /// <summary>
        /// Obtiene los resultados de la consulta desde la página especificada.
        /// </summary>
        /// <param name="pagina"></param>
        /// <returns></returns>
        public List<CFDIMeta> getResultados(int pagina)
        {
            // The order matters: the finished check runs first, so the page checks only run
            // against a query that has ended.
            validarTerminada();
            // Each getPaginas call made here runs validarTerminada again and sends another summary
            // request, so this check adds several delayed status polls.
            validarResultadosSuficientes(pagina);

            var request = requestFactory.newResultadosRequest(folio, pagina, parametros);
            var response = userAgent.open(request);
            // Deserialization errors propagate to the caller after being logged.
            return newResultadosList(response);
        }

        /// <summary>
        /// Obtiene los resultados de la consulta desde la página especificada de forma asincrona.
        /// </summary>
        /// <param name="pagina"></param>
        /// <returns></returns>
        public async Task<List<CFDIMeta>> getResultadosAsync(int pagina)
        {
            await validarTerminadaAsync();
            validarResultadosSuficientes(pagina);

            var request = requestFactory.newResultadosRequest(folio, pagina, parametros);
            var response = this.userAgent.open(request);
            return newResultadosList(response);
        }

        /// <summary>
        /// Genera un resultado para obtener los datos de una respuesta de forma sincrona.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        protected List<CFDIMeta> newResultadosList(Response response)
        {
            List<CFDIMeta> cfdis = new List<CFDIMeta>();
            try
            {
                // A null response and a null JSON body are both turned into the same exception,
                // which the catch below logs and rethrows.
                if (response?.getAsJsonConsulta() == null)
                    throw new Exception("El response del json es nulo");

                Log.LogDebug(response?.getAsJsonConsulta() ?? "");
                cfdis = JsonConvert.DeserializeObject<List<CFDIMeta>>(response.getAsJsonConsulta());
            }
            catch (Exception ex)
            {
                Log.LogError("Error en mapear el json | " + ex.Message);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }

            return cfdis;
        }

        /// <summary>
        /// Obtiene la cantidad de registros que obtiene la consulta.
        /// </summary>
        /// <returns></returns>
        public int getContabilizar()
        {
            // The status is lowercased so that Contains accepts every COMPLETADO variant. For
            // example, COMPLETADO_CON_FALTANTES counts as countable.
            string estatus = getStatus()?.ToLower();

            if (!estatus.Contains("completado"))
                throw new Exception("No se puede contabilizar con el estatus " + estatus);

            return totalRegistrosNuevos;
        }

        /// <summary>
        /// Obtiene la cantidad de registros que obtiene la consulta de manera asincrona.
        /// </summary>
        /// <returns></returns>
        public async Task<int> getContabilizarAsync()
        {
            // The delayed status poll runs before counting, so this method takes at least five
            // seconds even though the count is already stored.
            var estatus = await getStatusAsync();
            estatus = estatus?.ToLower();

            if (!estatus.Contains("completado"))
                throw new Exception("No se puede contabilizar con el estatus " + estatus);

            return totalRegistrosNuevos;
        }

        /// <summary>
        /// Obtiene el IDContratacion de la consulta.
        /// </summary>
        /// <returns></returns>
        public string getIDContratacion()
        {
            return this._idcontratacion;
        }

        /// <summary>
        /// Obtiene el status de la consulta.
        /// </summary>
        /// <returns></returns>
        public String getStatus()
        {
            // Every status check blocks the calling thread for five seconds before the request is
            // sent. Callers such as isCompletado, isFallo, validarTerminada and getContabilizar
            // pay at least this delay on each call.
            Thread.Sleep(new TimeSpan(0, 0, 5));
            PolicyResult<Response> response = null;

            var request = requestFactory.newStatusRequest(folio, parametros);
            response = _webReponsePolicy.GetPolicies(_configuracionPolly)
                            .ExecuteAndCapture(() => { return userAgent.open(request); });

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                throw response.FinalException;

            // A 404 gets its own message with the folio, so an unknown query can be told apart
            // from other server errors.
            if (response.Result.getCode() == 404)
                throw new Exception("El recurso especificado no se ha encontrado " + folio + " " + response.Result.getCode());

            if (response.Result.getCode() != 200)
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." +
                        "Código del servidor: " + response.Result.getCode());

            // The body is deserialized only after a 200 code. Any other code throws before the
            // JSON is touched.
            var jsonResponse = JsonConvert.DeserializeObject<ResponseProgreso>(
                response.Result.getAsJsonConsulta()
            );

            // The REPETIR state is raised as an exception here, so callers never receive it as a
            // returned value from this method.
            if (jsonResponse.estado.ToString().Equals(EstadoConsulta.REPETIR.ToString()))
                throw new Exception("Por el momento no podemos repetir la consulta " + folio);

            // The state is returned as the enum name text, which is what the string comparisons in
            // isFallo and isCompletado rely on.
            estado = jsonResponse.estado.ToString();

            //Cantidad encontrado del web service
            encontrado = jsonResponse.encontrados;

            return estado;
        }

        /// <summary>
        /// Obtiene el status de la consulta de forma asincrona.
        /// </summary>
        /// <returns></returns>
        public async Task<String> getStatusAsync()
        {
            // The async variant waits the same five seconds without blocking the thread, but it
            // skips the retry policy, so a transport failure surfaces on the first attempt.
            await Task.Delay(new TimeSpan(0, 0, 5));

            var request = requestFactory.newStatusRequest(folio, parametros);
            var response = await userAgent.openAsync(request);

            if (response.getCode() == 404)
                throw new Exception("El recurso especificado no se ha encontrado " + folio + " " + response.getCode());

            if (response.getCode() != 200)
                throw new Exception("Ocurrió un error al comunicarse con el servidor de descarga masiva." +
                        "Código del servidor: " + response.getCode());

            var jsonResponse = JsonConvert.DeserializeObject<ResponseProgreso>(
                response.getAsJsonConsulta()
            );

            if (jsonResponse.estado.ToString().Equals(EstadoConsulta.REPETIR.ToString()))
                throw new Exception("Por el momento no podemos repetir la consulta " + folio);

            estado = jsonResponse.estado.ToString();

            //Cantidad encontrado del web service
            encontrado = jsonResponse.encontrados;

            return estado;
        }

        /// <summary>
        /// Obtiene el total de resultados en la respuesta.
        /// </summary>
        /// <returns></returns>
        public int getTotalResultados()
        {
            PolicyResult<Response> response = null;
            validarTerminada();

            var request = requestFactory.newResumenRequest(folio, parametros);
            response = _webReponsePolicy.GetPolicies(_configuracionPolly)
                            .ExecuteAndCapture(() => { return userAgent.open(request); });

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                throw response.FinalException;

            var responseResumen = JsonConvert.DeserializeObject<ResponseResumen>(
                response.Result.getAsJsonConsulta()
            );

            // total is passed through ToString before int.Parse, so it works whether the JSON
            // field arrives as a number or as text. A non-numeric value throws FormatException.
            totalResultados = int.Parse(responseResumen.total.ToString());
            return totalResultados;
        }

        /// <summary>
        /// Obtiene el total de resultados en la respuesta asincrona.
        /// </summary>
        /// <returns></returns>
        public async Task<int> getTotalResultadosAsync()
        {
            await validarTerminadaAsync();

            var request = requestFactory.newResumenRequest(folio, parametros);
            var response = this.userAgent.open(request);
            var responseResumen = JsonConvert.DeserializeObject<ResponseResumen>(
                response.getAsJsonConsulta()
            );

            // This async variant sends its summary request synchronously and without the retry
            // policy.
            totalResultados = int.Parse(responseResumen.total.ToString());
            return totalResultados;
        }

        /// <summary>
        /// Obtiene la cantidad de páginas en la respuesta.
        /// </summary>
        /// <returns></returns>
        public int getPaginas()
        {
            PolicyResult<Response> response = null;
            validarTerminada();

            var request = requestFactory.newResumenRequest(folio, parametros);
            response = _webReponsePolicy.GetPolicies(_configuracionPolly)
                            .ExecuteAndCapture(() => { return userAgent.open(request); });

            if (response.Outcome == OutcomeType.Failure && response.FinalException != null)
                throw response.FinalException;

            var responseResumen = JsonConvert.DeserializeObject<ResponseResumen>(
                response.Result.getAsJsonConsulta()
            );

            // The page count comes from the paginas field of the same summary response that
            // provides total.
            totalResultados = int.Parse(responseResumen.paginas.ToString());
            return totalResultados;
        }

        /// <summary>
        /// Obtiene la cantidad de páginas en la respuesta asincrona.
        /// </summary>
        /// <returns></returns>
        public async Task<int> getPaginasAsync()
        {
            await validarTerminadaAsync();

            var request = requestFactory.newResumenRequest(folio, parametros);
            var response = await userAgent.openAsync(request);
            var responseResumen = JsonConvert.DeserializeObject<ResponseResumen>(
                response.getAsJsonConsulta()
            );

            totalResultados = int.Parse(responseResumen.paginas.ToString());
            return totalResultados;
        }

        /// <summary>
        /// Obtiene si la respuesta contiene más de 0 páginas.
        /// </summary>
        /// <returns></returns>
        public bool hasResultados()
        {
            // Every call sends a fresh summary request, after another finished check.
            return getPaginas() > 0;
        }

        /// <summary>
        /// Obtiene si la respuesta contiene más de 0 páginas de forma asincrona.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> hasResultadosAsync()
        {
            return await getPaginasAsync() > 0;
        }

        /// <summary>
        /// Obtiene si la petición del usuario ha fallado.
        /// </summary>
        /// <returns></returns>
        public bool isFallo()
        {
            // The three failure states are turned into exceptions with user-facing messages. Any
            // other state, including the completed ones, returns false.
            string falloStatus = getStatus();
            switch (falloStatus)
            {
                case "FALLO":
                    throw new Exception("Error general en el Servicio.");

                case "FALLO_AUTENTICACION":
                    throw new Exception("Error en la autenticación." +
                                                "Por favor verifique su RFC y Contraseña(DALROZO).");

                case "FALLO_500_MISMO_HORARIO":
                    throw new Exception("Se obtuvieron más de 500 resultados con la misma fecha y horario (minuto exacto).");

                default:
                    return false;
            }
        }

        /// <summary>
        /// Obtiene si la petición del usuario ha fallado de forma asincrona.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> isFalloAsync()
        {
            string falloStatus = await getStatusAsync();
            switch (falloStatus)
            {
                case "FALLO":
                    throw new Exception("Error general en el Servicio.");

                case "FALLO_AUTENTICACION":
                    throw new Exception("Error en la autenticación." +
                                    "Por favor verifique su RFC y Contraseña(DALROZO).");

                case "FALLO_500_MISMO_HORARIO":
                    throw new Exception("Se obtuvieron más de 500 resultados con la misma fecha y horario (minuto exacto).");

                default:
                    return false;
            }
        }

        /// <summary>
        /// Obtiene si la petición del usuario esta pendiente de repetir.
        /// </summary>
        /// <returns></returns>
        public bool isRepetir()
        {
            // Any status of REPETIR raises an exception inside getStatus before this comparison is
            // reached.
            if (getStatus().Equals(EstadoConsulta.REPETIR.ToString()))
                return true;

            return false;
        }

        /// <summary>
        /// Obtiene si la consulta se ha terminado.
        /// </summary>
        /// <returns></returns>
        public bool isTerminada()
        {
            return isCompletado();
        }

        /// <summary>
        /// Obtiene si la consulta se ha terminado de forma asincrona.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> isTerminadaAsync()
        {
            return await isCompletadoAsync();
        }

        /// <summary>
        /// Obtiene el userAgent de la consulta.
        /// </summary>
        /// <returns></returns>
        protected UserAgent getUserAgent()
        {
            return this.userAgent;
        }

        /// <summary>
        /// Obtiene el requestFactory de la consulta.
        /// </summary>
        /// <returns></returns>
        protected RequestFactory getRequestFactory()
        {
            return this.requestFactory;
        }

        /// <summary>
        /// Obtiene si la consulta se ha completado.
        /// </summary>
        /// <returns></returns>
        public bool isCompletado()
        {
            string completadoStatus = getStatus();
            // Exact matches are checked first, then a Contains catches any other state whose name
            // includes COMPLETADO. If none of them match, isFallo sends a second status request
            // with its own five-second delay. Failure states throw from there instead of counting
            // as finished.
            if (completadoStatus.ToString().Equals(EstadoConsulta.COMPLETADO.ToString()) ||
                    completadoStatus.ToString().Equals(EstadoConsulta.COMPLETADO_CON_FALTANTES.ToString()) ||
                    completadoStatus.ToString().Equals(EstadoConsulta.COMPLETADO_XML_FALTANTES.ToString()) ||
                    completadoStatus.ToString().Equals(EstadoConsulta.COMPLETADO_CON_FALTANTES_XMLS_NO_DISPONIBLES.ToString()) ||
                    completadoStatus.Trim().Contains("COMPLETADO") ||
                    isFallo())
                return true;

            return false;
        }

        /// <summary>
        /// Obtiene si la consulta se ha completado de forma asincrona
        /// </summary>
        /// <returns></returns>
        public async Task<bool> isCompletadoAsync()
        {
            string status = await getStatusAsync();
            // The final isFallo call is synchronous, so this async method still blocks a thread
            // for that extra poll.
            if (status.ToString().Equals(EstadoConsulta.COMPLETADO.ToString()) ||
                    status.ToString().Equals(EstadoConsulta.COMPLETADO_CON_FALTANTES.ToString()) ||
                    status.ToString().Equals(EstadoConsulta.COMPLETADO_XML_FALTANTES.ToString()) ||
                    status.ToString().Equals(EstadoConsulta.COMPLETADO_CON_FALTANTES_XMLS_NO_DISPONIBLES.ToString()) ||
                    status.ToString().Trim().Contains("COMPLETADO") ||
                    isFallo())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Valida si la consulta ya ha terminado.
        /// </summary>
        protected void validarTerminada()
        {
            // Any exception raised while checking the status propagates unchanged, so callers see
            // the failure reason rather than this message.
            if (!isTerminada())
                throw new Exception("La consulta no ha terminado.");
        }

        /// <summary>
        /// Valida si la consulta ya ha terminado de forma asincrona.
        /// </summary>
        /// <returns></returns>
        protected async Task validarTerminadaAsync()
        {
            if (! await isTerminadaAsync())
                throw new Exception("La consulta no ha terminado.");
        }

        /// <summary>
        /// Valida si la consulta tiene resultados que mostrar en esta página.
        /// </summary>
        /// <param name="pagina"></param>
        protected void validarResultadosSuficientes(int pagina)
        {
            // The page is compared with >, so the page count itself is accepted. For example, with
            // 3 pages, page 3 passes and page 4 throws.
            if (!hasResultados() || pagina > getPaginas())
                throw new Exception("No existen suficientes resultados para mostrar, total páginas: " + getPaginas());
        }

        /// <summary>
        /// Valida si la consulta tiene resultados que mostrar en esta página de forma asincrona.
        /// </summary>
        /// <param name="pagina"></param>
        /// <returns></returns>
        protected async Task validarResultadosSuficientesAsync(int pagina)
        {
            // The second remote call is skipped when there are no results, because hasError is
            // already true.
            bool hasError = !await hasResultadosAsync();
            if (!hasError)
                hasError = (pagina > await getPaginasAsync());
            if (hasError)
                throw new Exception("No existen suficientes resultados para mostrar, total páginas: " + getPaginas());
        }

        /// <summary>
        /// Obtiene el estado de la consulta.
        /// </summary>
        /// <returns></returns>
        public string getEstado()
        {
            return this.estado;
        }

        /// <summary>
        /// Obtiene la cantidad de resultados encontrados.
        /// </summary>
        /// <returns></returns>
        public int getEncontrado()
        {
            return this.encontrado;
        }

        /// <summary>
        /// Obtiene si la consulta fue autenticada.
        /// </summary>
        /// <returns></returns>
        public bool getIsAutenticado()
        {
            return _isAutenticado;
        }

        /// <summary>
        /// Return el enlace para descargar el Zip
        /// </summary>
        /// <returns></returns>
        public string getPathZip()
        {
            // Only the download URI is built here and no request is sent for the zip. The query
            // must still be finished.
            string urlPath = "";
            validarTerminada();

            var request = requestFactory.newDescargaZipRequest(folio, parametros);
            urlPath = request.getURI().AbsoluteUri;

            return urlPath;
        }
    }    
}
