using Common.src.Enum;
using Common.src.Logger;
using Common.src.Utilerias;
using NLog;
using System;

namespace Common.Loggin
{
    public static class LoggerService
    {
        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Both folders are resolved once when the class is first used, not on each call.
        /// </summary>
        static string logdir = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.log);
        static string logdirTemp = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.temp);

        /// <summary>
        /// Metodo que nos ayuda a procesar un log verbose ya actulizado del core. o consola
        /// </summary>
        /// <param name="message"></param>
        /// <param name="tipoLog"></param>
        public static void LogDebug(String message, TipoLog tipoLog = TipoLog.LOG_INFO)
        {
            // Targets are configured again on every call, so the output folder follows the tipoLog
            // passed each time.
            ConfiguredNamedTargetsUtils.configationTarget(pathParse(tipoLog), tipoLog);
            logger.Debug(message);
        }

        /// <summary>
        /// Metodo que nos ayuda a procesar un log Error ya actulizado del core. o consola
        /// </summary>
        /// <param name="message"></param>
        /// <param name="tipoLog"></param>
        public static void LogError(String message, TipoLog tipoLog = TipoLog.LOG_INFO)
        {
            ConfiguredNamedTargetsUtils.configationTarget(pathParse(tipoLog), tipoLog);
            logger.Error(message);
        }

        /// <summary>
        /// Metodo que nos ayuda a procesar un log Info. o consola
        /// </summary>
        /// <param name="message"></param>
        /// <param name="tipoLog"></param>
        public static void LogInfo(String message, TipoLog tipoLog = TipoLog.LOG_INFO, Object objecto = null)
        {
            ConfiguredNamedTargetsUtils.configationTarget(pathParse(tipoLog), tipoLog);
            logger.Info(message, objecto);
        }

        /// <summary>
        /// Metodo que nos ayuda a procesar un log Wan. o consola
        /// </summary>
        /// <param name="message"></param>
        /// <param name="tipoLog"></param>
        public static void LogWarn(String message, TipoLog tipoLog = TipoLog.LOG_INFO)
        {
            ConfiguredNamedTargetsUtils.configationTarget(pathParse(tipoLog), tipoLog);
            logger.Warn(message);
        }



        /// <summary>
        /// LOG_CONSOLE and any value not listed give an empty folder.
        /// </summary>
        private static string pathParse(TipoLog tipoLog)
        {
            string dir = "";
            switch (tipoLog)
            {
                case TipoLog.LOG_INFO:
                    dir = logdir;
                    break;
                case TipoLog.LOG_REPORTE:
                    dir = logdirTemp;
                    break;
                case TipoLog.LOG_CONSOLE:
                    dir = "";
                    break;
            }
            return dir;
        }

    }
}
