/*
 * Queries a SOAP status service for each invoice record read from the database and saves the
 * status it returns, with many requests running at once. Each public run method sets the search
 * origin on the shared search parameters and loads the records from one of three list services.
 * For every record it starts a task that waits on a semaphore, builds the "?re=&rr=&tt=&id="
 * expression, wraps it in a SOAP envelope, posts it through PostSOAPRequestAsync and stores the
 * result with StatusSATService. The three methods that take a concurrency limit also tally
 * Vigente, Cancelado and other statuses and save those tallies in the configuration. The
 * semaphore, progress counter, stopwatch and cancellation source are instance fields, so
 * overlapping runs on one instance would share and replace them.
 */
using AccesoDatos.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using System.Net;
using System.Net.Http;
using Negocio.src.Servicio.ConfiguracionData;
using Negocio.src.Contratos.ConfiguracionData;

using Negocio.src.Contratos.Listados;
using Negocio.src.Contratos;
using ConsultaEstatusCFDI;
using ConsultaEstatusCFDI.Impl.Utils;
using ConsultaEstatusCFDI.Impl;
using System.Xml;
using Negocio.src.Servicio.StatusSAT;
using System.Text;

namespace Negocio.src.Servicio.VerificarEstatusAutomatica
{
    /// <summary>
    /// Holds the list services and the status-query helpers; every run method below repeats the
    /// same load, throttle, query and save pipeline.
    /// </summary>
    public class VerificarEstatusAutomatico
    {
        #region VARIABLES y PROPIEDADES

        /// <summary>
        /// One connection serves the three list services, every StatusSATService the tasks create,
        /// and every save call, so it must stay open for the whole run.
        /// </summary>
        private readonly System.Data.IDbConnection _connection;
        /// <summary>
        /// Supplied by the caller; each run overwrites its TipoProcedencia before querying, so the
        /// filter fields the caller set are kept and only the origin changes.
        /// </summary>
        private ParametrosBusquedaSQL _parametrosBusquedaSQL;
        private readonly IConfiguracionService _configuracionService;


        /// <summary>
        /// Interfaz para ejutar los distintos metodos de CFDITODOS
        /// </summary>
        private ICFDITodosService _CFDITodoslService;
        /// <summary>
        /// Interfaz para ejecutar los distintos metodos de CFDISAT
        /// </summary>
        private ICFDISATService _CFDISATService;
        /// <summary>
        /// Interfaz para ejecutar los distintos metodos de CFDILOCAL
        /// </summary>
        private ICFDILocalService _CFDILocalService;

        /// <summary>
        /// Passed to every save call; the counting methods also write their totals into its
        /// VerificarEstatusAutomatico section and persist it through _configuracionService.
        /// </summary>
        Common.src.Model.Configuraciones.Configuracion? _configuracion;

        /// <summary>
        /// Created anew at the start of each run with that run's limit; the tasks read the field
        /// rather than a local copy, so starting a second run on the same instance would make
        /// earlier tasks release the new semaphore.
        /// </summary>
        private SemaphoreSlim _semaphore;

        /// <summary>
        /// Its token goes to every request and save; no method in this class calls Cancel on it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

       
        /// <summary>
        /// The status service endpoint, from the status client's setting. Both the connection limit
        /// and every request use this one address.
        /// </summary>
        private readonly string urlSoap = ConfiguracionWS.Url;
        /// <summary>
        /// Propiedad que contiene el total de los no encontrados
        /// </summary>
        public int TotalNoEncontrado { get; set; } = 0;
        /// <summary>
        /// Propiedad que contiene el total de los vigentes
        /// </summary>
        public int TotalVigentes { get; set; } = 0;
        /// <summary>
        /// Like the two totals above, this changes only through its add helper; the run methods
        /// keep local counts and write them to the configuration instead.
        /// </summary>
        public int TotalCancelados { get; set; } = 0;
        /// <summary>
        /// Progress counter shared by all tasks and all runs on the instance. It starts at 1 and is
        /// never reset, so a second run keeps counting from where the first stopped. Log lines read
        /// it without synchronization, so two records can show the same number.
        /// </summary>
        private int _count = 1;
        /// <summary>
        /// Written only by verificarEstatusConcurrenteLocal; the other run methods use a local
        /// StatusSATService in each task.
        /// </summary>
        private StatusSATService? _statusSATService = null;

        /// <summary>
        /// Started by each run and never reset, so on a reused instance Elapsed adds up over all
        /// runs.
        /// </summary>
        private System.Diagnostics.Stopwatch? _stopWatch = null;



        #endregion

        #region CONSTRUCTORES

        /// <summary>
        /// Constructor
        /// 
        /// 
        /// En este clase se instancian todos los servicios de acuerdo al tipo de origen requerido
        /// 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="parametrosBusquedaSQL"></param>
        /// <param name="configuracionService"></param>
        public VerificarEstatusAutomatico(System.Data.IDbConnection connection, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IConfiguracionService? configuracionService = null)
        {
            _connection = connection;
            // A caller can inject the configuration service; otherwise a default
            // ConfiguracionService persists the totals.
            _configuracionService = configuracionService ?? new ConfiguracionService();
            // The three list services share the same connection and configuration and differ only
            // in which origin they list: all, SAT or local.
            _CFDITodoslService = new CFDITodosService(connection, configuracion);
            _CFDISATService = new CFDISATService(_connection, configuracion);
            _CFDILocalService = new CFDILocalService(_connection, configuracion);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            _configuracion = configuracion;
            _cancellationTokenSource = new CancellationTokenSource();
            // Created here and only started or stopped afterwards; see the note on _stopWatch
            // about reuse.
            _stopWatch = new System.Diagnostics.Stopwatch();
        }





        /// <summary>
        /// Checks every record from the "all" list with a fixed limit of 1000 concurrent requests.
        /// It saves each status but does not tally or persist totals. The tipoProcedencia argument
        /// is not read; the origin is always LISTADO_TODOS.
        /// </summary>
        public async Task verificarEstatusEnParallelo(String tipoProcedencia)
        {
            _stopWatch.Start();

            // Applies the same 1000 to the connection limit for the service address, so the pool
            // size matches the semaphore.
            SetMaxConcurrency(urlSoap, 1000);

            _semaphore = new SemaphoreSlim(1000);

            _parametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;

            Task? tareas = null;
            try
            {
               

                _parametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;

                // Loads every matching record in one call; a null result skips the loop and goes
                // straight to timing.
                IEnumerable<CFDITodosModel>? collection = await _CFDITodoslService.getAllWhereAsync(_parametrosBusquedaSQL);

                ParametrosConsultaModel parametros = new ParametrosConsultaModel();

                var cancellationToken = _cancellationTokenSource.Token;

                if (collection != null)
                {
                    // Count() may enumerate the collection once more before the foreach does,
                    // depending on what getAllWhereAsync returns.
                    int totalCollection = collection.Count();

                    List<Task> tasks = new List<Task>();

                    foreach (var sat in collection)
                    {
                        // This poll only slows the producer. Task.Run starts each task
                        // asynchronously, so several tasks can be queued before CurrentCount
                        // drops. The WaitAsync inside each task is what caps the number of
                        // requests in flight at 1000.
                        while (_semaphore.CurrentCount == 0)
                        {
                            await Task.Delay(1000);
                        }

                        // The lambda captures the loop variable sat; C# foreach gives a fresh
                        // variable per iteration, so each task sees its own record.
                        tasks.Add(Task.Run(async () =>
                        {
                            await _semaphore.WaitAsync();

                            try
                            {
                                ///mandar a llamar al método
                                StatusSATService statusSATService = new StatusSATService(_connection);

                                // PostSOAPRequestAsync catches its own errors and then returns a
                                // fresh MetaStatus instead of null. A failed request therefore
                                // reaches the save with that object's default values.
                                MetaStatus? meta = await PostSOAPRequestAsync(sat.RFCEmisor, sat.RFCReceptor, sat.UUID, sat.Total.ToString(), cancellationToken);

                                // The save runs after the reply and before the semaphore is
                                // released, so the slot covers both the web request and the
                                // database write.
                                await statusSATService.saveTodosAsyncConcurrencia(_connection, sat.UUID, meta.Estado, meta.IsCancelable, meta.EstatusCancelacion, _configuracion, cancellationToken);

                                LoggerService.LogInfo($" El comprobante con el UUID {sat.UUID} esta {meta.Estado} | Total: {_count} - {totalCollection}");
                            }
                            catch (Exception ex)
                            {
                                LoggerService.LogError($"Error en consultar el uuid {sat.UUID}  Total: {totalCollection} - {_count} | {ex.Message}");
                            }
                            finally
                            {
                                // Released in finally so a failed record still frees its slot;
                                // otherwise the producer loop above would eventually poll forever.
                                _semaphore.Release();
                            }

                            // Counted after the release, whether the record succeeded or failed;
                            // Interlocked keeps concurrent increments from being lost.
                            Interlocked.Increment(ref _count);

                            // Checked only once the record is finished; it adds a console line,
                            // since the task ends here in either case.
                            if (cancellationToken.IsCancellationRequested)
                            {
                                Console.WriteLine("Metodo cancelado");
                                return;
                            }
                        }));
                    }

                    // Every per-record exception is caught inside its task, so the combined task
                    // normally completes. The catch below handles the remaining failures.
                    tareas = Task.WhenAll(tasks.ToArray());

                    await tareas;


                }
            }
            catch (Exception ex)
            {
                // await rethrows only the first inner exception, so the method reads
                // tareas.Exception to log each one. If the failure happened before tareas was
                // assigned, for example while loading records, nothing is logged here.
                if (tareas?.Exception?.InnerExceptions != null && tareas.Exception.InnerExceptions.Any())
                {
                    foreach (var innerEx in tareas.Exception.InnerExceptions)
                    {
                        LoggerService.LogError("Error al consultar los estatus de todos los comprobantes ante el SAT | Consulta Estatus | " + innerEx.Message);
                    }
                }
            }


            // Timing is logged for normal and failed runs alike, because this code follows the
            // catch rather than sitting inside the try.
            _stopWatch.Stop();
            var time = _stopWatch.Elapsed;
            LoggerService.LogInfo($"En parallelo tiempo: {time.Hours} horas {time.Minutes} minutos {time.Seconds} segundos {time.Milliseconds} ms");
        }


        /// <summary>
        /// Same pipeline as verificarEstatusEnParallelo with a limit of 100 and a 500 ms poll. It
        /// skips the save when there is no reply object and does not log the elapsed time it
        /// measures.
        /// </summary>
        public async Task verificarEstatusConcurrenteParallelo(String tipoProcedencia)
        {
            _stopWatch.Start();

            SetMaxConcurrency(urlSoap, 100);

            _semaphore = new SemaphoreSlim(100);

            _parametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;

            Task? tareas = null;
            try
            {
                

                _parametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;

                IEnumerable<CFDITodosModel>? collection = await _CFDITodoslService.getAllWhereAsync(_parametrosBusquedaSQL);

                ParametrosConsultaModel parametros = new ParametrosConsultaModel();

               // One token is shared by every task of this run and comes from the instance-wide
               // source.
               var cancellationToken = _cancellationTokenSource.Token;
                if (collection != null)
                {

                    int totalCollection = collection.Count();

                    List<Task> tasks = new List<Task>();

                    ParallelOptions parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = 20 };

                    foreach (var sat in collection)
                    {
                        while (_semaphore.CurrentCount == 0)
                        {
                            await Task.Delay(500);
                        }

                        tasks.Add(Task.Run(async () =>
                        {
                            await _semaphore.WaitAsync();

                            try
                            {
                                StatusSATService statusSATService = new StatusSATService(_connection);

                                MetaStatus? meta = null;

                                // Guards against null entries in the collection; with a null
                                // record, meta stays null and the save is skipped.
                                if (sat != null)
                                {
                                    meta = await PostSOAPRequestAsync(sat.RFCEmisor, sat.RFCReceptor, sat.UUID, sat.Total.ToString(), cancellationToken);
                                }

                                // A MetaStatus that is not null but came from a caught failure
                                // still passes this check and is saved.
                                if (meta != null)
                                {
                                    await statusSATService.saveTodosAsyncConcurrencia(_connection, sat.UUID, meta.Estado, meta.IsCancelable, meta.EstatusCancelacion, _configuracion, cancellationToken);

                                    LoggerService.LogInfo($" El comprobante con el UUID {sat.UUID} esta {meta.Estado} | Total: {_count} - {totalCollection} | Thread FOREACH = {Thread.CurrentThread.ManagedThreadId}");
                                }
                            }
                            catch (Exception ex)
                            {
                                LoggerService.LogError($"Error en consultar el uuid {sat.UUID}  Total: {_count} - {totalCollection} | {ex.Message}");
                            }
                            finally
                            {
                                _semaphore.Release();
                            }

                            Interlocked.Increment(ref _count);

                            if (cancellationToken.IsCancellationRequested)
                            {
                                Console.WriteLine("Metodo cancelado");
                                return;
                            }
                        }));
                    }


                    tareas = Task.WhenAll(tasks.ToArray());

                    await tareas;


                }
            }
            catch (Exception ex)
            {
                if (tareas?.Exception?.InnerExceptions != null && tareas.Exception.InnerExceptions.Any())
                {
                    foreach (var innerEx in tareas.Exception.InnerExceptions)
                    {
                        LoggerService.LogError("Error al consultar los estatus de todos los comprobantes ante el Web Service de SAT | Consulta Estatus | " + innerEx.Message);
                    }
                }
            }


            // Elapsed is read but not logged or stored in this method.
            _stopWatch.Stop();
            var time = _stopWatch.Elapsed;
        }







        /// <summary>
        /// Metodo privado para modificar el número máximo de peticiones paralelas que realiza C#
        /// </summary>
        /// <param name="url"></param>
        /// <param name="maxConcurrentRequest"></param>
        void SetMaxConcurrency(string url, int maxConcurrentRequest)
        {
            // Sets the connection limit of the ServicePoint registered for this URI; each run
            // calls it again with its own limit, so the most recent call wins.
            ServicePointManager
                 .FindServicePoint(new Uri(url))
                 .ConnectionLimit = maxConcurrentRequest;
        }



        



        /// <summary>
        /// Metodo asincrono que consulta el estatus de un comprobante ante el Web Service de SAT
        /// </summary>
        /// <param name="emisor"></param>
        /// <param name="receptor"></param>
        /// <param name="uuid"></param>
        /// <param name="total"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<MetaStatus?> PostSOAPRequestAsync(string emisor, string receptor, string uuid, string total, CancellationToken cancellationToken)
        {
            // A new client is created and disposed for every record, so no connection pool is
            // shared between calls through this instance.
            using var _httpClient = new HttpClient();
            // Disables the client's default 100-second timeout, so a slow reply never times out on
            // the client side. The cancellation token is not passed to SendAsync either.
            _httpClient.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
            _httpClient.DefaultRequestHeaders.Accept.Clear();
            _httpClient.DefaultRequestHeaders.Add("Keep-Alive", "36000");
            // Starts as an empty object rather than null. Any exception caught below therefore
            // returns this default instance, and the null checks in the callers do not catch
            // failed requests.
            MetaStatus? metadataEstatus = new MetaStatus();
            try
            {

 
                // The ArgumentNullException thrown for a missing RFC, total or UUID is raised
                // inside this try. It ends up in the general catch and is logged like any other
                // request error.
                var cadena = createCadena(emisor, receptor, uuid, total);

                var xml = CreateSoapEnvelope(cadena);

                // Every request goes to the same urlSoap address whose connection limit
                // SetMaxConcurrency adjusts.
                var request = new HttpRequestMessage(HttpMethod.Post, urlSoap);

                // text/xml with UTF-8 is the SOAP 1.1 content type that matches the envelope
                // namespace used in CreateSoapEnvelope.
                var content = new StringContent(xml.OuterXml, Encoding.UTF8, "text/xml");

                request.Headers.Accept.Clear();

                // SOAP 1.1 routes the call by this header; it names the Consulta operation that
                // the envelope body invokes.
                request.Headers.Add("SOAPAction", "http://tempuri.org/IConsultaCFDIService/Consulta");

                request.Content = content;

                if (request != null)
                {
                    // ResponseHeadersRead returns once the headers arrive, and the body is read on
                    // the next step. The status code is not checked, so any body, including a SOAP
                    // fault, is passed to DeserializeData.
                    using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);

                    if (response != null)
                    {
                        string responseSoap = await response.Content.ReadAsStringAsync();

                        if (responseSoap != null)
                        {
                            DeserializarXML deserializarXML = new DeserializarXML();

                            // Whatever DeserializeData returns replaces the default object, so a
                            // null from it reaches the caller as null.
                            metadataEstatus = deserializarXML.DeserializeData(responseSoap);
                        }
                    }
                }

            }
            catch (HttpRequestException e)
            {
                LoggerService.LogError("Error en consulta estatus al Web Service de SAT | HttpRequestException |  Error: " + e.Message);
            }
            catch (OperationCanceledException exTimeOut)
            {
                LoggerService.LogError("Error en consulta estatus al Web Service de SAT | OperationCanceledException |  Error: " + exTimeOut.Message);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en consulta estatus al Web Service de SAT |  Error: " + ex.Message);
            }

            // There is a single return point for success and every caught error; exceptions
            // outside the three catch types cannot occur because the last catch handles Exception.
            return metadataEstatus;
        }




        /// <summary>
        /// Adds i, 1 by default, to TotalCancelados; the two helpers below do the same for their
        /// totals. All three use plain +=.
        /// </summary>
        private void addIsCancelado(int i = 1)
        {
            TotalCancelados += i;
        }


        private void addIsVigente(int i = 1)
        {
            TotalVigentes += i;
        }


        private void addIsNoEncontrado(int i = 1)
        {
            TotalNoEncontrado += i;
        }

        /// <summary>
        /// Builds the expression the service expects, in the fixed order emisor, receptor, total,
        /// UUID. For example, emisor AAA010101AAA, receptor BBB010101BBB, total "$1,234.50" and
        /// uuid "ab12…" give "?re=AAA010101AAA&amp;rr=BBB010101BBB&amp;tt=1234.50&amp;id=AB12…".
        /// Each helper throws if its value is null or empty.
        /// </summary>
        private string createCadena(string emisor, string receptor, string uuid, string total)
        {
            string cadena = "";

            cadena = getQuerySendRFCEmsior(emisor) + getQuerySendRFCReceptor(receptor) + getQuerySendTotal(total) + getQuerySendUUID(uuid);

            return cadena;
        }


        /// <summary>
        /// The expression carries raw &amp; separators, which are invalid as bare XML text. The
        /// CDATA section keeps them literal. A value containing "]]&gt;" would close the section
        /// early and make LoadXml throw, which PostSOAPRequestAsync catches.
        /// </summary>
        private static XmlDocument CreateSoapEnvelope(string cadena)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();

            soapEnvelopeDocument.LoadXml(
            "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:tem=\"http://tempuri.org/\">" +
                "<soapenv:Header/>" +
                "<soapenv:Body>" +
                    "<tem:Consulta>" +
                        "<tem:expresionImpresa><![CDATA["+ cadena + "]]></tem:expresionImpresa> " +
                    "</tem:Consulta>" +
                "</soapenv:Body>" +
            "</soapenv:Envelope>");

            return soapEnvelopeDocument;
        }


        /// <exception cref="ArgumentNullException"></exception>
        private string getQuerySendRFCEmsior(string rfcEmisor)
        {
            // A null or empty RFC stops the whole expression from being built, so that record gets
            // no request.
            if (string.IsNullOrEmpty(rfcEmisor))
            {
                throw new ArgumentNullException("El rfc del Emsior es requerido");
            }

            // The RFC passes through UtilsParametro.remplaceAmpersom before it is placed in the
            // query.
            string queryRFCEmsior = "?re=" + UtilsParametro.remplaceAmpersom(rfcEmisor);

            return queryRFCEmsior;
        }



        /// <exception cref="ArgumentNullException"></exception>
        private string getQuerySendRFCReceptor(string rfcReceptor)
        {
            if (string.IsNullOrEmpty(rfcReceptor))
            {
                throw new ArgumentNullException("El rfc del Emsior es requerido");
            }
            // The receptor helper uses "&rr=" as its prefix, since the emisor part always comes
            // first and supplies the "?".
            string queryRFCReceptor = "&rr=" + UtilsParametro.remplaceAmpersom(rfcReceptor);

            return queryRFCReceptor;
        }


        /// <exception cref="ArgumentNullException"></exception>
        private string getQuerySendTotal(string total)
        {
            if (string.IsNullOrEmpty(total))
            {
                throw new ArgumentNullException("El total de la factura es requerido");
            }

            // Strips currency signs and thousands separators from the text form of the total:
            // "$1,234.50" becomes "1234.50". The text comes from Total.ToString(), so its format
            // follows the current culture.
            total = total.Replace("$", "").Replace(",", "").Replace("¤", "").Replace("£", "");

            string queryTotal = "&tt=" + total;

            return queryTotal;
        }

        /// <exception cref="ArgumentNullException"></exception>
        private string getQuerySendUUID(string uuid)
        {
            if (string.IsNullOrEmpty(uuid))
            {
                throw new ArgumentNullException("El uuid de la factura es requerido");
            }

            // The UUID is sent in upper case whatever case the database stores.
            string queryTotal = "&id=" + uuid.ToUpper();

            return queryTotal;
        }






        /// <summary>
        /// Metodo asincrono el cuál verifica el estatus de todos los comprobantes del SAT
        /// </summary>
        /// <param name="maxCurrencia"></param>
        /// <returns></returns>
        public async Task verificarEstatusConcurrenteTodos(int maxCurrencia)
        {
            // The tallies are locals captured by the task lambdas; Interlocked keeps the
            // concurrent increments exact.
            int totalVigentes = 0;
            int totalCancelados = 0;
            int totalNoEncontrados = 0;

            _stopWatch.Start();

            SetMaxConcurrency(urlSoap, maxCurrencia);

            // maxCurrencia must be at least 1. SemaphoreSlim rejects a negative count, and with 0
            // the poll loop below would never exit.
            _semaphore = new SemaphoreSlim(maxCurrencia);

            Task? tareas = null;


            try
            {
                _parametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;

                IEnumerable<CFDITodosModel>? collection = await _CFDITodoslService.getAllWhereAsync(_parametrosBusquedaSQL);

                var cancellationToken = _cancellationTokenSource.Token;

                if (collection != null)
                {
                    int totalCollection = collection.Count();

                    List<Task> tasks = new List<Task>();

                    foreach (var sat in collection)
                    {
                        // The same producer-side poll as in the other runs; WaitAsync below is the
                        // actual cap.
                        while (_semaphore.CurrentCount == 0)
                        {
                            await Task.Delay(1000);
                        }

                        tasks.Add(Task.Run(async () =>
                        {
                            await _semaphore.WaitAsync();

                            try
                            {
                                StatusSATService statusSATService = new StatusSATService(_connection);

                                MetaStatus meta = await PostSOAPRequestAsync(sat.RFCEmisor, sat.RFCReceptor, sat.UUID, sat.Total.ToString(), cancellationToken);


                                // This check does not screen out failed requests, because
                                // PostSOAPRequestAsync returns a default MetaStatus after an
                                // error; such records are saved and tallied by whatever Estado
                                // they carry.
                                if(meta != null)
                                {
                                    ///Agregar el codigo de lo que se realizará despues de poder consumir el webservice 

                                    await statusSATService.saveTodosAsyncConcurrencia(_connection, sat.UUID, meta.Estado, meta.IsCancelable, meta.EstatusCancelacion, _configuracion, cancellationToken);

                                    LoggerService.LogInfo($" El comprobante con el UUID {sat.UUID} esta {meta.Estado} | Total: {_count} - {totalCollection}");

                                    // Exact, case-sensitive match. Any Estado other than "Vigente"
                                    // or "Cancelado", including an empty one, counts as not found.
                                    // For example, replies Vigente, Cancelado and "No Encontrado"
                                    // give 1, 1 and 1.
                                    if (meta.Estado == "Vigente")
                                    {
                                        Interlocked.Increment(ref totalVigentes);
                                    }
                                    else if (meta.Estado == "Cancelado")
                                    {
                                        Interlocked.Increment(ref totalCancelados);
                                    }
                                    else
                                    {
                                        Interlocked.Increment(ref totalNoEncontrados);
                                    }
                                }
                                
                            }
                            catch (Exception ex)
                            {
                                // An exception from the save lands here after the request
                                // succeeded, so that record is left out of all three tallies.
                                LoggerService.LogError($" Error en consultar el uuid {sat.UUID}  Total: {totalCollection} - {_count} | {ex.Message}");
                            }
                            finally
                            {
                                _semaphore.Release();
                            }

                            ///Le sumamos uno al count
                            Interlocked.Increment(ref _count);

                            if (cancellationToken.IsCancellationRequested)
                            {
                                LoggerService.LogError($" Operación cancelada");
                                return;
                            }

                        }));
                    }

                    // The tasks catch their own errors, so awaiting this normally finishes without
                    // throwing.
                    tareas = Task.WhenAll(tasks.ToArray());

                    await tareas;
                }
            }
            catch (Exception ex)
            {
                // A null tareas means the failure came before any task existed, usually while
                // loading records. The method stops the clock and returns without saving totals.
                if (tareas == null)
                {
                    _stopWatch.Stop();
                    LoggerService.LogError($" Error al consultar los estatus de todos los comprobantes ante el SAT | Consulta Estatus | " + ex.Message);
                    return;
                }

                // Logs each task fault separately, because await surfaced only the first one.
                if (tareas?.Exception?.InnerExceptions != null && tareas.Exception.InnerExceptions.Any())
                {
                    foreach (var innerEx in tareas.Exception.InnerExceptions)
                    {
                        LoggerService.LogError($" Error al consultar los estatus de todos los comprobantes ante el SAT | Consulta Estatus | " + innerEx.Message);
                    }
                }
            }

            // Reached after normal completion and after task faults, but not after the early
            // return above.
            _stopWatch.Stop();

            // The totals are written to the settings once the invoices have been read, so a run
            // with failed invoices saves partial counts.
            _configuracion.VerificarEstatusAutomatico.TotalVigente = totalVigentes.ToString();
            // Stored as text in the configuration model.
            _configuracion.VerificarEstatusAutomatico.TotalCancelado = totalCancelados.ToString();
            _configuracion.VerificarEstatusAutomatico.TotalNoEncontrado = totalNoEncontrados.ToString();
            

            // Persists the whole configuration object, not only these three fields.
            _configuracionService.save(_configuracion);

            var time = _stopWatch.Elapsed;

            // These counts can add up to less than the record count, since records whose save
            // threw are not tallied.
            LoggerService.LogInfo($" Se encontraron un total de : {totalVigentes} vigentes | {totalCancelados} cancelados | {totalNoEncontrados} no encontrados");
            LoggerService.LogInfo($" Tiempo: {time.Hours} horas {time.Minutes} minutos {time.Seconds} segundos {time.Milliseconds} ms");
        }




        /// <summary>
        /// Método que realiza la consulta de los comprobantes del SAT a la BD 
        /// </summary>
        /// <param name="maxCurrencia"></param>
        /// <returns></returns>
        public async Task verificarEstatusConcurrenteSAT(int maxCurrencia)
        {
            // Same flow as verificarEstatusConcurrenteTodos but over the SAT list. The timer
            // starts before the locals are set up, which makes no difference to the measurement.
            _stopWatch.Start();

            int totalVigentes = 0;
            int totalCancelados = 0;
            int totalNoEncontrados = 0;

            SetMaxConcurrency(urlSoap, maxCurrencia);

            _semaphore = new SemaphoreSlim(maxCurrencia);

            Task? tareas = null;

            

            try
            {
                // Sets the origin to LISTADO_SAT so the shared parameters select the SAT records
                // before the query.
                _parametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_SAT;

                // Returns CFDISatModel items. Each one supplies the same RFCEmisor, RFCReceptor,
                // UUID and Total fields the other runs read.
                IEnumerable<CFDISatModel>? collection = await _CFDISATService.getAllWhereAsync(_parametrosBusquedaSQL);

                var cancellationToken = _cancellationTokenSource.Token;

                if (collection != null)
                {
                    int totalCollection = collection.Count();

                    List<Task> tasks = new List<Task>();

                    foreach(var sat in collection)
                    {
                        while (_semaphore.CurrentCount == 0)
                        {
                            await Task.Delay(1000);
                        }

                        tasks.Add(Task.Run(async () =>
                        {
                            await _semaphore.WaitAsync();

                            try
                            {
                                StatusSATService statusSATService = new StatusSATService(_connection);

                                // The status is saved with the same saveTodosAsyncConcurrencia
                                // call the other runs use, whatever list the record came from.
                                MetaStatus meta = await PostSOAPRequestAsync(sat.RFCEmisor, sat.RFCReceptor, sat.UUID, sat.Total.ToString(), cancellationToken);

                                if (meta != null)
                                {
                                    ///Agregar el codigo de lo que se realizará despues de poder consumir el webservice 

                                    await statusSATService.saveTodosAsyncConcurrencia(_connection, sat.UUID, meta.Estado, meta.IsCancelable, meta.EstatusCancelacion, _configuracion, cancellationToken);


                                    // Here the tally comes before the log line. Order does not
                                    // matter, because both only run after the save succeeds.
                                    if (meta.Estado == "Vigente")
                                    {
                                        Interlocked.Increment(ref totalVigentes);
                                    }
                                    else if (meta.Estado == "Cancelado")
                                    {
                                        Interlocked.Increment(ref totalCancelados);
                                    }
                                    else
                                    {
                                        Interlocked.Increment(ref totalNoEncontrados);
                                    }

                                    LoggerService.LogInfo($" El comprobante con el UUID {sat.UUID} esta {meta.Estado} | Total: {_count} - {totalCollection}");
                                }

                               
                            }
                            catch (Exception ex)
                            {
                                LoggerService.LogError($" Error en consultar el uuid {sat.UUID}  Total: {totalCollection} - {_count} | {ex.Message}");
                            }
                            finally
                            {
                                _semaphore.Release();
                            }

                            ///Le sumamos uno al count
                            Interlocked.Increment(ref _count);

                            if (cancellationToken.IsCancellationRequested)
                            {
                                LoggerService.LogError($" Operación cancelada");
                                return;
                            }

                        }));
                    }

                    tareas = Task.WhenAll(tasks.ToArray());

                    await tareas;
                }
            }
            catch (Exception exEnd)
            {
                // As in the "all" variant, a failure before the tasks exist returns without saving
                // totals.
                if (tareas == null)
                {
                    _stopWatch.Stop();
                    LoggerService.LogError($" Error al consultar los estatus de todos los comprobantes ante el SAT | Consulta Estatus | " + exEnd.Message);
                    return;
                }

                if (tareas?.Exception?.InnerExceptions != null && tareas.Exception.InnerExceptions.Any())
                {
                    foreach (var innerEx in tareas.Exception.InnerExceptions)
                    {
                        LoggerService.LogError($" Error al consultar los estatus de todos los comprobantes ante el SAT | Consulta Estatus | " + innerEx.Message);
                    }
                }
            }

            _stopWatch.Stop();
            var time = _stopWatch.Elapsed;

            // Overwrites any totals stored by an earlier run of any variant; only the latest run's
            // counts remain.
            _configuracion.VerificarEstatusAutomatico.TotalVigente = totalVigentes.ToString();
            _configuracion.VerificarEstatusAutomatico.TotalCancelado = totalCancelados.ToString();
            _configuracion.VerificarEstatusAutomatico.TotalNoEncontrado = totalNoEncontrados.ToString();

            
            // Saved even when some tasks faulted, so partial counts can be persisted.
            _configuracionService.save(_configuracion);

            LoggerService.LogInfo($" Se encontraron un total de : {totalVigentes} vigentes | {totalCancelados} cancelados | {totalNoEncontrados} no encontrados");
            LoggerService.LogInfo($" Tiempo: {time.Hours} horas {time.Minutes} minutos {time.Seconds} segundos {time.Milliseconds} ms");
        }



        /// <summary>
        /// Metodo que optiene todos los comprobantes de forma local
        /// </summary>
        /// <param name="maxCurrencia"></param>
        /// <returns></returns>
        public async Task verificarEstatusConcurrenteLocal(int maxCurrencia)
        {
            // Local variant: same pipeline over the records from the local list, using the
            // instance field for the status service.
            int totalVigentes = 0;
            int totalCancelados = 0;
            int totalNoEncontrados = 0;

            _stopWatch.Start();

            SetMaxConcurrency(urlSoap, maxCurrencia);

            _semaphore = new SemaphoreSlim(maxCurrencia);

            Task? tareas = null;

            

            try
            {
                // LISTADO_LOCAL selects the records from the local origin.
                _parametrosBusquedaSQL.TipoProcedencia = TipoProcedencia.LISTADO_LOCAL;

                // A null result skips the loop; the totals are then saved as zeros.
                IEnumerable<CFDILocalModel>? collection = await _CFDILocalService.getAllWhereAsync(_parametrosBusquedaSQL);

                ParametrosConsultaModel parametros = new ParametrosConsultaModel();

                var cancellationToken = _cancellationTokenSource.Token;

                if (collection != null)
                {
                    int totalCollection = collection.Count();

                    

                    List<Task> tasks = new List<Task>();

                    foreach (var sat in collection)
                    {
                        while (_semaphore.CurrentCount == 0)
                        {
                            await Task.Delay(1000);
                        }

                        tasks.Add(Task.Run(async () =>
                        {
                            await _semaphore.WaitAsync();

                            try
                            {
                                // The service is stored in a field.
                                _statusSATService = new StatusSATService(_connection);

                                // The reply is requested before the save and the tally, as in the
                                // other variants.
                                MetaStatus meta = await PostSOAPRequestAsync(sat.RFCEmisor, sat.RFCReceptor, sat.UUID, sat.Total.ToString(), cancellationToken);

                                if (meta != null)
                                {
                                    ///Agregar el codigo de lo que se realizará despues de poder consumir el webservice 

                                    await _statusSATService.saveTodosAsyncConcurrencia(_connection, sat.UUID, meta.Estado, meta.IsCancelable, meta.EstatusCancelacion, _configuracion, cancellationToken);

                                    // Same exact-match rule: only "Vigente" and "Cancelado" have
                                    // their own tallies, and everything else counts as not found.
                                    if(meta.Estado == "Vigente")
                                    {
                                        Interlocked.Increment(ref totalVigentes);
                                    }
                                    else if(meta.Estado == "Cancelado")
                                    {
                                        Interlocked.Increment(ref totalCancelados);
                                    }
                                    else
                                    {
                                        Interlocked.Increment(ref totalNoEncontrados);
                                    }


                                    LoggerService.LogInfo($" El comprobante con el UUID {sat.UUID} esta {meta.Estado} | Total: {_count} - {totalCollection}");
                                }

                                
                            }
                            catch (Exception ex)
                            {
                                LoggerService.LogError($" Error en consultar el uuid {sat.UUID}  Total: {_count} - {totalCollection} | {ex.Message}");
                            }
                            finally
                            {
                                _semaphore.Release();
                            }

                            ///Le sumamos uno al count
                            Interlocked.Increment(ref _count);

                            if (cancellationToken.IsCancellationRequested)
                            {
                                LoggerService.LogError($" Operación cancelada");
                                return;
                            }

                        }));
                    }

                    tareas = Task.WhenAll(tasks.ToArray());

                    await tareas;

                }
            }
            catch (Exception exEnd)
            {
                // Same early exit: a failure while loading records leaves the stored totals
                // untouched.
                if (tareas == null)
                {
                    _stopWatch.Stop();
                    LoggerService.LogError($" Error al consultar los estatus de todos los comprobantes ante el SAT | Consulta Estatus | " + exEnd.Message);
                    return;
                }

                if (tareas?.Exception?.InnerExceptions != null && tareas.Exception.InnerExceptions.Any())
                {
                    foreach (var innerEx in tareas.Exception.InnerExceptions)
                    {
                        LoggerService.LogError($" Error al consultar los estatus de todos los comprobantes ante el SAT | Consulta Estatus | " + innerEx.Message);
                    }
                }
            }

            _stopWatch.Stop();

            // Written after the timer stops, so the save below is not part of the measured time.
            _configuracion.VerificarEstatusAutomatico.TotalVigente = totalVigentes.ToString();
            _configuracion.VerificarEstatusAutomatico.TotalCancelado = totalCancelados.ToString();
            _configuracion.VerificarEstatusAutomatico.TotalNoEncontrado = totalNoEncontrados.ToString();
            

            // The tallies persisted here are the only outcome of this run that outlives the
            // method, apart from the per-record saves.
            _configuracionService.save(_configuracion);

            var time = _stopWatch.Elapsed;

            // Uses double bars as separators, unlike the other variants' log lines.
            LoggerService.LogInfo($" Se encontraron un total de : {totalVigentes} vigentes || {totalCancelados} cancelados || {totalNoEncontrados} no encontrados");
            LoggerService.LogInfo($" Tiempo: {time.Hours} horas {time.Minutes} minutos {time.Seconds} segundos {time.Milliseconds} ms");
        }


        private static HttpClient httpClient = new HttpClient();

        #endregion
    }
}
