// Stand-in for the dbup-sqlite package: the DeployChanges.To.SQLiteDatabase entry that DataMigrations calls,
// built on dbup-core and System.Data.SQLite. The served dbup-sqlite 6.x runs on Microsoft.Data.Sqlite,
// which cannot open a database on net48 without a native bundle and which FluentMigrator's SQLite runner
// then picks before System.Data.SQLite; dbup-sqlite 5.x needs a package that is not served.
using DbUp.Builder;
using DbUp.SQLite;

namespace DbUp
{
    public static class SQLiteExtensions
    {
        /// <summary>Upgrades the SQLite database of the connection string; the journal table is "SchemaVersions".</summary>
        public static UpgradeEngineBuilder SQLiteDatabase(this SupportedDatabases supported, string connectionString)
        {
            var builder = new UpgradeEngineBuilder();
            builder.Configure(c => c.ConnectionManager = new SQLiteConnectionManager(connectionString));
            builder.Configure(c => c.ScriptExecutor = new SQLiteScriptExecutor(() => c.ConnectionManager, () => c.Log, null,
                () => c.VariablesEnabled, c.ScriptPreprocessors, () => c.Journal));
            builder.Configure(c => c.Journal = new SQLiteTableJournal(() => c.ConnectionManager, () => c.Log, "SchemaVersions"));
            return builder;
        }
    }
}
