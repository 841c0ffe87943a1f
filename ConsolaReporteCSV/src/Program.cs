/*
 * Prints a console banner, opens a database connection with retries, and then, if exactly one
 * command-line argument is given, reads it as JSON search parameters and runs the automatic CSV
 * report generation with them. IniciarConsola calls InitializeConnection, which fills the static
 * fields _conexion and configuracion. MainGenerarReporteParallelo reads those fields later, so the
 * connection step has to run first. InitializeConnection does not throw once its retries run out,
 * so Main goes on to the argument check whether or not a connection was made.
 */
using Common.src.Model.Parametros;
using Negocio;
using Figgle;
using Negocio.src.Servicio.ReporteCSVAutomatico;
using NLog;
using System;
using System.Data;
using System.Dynamic;
using System.Threading.Tasks;

namespace ConsolaReporteCSV
{
    internal class Program
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private static string SEPARADOR = "***********************************************************************************************************************";
        /// <summary>
        /// Assigned only by InitializeConnection after getConnection succeeds, and left at null if
        /// every attempt fails.
        /// </summary>
        private static IDbConnection _conexion;
        /// <summary>
        /// Each of Main, setDefaultParametros and setParametros overwrites this with a fresh value.
        /// </summary>
        private static ParametrosBusquedaSQL _parametros=null;
        /// <summary>
        /// Copied from Startup.Configuracion in the same step that stores the connection, so the
        /// two are set together or not at all.
        /// </summary>
        private  static Common.src.Model.Configuraciones.Configuracion configuracion;
        private static void Main(string[] args)
        {
            try
            {
                
                IniciarConsola();
                // Unlike args, GetCommandLineArgs puts the program path at element zero, so a
                // length of 2 means exactly one user argument, for example the program followed by
                // a single quoted JSON object.
                String[] arguments = Environment.GetCommandLineArgs();
                
                if (arguments.Length == 2)
                {
                    
                    // The argument must be a JSON object whose property names match
                    // ParametrosBusquedaSQL. Malformed JSON throws, and the outer catch handles
                    // it.
                    String parametros = arguments[1];
                    if (parametros != null)
                    {
                        //DESEALIZACION PARAMETROS CLASE
                        _parametros = Newtonsoft.Json.JsonConvert.DeserializeObject<ParametrosBusquedaSQL>(parametros);
                        // Wait blocks the synchronous Main until generation ends. A failure inside
                        // the task arrives as an AggregateException, and its message is what gets
                        // logged below.
                        MainGenerarReporteParallelo(_parametros).Wait();
                    }
                    System.Threading.Thread.Sleep(500);
                }
                
            }
            catch (Exception ex)
            {
                // Only the top-level message is logged, with no stack trace or inner exceptions,
                // unlike the detailed logging in InitializeConnection.
                Logger.Error(ex.Message);
            }
        }


        /// <summary>
        /// Genera haslta ahora multiples reportes CSV de manera automática.
        /// </summary>
        private static async Task MainGenerarReporteParallelo(ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            // Overrides whatever value came from the JSON, so the generator always gets a
            // complete-date search.
            parametrosBusquedaSQL.isFechaCompleto = true;
            var reporteCSVAutomatico = new ReporteCSVAutomatico(_conexion,configuracion,parametrosBusquedaSQL);
            await reporteCSVAutomatico.generarReporteCSVAsync();

        }

        /// <summary>
        /// Builds an EMITIDO search with every text filter empty and the date filter on, from a
        /// fixed start date up to the current moment. It stores the result in _parametros and also
        /// returns it.
        /// </summary>
        private static ParametrosBusquedaSQL setDefaultParametros()
        {

        _parametros = new ParametrosBusquedaSQL();
            _parametros.TipoProcedencia = Common.src.Enum.TipoProcedencia.EMITIDO;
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
            _parametros.isFechaCompleto = true;
            // DateTime.Parse uses the current culture, so this text becomes April 11 under
            // month-first cultures and 4 November under day-first cultures.
            _parametros.FechaDesde = DateTime.Parse("04/11/2023");
            _parametros.FechaHasta = DateTime.Now;
            _parametros.isBusquedaAvanzadaPanelListado = false;
            _parametros.isBusquedaAvanzadaListado = false;
            return _parametros;
        }
        /// <summary>
        /// Same shape as setDefaultParametros, but for ASOCIADO and with an earlier fixed start
        /// date, which is parsed under the same culture rules.
        /// </summary>
        private static ParametrosBusquedaSQL setParametros()
        {

            _parametros = new ParametrosBusquedaSQL();
            _parametros.TipoProcedencia = Common.src.Enum.TipoProcedencia.ASOCIADO;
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
            _parametros.isFechaCompleto = true;
            _parametros.FechaDesde = DateTime.Parse("04/02/2020");
            _parametros.FechaHasta = DateTime.Now;
            _parametros.isBusquedaAvanzadaPanelListado = false;
            _parametros.isBusquedaAvanzadaListado = false;
            return _parametros;
        }

        /// <summary>
        /// The banner goes out before the connection attempts, so a console run can show up to
        /// three retry sequences before any report work begins.
        /// </summary>
        private static void IniciarConsola()
        {
            Console.Write(Environment.NewLine);
            Console.Write(SEPARADOR);
            Console.WriteLine(FiggleFonts.Standard.Render("Generacion CSV"));
            Console.Write(SEPARADOR);
            Console.Write(Environment.NewLine);
            Console.Write(Environment.NewLine);
            Logger.Info(" Iniciando....");
            InitializeConnection();
            
        }


        /// <summary>
        /// Makes up to three attempts. Each attempt builds a new Startup, calls init, waits one
        /// second, gets the connection and copies the static configuration. The inner catches log
        /// details and rethrow, so every failure reaches the outer catch, which counts the attempt.
        /// </summary>
        public static void InitializeConnection()
        {
            int maxRetryAttemptes = 3;
            int retryAttempt = 0;
            bool connectionEstablished = false;

            while (!connectionEstablished && retryAttempt < maxRetryAttemptes)
            {
                try
                {
                    Logger.Info($"Intento de conexión {retryAttempt + 1} de {maxRetryAttemptes}...");

                    // Paso 1: Inicializar Startup
                    Startup startup = new Startup(null);

                    try
                    {
                        // Llamar a init() que es donde podría fallar la conexión
                        startup.init();
                        Logger.Info("Inicialización correcta");
                    }
                    catch (Exception initException)
                    {
                        Logger.Info("Error durante la inicialización");
                        Logger.Info($"Mensaje de excepción: {initException.Message}");
                        Logger.Info($"Tipo de excepción: {initException.GetType().FullName}");

                        if (initException.InnerException != null)
                        {
                            Logger.Info("Detalles de la excepción interna");
                            Logger.Info($"Mensaje de excepción interno: {initException.InnerException.Message}");
                            Logger.Info($"Tipo de excepción interna: {initException.InnerException.GetType().FullName}");
                        }

                        // Re-lanzar la excepción para que se maneje en el catch exterior
                        throw;
                    }

                    // Paso 2: Intentar obtener la conexión
                    try
                    {
                        // Esperar un momento para que la inicialización se complete completamente
                        System.Threading.Thread.Sleep(1000);

                        // This runs only after init has succeeded. An init failure skips straight
                        // to the outer catch without calling getConnection.
                        _conexion = startup.getConnection();

                        Logger.Info("Conexión obtenida con éxito");

                        configuracion = Startup.Configuracion;
                        // Si llegamos aquí, todo fue bien
                        connectionEstablished = true;
                        Logger.Info("Conexión establecida correctamente");
                    }
                  catch (Exception connException)
                    {
                        Logger.Error("Error al establecer la conexión");
                        Logger.Error($"Mensaje de excepción: {connException.Message}");
                        Logger.Error($"Tipo de excepción: {connException.GetType().FullName}");

                        if (connException.InnerException != null)
                        {
                            Logger.Info("Detalles de la excepción interna");
                            Logger.Info($"Mensaje de excepción interno: {connException.InnerException.Message}");
                            Logger.Info($"Tipo de excepción interna: {connException.InnerException.GetType().FullName}");
                        }

                        // Re-lanzar la excepción para que se maneje en el catch exterior
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // The counter advances only on failure. A successful attempt leaves the loop
                    // through connectionEstablished instead.
                    retryAttempt++;
                    Logger.Info("Error general de conexión");
                    Logger.Info($"Mensaje de excepción: {ex.Message}");
                    Logger.Info($"Tipo de excepción: {ex.GetType().FullName}");

                    // Recorrido de la cadena completa de excepciones
                    Exception currentEx = ex.InnerException;
                    int innerExLevel = 1;
                    // Walks the whole InnerException chain and numbers the levels from 1. For a
                    // wrapped exception whose inner one wraps another, it logs levels 1 and 2.
                    while (currentEx != null)
                    {
                        Logger.Info($"Nivel de excepción interno {innerExLevel}:");
                        Logger.Info($"Mensaje: {currentEx.Message}");
                        Logger.Info($"Tipo: {currentEx.GetType().FullName}");
                        currentEx = currentEx.InnerException;
                        innerExLevel++;
                    }

                    // The backoff is 2^retryAttempt seconds. After the first failure it waits 2000
                    // ms and after the second 4000 ms. After the third it skips the wait and logs
                    // that retries are exhausted.
                    if (retryAttempt < maxRetryAttemptes)
                    {
                        // Espera exponencial entre reintentos
                        int delaySeconds = (int)Math.Pow(2, retryAttempt) * 1000;
                        Logger.Info($"Intento de conexión {retryAttempt} fallido. Reintentando en {delaySeconds / 1000} segundos...");
                        System.Threading.Thread.Sleep(delaySeconds);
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
            // Failure is only logged here. The method returns normally, so callers cannot tell
            // from its result whether a connection exists.
            if (!connectionEstablished)
            {
                Logger.Info("No se ha podido establecer la conexión con la base de datos tras múltiples intentos.");
            }
        }

    }
}
