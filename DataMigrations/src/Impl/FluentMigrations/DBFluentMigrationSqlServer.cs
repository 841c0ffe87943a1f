/*
 * Applies FluentMigrator migration classes to a SQL Server database. up creates a new service
 * provider for SQL Server with the connection string and the migrations in this type's assembly,
 * resolves the runner inside a scope and runs MigrateUp. The runner and the success flag are
 * static and shared by every instance, so isSuccessful and countTable report on the latest run of
 * any instance, and up must run first.
 */
using Common;
using Common.Loggin;
using Common.src.Enum;
using FluentMigrator;
using FluentMigrator.Runner;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;

namespace DataMigrations.src.Impl.FluentMigrations
{
    public class DBFluentMigrationSqlServer : IDBMigration
    {
        private readonly string _connectionString;
        private static IMigrationRunner _runner;

        public DBFluentMigrationSqlServer(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void up(string pathScriptsDir)
        {
            // Each call builds its own provider and runner; the scope is disposed when the run
            // finishes.
            var serviceProvider = CreateServices();
            using (var scope = serviceProvider.CreateScope())
            {
                UpdateDatabase(scope.ServiceProvider);
            }
        }

        private IServiceProvider CreateServices()
        {
            IServiceProvider serviceProvider = null;

            // Scope validation is off (false), and runner output goes to the console through
            // AddFluentMigratorConsole.
            serviceProvider = new ServiceCollection()
                    .AddFluentMigratorCore()
                    .ConfigureRunner(rb => rb.AddSqlServer().WithGlobalConnectionString(_connectionString)
                    .ScanIn(typeof(DBFluentMigrationSqlServer).Assembly).For.Migrations())
                    .AddLogging(lb => lb.AddFluentMigratorConsole())
                    .BuildServiceProvider(false);

            return serviceProvider;
        }

        public int countTable()
        {
            int count = 0;
            // The number of migration classes the loader discovers, not of tables or applied
            // versions; e.g. just the Migration(155) class would give 1. Throws before any up,
            // because _runner is null.
            count = _runner.MigrationLoader.LoadMigrations().Count();
            return count;
        }

        /// <summary>
        /// Static; set back to false at the start of each run, so a failed run is reported even
        /// after an earlier success.
        /// </summary>
        private static bool _result = false;

        private static void UpdateDatabase(IServiceProvider serviceProvider)
        {
            _result = false;
            try
            {
                // Stored statically so its loader is still reachable from countTable and
                // isSuccessful after the scope ends.
                _runner = serviceProvider.GetRequiredService<IMigrationRunner>();

                // Runs every migration whose version FluentMigrator has not yet recorded, lowest
                // version first.
                _runner.MigrateUp();
                // Success is set only when at least one migration is defined; an exception from
                // MigrateUp is logged and leaves it false.
                if (_runner.MigrationLoader.LoadMigrations().Count() > 0)
                {
                    _result = true;
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Ocurrio un error en la migración de SqlServer: " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
        }

        public bool isSuccessful()
        {
            bool result = true;
            // False after an exception, with no migrations found, or before any up; all of these
            // throw.
            if (!_result)
            {
                result = false;
                LoggerService.LogError("Ocurrio un error: ", Common.src.Enum.TipoLog.LOG_INFO);
                throw new System.Exception("Ocurrio un error: ");
            }
            // Only reached on success; the count just decides whether the closing debug message is
            // written.
            if (_runner.MigrationLoader.LoadMigrations().Count() > 0)
            {
                LoggerService.LogDebug("Terminando la migración para SqlServer", TipoLog.LOG_INFO);
            }
            return result;
        }
    }
}
