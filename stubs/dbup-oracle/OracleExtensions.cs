// Stand-in for the dbup-oracle package (not served by any registry): the DeployChanges.To.OracleDatabase
// entry that DataMigrations calls, built on dbup-core. No Oracle client is served for net48, so the connection
// comes from the ADO.NET provider "Oracle.ManagedDataAccess.Client" registered on the machine; where none
// is registered, opening the connection fails and the upgrade reports that error.
using DbUp.Builder;

namespace DbUp.Oracle
{
    public static class OracleExtensions
    {
        public static UpgradeEngineBuilder OracleDatabase(this SupportedDatabases supported, string connectionString)
        {
            var builder = new UpgradeEngineBuilder();
            builder.Configure(c => c.ConnectionManager = new OracleConnectionManager(connectionString));
            builder.Configure(c => c.ScriptExecutor = new OracleScriptExecutor(() => c.ConnectionManager, () => c.Log, null,
                () => c.VariablesEnabled, c.ScriptPreprocessors, () => c.Journal));
            builder.Configure(c => c.Journal = new OracleTableJournal(() => c.ConnectionManager, () => c.Log, null, "schemaversions"));
            return builder;
        }
    }
}
