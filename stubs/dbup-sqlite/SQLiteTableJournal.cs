// Stand-in for the dbup-sqlite package: the table in which DbUp records the scripts run on SQLite.
using System;
using DbUp.Engine.Output;
using DbUp.Engine.Transactions;
using DbUp.Support;

namespace DbUp.SQLite
{
    public class SQLiteTableJournal : TableJournal
    {
        public SQLiteTableJournal(Func<IConnectionManager> connectionManager, Func<IUpgradeLog> logger, string table)
            : base(connectionManager, logger, new SQLiteObjectParser(), null, table)
        {
        }

        protected override string GetInsertJournalEntrySql(string scriptName, string applied)
        {
            return $"INSERT INTO {FqSchemaTableName} (ScriptName, Applied) VALUES ({scriptName}, {applied})";
        }

        protected override string GetJournalEntriesSql()
        {
            return $"SELECT ScriptName FROM {FqSchemaTableName} ORDER BY ScriptName";
        }

        protected override string CreateSchemaTableSql(string quotedPrimaryKeyName)
        {
            return $@"CREATE TABLE {FqSchemaTableName}
(
    SchemaVersionID INTEGER CONSTRAINT {quotedPrimaryKeyName} PRIMARY KEY AUTOINCREMENT NOT NULL,
    ScriptName TEXT NOT NULL,
    Applied DATETIME NOT NULL
)";
        }

        protected override string DoesTableExistSql()
        {
            return $"SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = '{UnquotedSchemaTableName}'";
        }
    }
}
