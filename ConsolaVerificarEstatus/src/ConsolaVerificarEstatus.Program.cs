/*
 * Console entry point that connects to the database through Startup and then runs a concurrent
 * status check over a chosen listing. Main first calls IniciarConsola, which prints a banner and
 * runs InitializeConnection; that fills the static _conexion and configuracion fields that
 * MainVerificarEstatusParallelo later hands to VerificarEstatusAutomatico. The search parameters
 * come as one JSON command-line argument, and their TipoProcedenciaString picks the SAT, local or
 * combined verification. Connection setup retries with growing waits and never throws. Errors
 * raised while parsing or verifying are caught in Main and logged by message only.
 */
using Negocio;
using NLog;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Enum;
using Negocio.src.Servicio.VerificarEstatusAutomatica;
using Newtonsoft.Json;

namespace ConsolaVerificarEstatus
{
    class Program
    {
        /// <summary>
        /// Set by InitializeConnection; stays null if every connection attempt fails.
        /// </summary>
        private static IDbConnection _conexion;
        private static Configuracion configuracion;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private static string SEPARADOR = "***********************************************************************************************************************";

        /// <summary>
        /// Holds the parameters parsed in Main; setParametros also overwrites it.
        /// </summary>
        private static ParametrosBusquedaSQL _parametros = null;

        [STAThread]
        static void Main(string[] args)
        {
            try
            {               

                IniciarConsola();

                // Element 0 is the program itself, so a length of 2 means exactly one user
                // argument, the JSON text.
                string[] arguments = Environment.GetCommandLineArgs();

                if (arguments.Length == 2)
                {
                    var uuidParams = arguments[1];
                    if (uuidParams != null)
                    {
                        // The JSON property names must match ParametrosBusquedaSQL for the filters
                        // to be filled.
                        _parametros = JsonConvert.DeserializeObject<ParametrosBusquedaSQL>(uuidParams);
                        // Wait blocks the non-async Main until verification ends, and any failure
                        // arrives wrapped in an AggregateException. The message logged in the
                        // catch is then that wrapper's message.
                        MainVerificarEstatusParallelo(_parametros).Wait();
                    }
                    // Pauses half a second before Main returns and the process exits.
                    Thread.Sleep(500);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private static async Task MainVerificarEstatusParallelo(ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            // Overrides whatever isFechaCompleto value the JSON carried.
            parametrosBusquedaSQL.isFechaCompleto = true;

            // If the connection never succeeded, configuracion is still null, so the
            // NumeroSubprocesos read below throws and Main's catch logs it.
            Negocio.src.Servicio.VerificarEstatusAutomatica.VerificarEstatusAutomatico verificarEstatusAutomatico = new Negocio.src.Servicio.VerificarEstatusAutomatica.VerificarEstatusAutomatico(_conexion, configuracion, parametrosBusquedaSQL, null);

            // A configured value of 1 is treated as "automatic" and replaced by processor count
            // minus one, e.g. 8 cores give 7; a single-core machine keeps one worker.
            int maxValor = configuracion.VerificarEstatusAutomatico.NumeroSubprocesos;

            if (maxValor == 1)
            {
                maxValor = Math.Max(1, Environment.ProcessorCount - 1);
            };

            Logger.Info($" Máximo subprocesos: {maxValor}");

            // Compares the string against the description of each TipoProcedencia value. A string
            // that matches none of the three leaves the method without running any verification.
            if (parametrosBusquedaSQL.TipoProcedenciaString == ParseTipoProcedencia.parceTipoProcedenciaToStringDescripcion(TipoProcedencia.LISTADO_SAT))
            {
                await verificarEstatusAutomatico.verificarEstatusConcurrenteSAT(maxValor);
            }
            else if (parametrosBusquedaSQL.TipoProcedenciaString == ParseTipoProcedencia.parceTipoProcedenciaToStringDescripcion(TipoProcedencia.LISTADO_LOCAL))
            {
                await verificarEstatusAutomatico.verificarEstatusConcurrenteLocal(maxValor);
            }
            else if (parametrosBusquedaSQL.TipoProcedenciaString == ParseTipoProcedencia.parceTipoProcedenciaToStringDescripcion(TipoProcedencia.LISTADO_TODOS))
            {
                await verificarEstatusAutomatico.verificarEstatusConcurrenteTodos(maxValor);
            }
        }

        /// <summary>
        /// Builds a default search with empty text filters, the date filter on and isFechaCompleto
        /// set, covering a fixed start date up to the current time. DateTime.Parse reads the
        /// literal with the current culture, so the machine's settings decide the day and month
        /// order.
        /// </summary>
        private static ParametrosBusquedaSQL setParametros()
        {
            _parametros = new ParametrosBusquedaSQL();

            _parametros.TipoProcedencia = TipoProcedencia.LISTADO_TODOS;
            _parametros.UUID = "";
            _parametros.Folio = "";
            _parametros.RFCEmisorRazonSocial = "";
            _parametros.RFCReceptorRazonSocial = "";
            _parametros.RFCEmpresa = "";
            _parametros.Status = "";
            _parametros.Movimiento = "";
            _parametros.Tipo = "";
            _parametros.Version = "";
            _parametros.isFecha = true;
            _parametros.FechaDesde = DateTime.Parse("04/02/2020");
            _parametros.FechaHasta = DateTime.Now;
            _parametros.isBusquedaAvanzadaPanelListado = false;
            _parametros.isBusquedaAvanzadaListado = false;
            _parametros.isFechaCompleto = true;

            return _parametros;
        }

        /// <summary>
        /// Because this runs before the arguments are read, a connection is attempted even when no
        /// parameters are given.
        /// </summary>
        private static void IniciarConsola()
        {
            Console.Write(Environment.NewLine);
            Console.Write(SEPARADOR);
            Console.WriteLine(Figgle.FiggleFonts.Standard.Render($"Verificar Estatus"));
            Console.Write(SEPARADOR);
            Console.Write(Environment.NewLine);
            Console.Write(Environment.NewLine);
            Logger.Info(" Iniciando la verificacíon de estatus de los comprobantes");

            InitializeConnection();
        }

        /// <summary>
        /// Each attempt builds a fresh Startup, calls init, waits one second and then asks it for a
        /// connection. The inner catches log one level of inner exception and rethrow to the outer
        /// catch. That outer catch counts the attempt, logs the whole inner-exception chain and
        /// waits before trying again. Failure is only logged, so callers must cope with null
        /// fields.
        /// </summary>
        public static void InitializeConnection()
        {
            int maxRetries = 3;  // Ajusta el número de reintentos según tus necesidades
            int currentRetry = 0;
            bool isConnected = false;

            while (!isConnected && currentRetry < maxRetries)
            {
                try
                {
                    Logger.Info($"Intento de conexión {currentRetry + 1} de {maxRetries}...");

                    // Inicializar
                    Startup startup = new Startup(null);

                    try
                    {
                        // init must succeed before getConnection is called; a failure skips
                        // straight to the retry handling.
                        startup.init();
                        Logger.Info("Inicialización correcta");
                    }
                    catch (Exception ex)
                    {
                        Logger.Info($"Error durante la inicialización");
                        Logger.Info($"Mensaje de excepción: {ex.Message}");
                        Logger.Info($"Tipo de excepción: {ex.GetType().FullName}");

                        // Detalles de la excepción interna
                        if (ex.InnerException != null)
                        {
                            Logger.Info($"Detalles de la excepción interna");
                            Logger.Info($"Mensaje de excepción interno: {ex.InnerException.Message}");
                            Logger.Info($"Tipo de excepción interna: {ex.InnerException.GetType().FullName}");
                        }

                        throw;
                    }

                    try
                    {
                        Thread.Sleep(1000);

                        // Obtener la conexión
                        _conexion = startup.getConnection();
                        Logger.Info("Conexión obtenida con éxito");

                        // Configuración
                        configuracion = Startup.Configuracion;

                        // Ends the while loop; it is reached only when both init and getConnection
                        // succeeded.
                        isConnected = true;
                        Logger.Info("Conexión establecida correctamente");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error al establecer la conexión");
                        Logger.Error($"Mensaje de excepción: {ex.Message}");
                        Logger.Error($"Tipo de excepción: {ex.GetType().FullName}");

                        // Detalles de la excepción interna
                        if (ex.InnerException != null)
                        {
                            Logger.Info($"Detalles de la excepción interna");
                            Logger.Info($"Mensaje de excepción interno: {ex.InnerException.Message}");
                            Logger.Info($"Tipo de excepción interna: {ex.InnerException.GetType().FullName}");
                        }

                        throw;
                    }
                }
                catch (Exception ex)
                {
                    currentRetry++;
                    Logger.Info($"Error general de conexión");
                    Logger.Info($"Mensaje de excepción: {ex.Message}");
                    Logger.Info($"Tipo de excepción: {ex.GetType().FullName}");

                    // Detalles de la cascada de excepciones internas
                    var innerEx = ex.InnerException;
                    var level = 1;
                    while (innerEx != null)
                    {
                        Logger.Info($"Nivel de excepción interno {level}:");
                        Logger.Info($"Mensaje: {innerEx.Message}");
                        Logger.Info($"Tipo: {innerEx.GetType().FullName}");
                        innerEx = innerEx.InnerException;
                        level++;
                    }

                    if (currentRetry < maxRetries)
                    {
                        // Esperar antes de reintentar (backoff exponencial)
                        var delay = (int)Math.Pow(2, currentRetry) * 1000;
                        Logger.Info($"Intento de conexión {currentRetry} fallido. Reintentando en {delay / 1000} segundos...");
                        Thread.Sleep(delay);
                    }
                    else
                    {
                        Logger.Info("Maximum number of retry attempts reached. Connection failed.");
                        Logger.Info("Please check your connection settings and ensure the SQL Server is available.");
                        Logger.Info("Se ha alcanzado el número máximo de reintentos.Error de conexión");
                        Logger.Info("Compruebe la configuración de la conexión");
                    }
                }
            }

            // isConnected stays false only when all three attempts failed.
            if (!isConnected)
            {
                Logger.Info($"No se ha podido establecer la conexión con la base de datos tras múltiples intentos.");
            }
        }
    }
}
