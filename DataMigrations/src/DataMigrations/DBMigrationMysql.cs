/*
 * Runs the SQL scripts found under the Mysql subfolder of a scripts directory against a MySQL
 * database through DbUp, then exposes the outcome. up stores the DbUp result in a static field
 * that isSuccessful and countTable read afterwards, so up must run first. Because that field is
 * static, every instance of this class sees the result of the most recent run by any instance.
 * isSuccessful turns a missing or failed result into an exception instead of returning false.
 */
using Common;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.IO;
using DbUp;
using DbUp.Engine;
using DbUp.ScriptProviders;
using System;
using System.Linq;

namespace DataMigrations
{
    public class DBMigrationMysql : IDBMigration
    {
        private string _connectionString;

        private readonly IPathService _pathService;

        private static DatabaseUpgradeResult _result;

        /// <summary>
        /// A null or empty connection string is rejected at construction; a null pathService falls
        /// back to a new PathService.
        /// </summary>
        public DBMigrationMysql(string connectionString = null, IPathService pathService = null)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new System.Exception("No tienes una conexión disponible");
            _connectionString = connectionString;
            _pathService = pathService ?? new PathService();
        }

        public void up(string pathScriptsDir)
        {
            // Cleared first so that a failure before PerformUpgrade leaves null, which
            // isSuccessful reports as an error, rather than leaving the result of an earlier run.
            _result = null;
            try
            {
                LoggerService.LogDebug("Iniciando la migración para Mysql", TipoLog.LOG_INFO);

                string path = _pathService.Combine(pathScriptsDir, "Mysql");

                // Scripts in subdirectories are included. WithTransaction runs the batch in one
                // transaction, so a failing script rolls back the scripts run before it in the
                // same call. DbUp journals executed scripts and skips them on later runs.
                var upgrader = DeployChanges.To
                .MySqlDatabase(_connectionString)
                .WithScriptsFromFileSystem(path, new FileSystemScriptOptions { IncludeSubDirectories = true })
                  .WithTransaction().LogToConsole()
                .Build();

                _result = upgrader.PerformUpgrade();
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; callers learn of it only because _result
                // stays null.
                LoggerService.LogError("Ocurrio un error en la migración de Mysql: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Returns true or throws, never false: a null _result means up failed or never ran, and an
        /// unsuccessful result carries DbUp's error message.
        /// </summary>
        public bool isSuccessful()
        {
            bool result = true;
            if (_result == null)
            {
                LoggerService.LogError("Ocurrio un error en la migración de Mysql", Common.src.Enum.TipoLog.LOG_INFO);
                throw new System.Exception("Ocurrio un error en la migración de Mysql");
            }
            if (!_result.Successful)
            {
                LoggerService.LogError("Ocurrio un error: " + _result.Error.Message, Common.src.Enum.TipoLog.LOG_INFO);
                throw new System.Exception("Ocurrio un error: " + _result.Error.Message);
            }
            if (_result.Scripts.Count() > 0)
            {
                LoggerService.LogDebug("Terminando la migración para Mysql", TipoLog.LOG_INFO);
            }
            return result;
        }

        public int countTable()
        {
            int count = 0;
            // Scripts lists only the scripts executed in the latest run, so a rerun with nothing
            // new gives 0; before any run it is also 0.
            count = _result == null ? 0 : _result.Scripts.Count();
            return count;
        }
    }
}
