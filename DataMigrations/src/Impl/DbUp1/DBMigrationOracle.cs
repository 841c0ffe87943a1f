/*
 * Applies Oracle schema scripts with DbUp and reports the outcome. up builds an upgrader over the
 * "Oracle" subfolder of the given directory, including nested folders, runs it inside a
 * transaction, and stores the result. isSuccessful and countTable then read that stored result, so
 * they must be called after up. Failures inside up are only logged. isSuccessful turns a missing
 * or failed result into an exception.
 */
using Common.src.Enum;
using Common.src.IO;
using Common.Loggin;
using DbUp;
using DbUp.Engine;
using DbUp.Oracle;
using DbUp.ScriptProviders;
using System;
using System.Linq;

namespace DataMigrations.src.Impl.DbUp1
{
    public class DBMigrationOracle : IDBMigration
    {
        private string _connectionString;
        private readonly IPathService _pathService;
        /// <summary>
        /// Static, so every instance shares the last result, and a call to up on any instance
        /// replaces it.
        /// </summary>
        private static DatabaseUpgradeResult _result;


		public DBMigrationOracle(string connectionString = null, IPathService pathService = null)
		{
            if (string.IsNullOrEmpty(connectionString))throw new Exception("No tienes una conexión disponible");
			_connectionString = connectionString;
            _pathService = pathService ?? new PathService();
		}

        public void up(string pathScriptsDir)
        {
            // Cleared first so that a run which throws is not mistaken for an earlier success.
            _result = null;
            try
            {
                LoggerService.LogDebug("Iniciando la migración para Mysql", TipoLog.LOG_INFO);
                string schemaPath = _pathService.Combine(pathScriptsDir, "Oracle");
                var upgrader = DeployChanges.To
                .OracleDatabase(_connectionString)
                .WithScriptsFromFileSystem(schemaPath, new FileSystemScriptOptions
                {
                    IncludeSubDirectories = true
                })
                .WithTransaction()
                .LogToConsole()
                .Build();

                // Exceptions are only logged here, so _result stays null when the upgrade throws.
                _result = upgrader.PerformUpgrade();

            }
            catch (Exception e)
            {

                LoggerService.LogError("Ocurrio un error en la migración de Mysql: " + e.Message, TipoLog.LOG_INFO);

            }
        }
        
        /// <summary>
        /// Never returns false: a null or unsuccessful result throws, and otherwise the result is
        /// true.
        /// </summary>
        public bool isSuccessful()
        {
            bool isMigrate = true;
            if (_result == null)
            {
                LoggerService.LogError("Ocurrio un error en la migración de Oracle", TipoLog.LOG_INFO);
                throw new Exception("Ocurrio un error en la migración de Oracle");
            }
            if (!_result.Successful)
            {
                LoggerService.LogError("Ocurrio un error: " + _result.Error.Message, TipoLog.LOG_INFO);
                throw new Exception("Ocurrio un error: " + _result.Error.Message);
            }
            var count = _result.Scripts.Count();
            if (count > 0)
            {
                LoggerService.LogDebug("Terminando la migración para Mysql", TipoLog.LOG_INFO);

            }

           
            return isMigrate;
        }

        public int countTable()
        {
            int count = 0;
            // The number of scripts DbUp reported for the last upgrade, or 0 when up threw or was
            // never called.
            count = _result == null ? 0 : _result.Scripts.Count();
            return count;
        }
    }
}
