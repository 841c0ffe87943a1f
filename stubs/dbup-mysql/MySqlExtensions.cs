// Stand-in for the dbup-mysql package (not served by any registry): the DeployChanges.To.MySqlDatabase
// entry that DataMigrations calls, built on dbup-core and the MySql.Data client.
using DbUp.Builder;
using DbUp.MySql;

namespace DbUp
{
    public static class MySqlExtensions
    {
        /// <summary>
        /// Upgrades the database named in the connection string; the journal table "schemaversions"
        /// lives in that same database.
        /// </summary>
        public static UpgradeEngineBuilder MySqlDatabase(this SupportedDatabases supported, string connectionString)
        {
            var builder = new UpgradeEngineBuilder();
            builder.Configure(c => c.ConnectionManager = new MySqlConnectionManager(connectionString));
            builder.Configure(c => c.ScriptExecutor = new MySqlScriptExecutor(() => c.ConnectionManager, () => c.Log, null,
                () => c.VariablesEnabled, c.ScriptPreprocessors, () => c.Journal));
            builder.Configure(c => c.Journal = new MySqlTableJournal(() => c.ConnectionManager, () => c.Log, null, "schemaversions"));
            return builder;
        }
    }
}
