/*
 * Console entry point that prints a banner, opens a database connection with up to three attempts,
 * then scans the command-line arguments for a JSON payload and runs the automatic processing
 * service with it. InitializeConnection stores the connection and configuration in static fields,
 * Main stores the deserialized parameters in another, and MainProcesarAutoAsync reads all three,
 * so the connection step has to run before any processing. An exception that reaches Main is
 * logged and becomes exit code 1.
 */
using Common.src.Model.Configuraciones;
using Common.src.Model.ParametrosAutomatico;
using Negocio;
using Negocio.src.Servicio.ProcesarAutomatico;
using Newtonsoft.Json;
using NLog;
using System;
using System.Data;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
namespace ConsolaCSReporter
{
    class Program
    {

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set by InitializeConnection only when getConnection succeeds; otherwise it stays null.
        /// </summary>
        private static IDbConnection _conexion;
        private static string SEPARADOR = "***********************************************************************************************************************";
        /// <summary>
        /// Copied from the static Startup.Configuracion in the same step that sets _conexion.
        /// </summary>
        private static Configuracion configuracion;
        //para la accion de Procesar Automatico
        private static ParametrosAutomatico _parametros = null;

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                IniciarConsola();
                // Unlike args, this array also holds the program's own path as element 0, and that
                // element is checked too.
                string[] args2 = System.Environment.GetCommandLineArgs();
                foreach (string arg in args2)
                {
                    // Every argument containing this text starts its own processing run, one after
                    // another.
                    if (arg.Contains("rutaCarpeta"))
                    {

                        // Acceder al valor del argumento de la ruta
                        var parametrosPrioridad = arg.Split(new string[] { ".exe\" " }, StringSplitOptions.None)[0];
                        // Text before the first ".exe\" " is kept; if that marker is absent the
                        // whole argument is parsed as JSON.
                        if (!(parametrosPrioridad is null))
                        {
                            _parametros = JsonConvert.DeserializeObject<ParametrosAutomatico>(parametrosPrioridad);
                            // Wait() blocks Main until processing finishes. A failure inside it
                            // arrives wrapped in an AggregateException, so the catch below logs
                            // the whole exception together with its innermost cause.
                            MainProcesarAutoAsync().Wait();
                        }
                        else
                        {
                            Logger.Info("No se puede hacer la importación de los XMLs porque los parametros para la exportacion son nulos");
                        }
                    }
                }
                // Pauses two seconds before Main returns, whether or not any argument matched.
                Thread.Sleep(2000);
            }
            catch (Exception e)
            {
                // Logs the full exception together with the message of its innermost cause.
                Logger.Error(e, e.GetBaseException().Message);
                // A nonzero exit code lets the calling process see the failure; without this catch
                // it would not be set here.
                Environment.ExitCode = 1;

            }

        }

        /// <summary>
        /// Reads the three static fields, so it needs IniciarConsola and the deserialization in
        /// Main to have run first.
        /// </summary>
        static async Task MainProcesarAutoAsync()
        {
            var importacion = new ProcesarAtomaticoService(_conexion, configuracion, _parametros);
            await importacion.procesarAsync();
        }


        /// <summary>
        /// Renders the title as ASCII art with Figgle between separator lines, then connects to the
        /// database.
        /// </summary>
        private static void IniciarConsola()
        {
            Console.Write(Environment.NewLine);
            Console.Write(SEPARADOR);
            Console.WriteLine(Figgle.FiggleFonts.Standard.Render("CSReporterV3"));
            Console.Write(SEPARADOR);
            Console.Write(Environment.NewLine);
            Console.Write(Environment.NewLine);
            Logger.Info("Iniciando la exportación de los XMLs");
            InitializeConnection();
        }

        public static void InitializeConnection()
        {
            int maxRetryAttempts = 3;
            int retryAttempt = 0;
            bool connectionSuccessful = false;

            // Ends on the first success or after three failed attempts.
            while (!connectionSuccessful && retryAttempt < maxRetryAttempts)
            {
                try
                {
                    Logger.Info($"Intento de conexión {retryAttempt + 1} de {maxRetryAttempts}...");

                    // A new Startup on each attempt means a retry starts again from init.
                    var servicioStartUp = new Startup(null);
                    try
                    {
                        servicioStartUp.init();
                        Logger.Info("Inicialización correcta");
                    }
                    catch (Exception initEx)
                    {
                        Logger.Info("Error durante la inicialización");
                        Logger.Info($"Mensaje de excepción: {initEx.Message}");
                        Logger.Info($"Tipo de excepción: {initEx.GetType().FullName}");
                        if (initEx.InnerException != null)
                        {
                            Logger.Info("Detalles de la excepción interna");
                            Logger.Info($"Mensaje de excepción interno: {initEx.InnerException.Message}");
                            Logger.Info($"Tipo de excepción interna: {initEx.InnerException.GetType().FullName}");
                        }
                        // Rethrowing sends the error to the outer catch, which counts the attempt
                        // and decides whether to retry.
                        throw;
                    }

                    try
                    {
                        //we are waiting for 1 second before getting the connection
                        Thread.Sleep(1000);
                        _conexion = servicioStartUp.getConnection();
                        Logger.Info("Conexión obtenida con éxito");
                        // Only read after getConnection returned without throwing.
                        configuracion = Startup.Configuracion;

                        // The only place the flag turns true, which ends the loop.
                        connectionSuccessful = true;
                        Logger.Info("Conexión establecida correctamente");
                    }
                    catch (Exception connEx)
                    {
                        Logger.Error("Error al establecer la conexión");
                        Logger.Error($"Mensaje de excepción: {connEx.Message}");
                        Logger.Error($"Tipo de excepción: {connEx.GetType().FullName}");
                        if (connEx.InnerException != null)
                        {
                            Logger.Info("Detalles de la excepción interna");
                            Logger.Info($"Mensaje de excepción interno: {connEx.InnerException.Message}");
                            Logger.Info($"Tipo de excepción interna: {connEx.InnerException.GetType().FullName}");
                        }
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // Counted before the delay is computed, so the first failure already uses a
                    // two-second wait.
                    retryAttempt++;

                    Logger.Info("Error general de conexión");
                    Logger.Info($"Mensaje de excepción: {ex.Message}");
                    Logger.Info($"Tipo de excepción: {ex.GetType().FullName}");

                    Exception innerEx = ex.InnerException;
                    int innerLevel = 1;
                    // Walks the whole inner-exception chain, numbering levels from 1, not only the
                    // first inner exception.
                    while (innerEx != null)
                    {
                        Logger.Info($"Nivel de excepción interno {innerLevel}:");
                        Logger.Info($"Mensaje: {innerEx.Message}");
                        Logger.Info($"Tipo: {innerEx.GetType().FullName}");

                        innerEx = innerEx.InnerException;
                        innerLevel++;
                    }

                    if (retryAttempt < maxRetryAttempts)
                    {
                        // Exponential backoff: after failure 1, 2^1*1000 = 2000 ms; after failure
                        // 2, 2^2*1000 = 4000 ms. After the third failure retryAttempt is 3, so no
                        // wait happens.
                        int delay = (int)Math.Pow(2, retryAttempt) * 1000;
                        Logger.Info($"Intento de conexión {retryAttempt} fallido. Reintentando en {delay / 1000} segundos...");
                        System.Threading.Thread.Sleep(delay);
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

            // When every attempt fails, the method only logs and returns without throwing, so Main
            // goes on with _conexion and configuracion still unset.
            if (!connectionSuccessful)
            {
                Logger.Info("No se ha podido establecer la conexión con la base de datos tras múltiples intentos.");
            }
        }
    }
}
