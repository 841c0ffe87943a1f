// Stand-in for the dbup-mysql package: the table in which DbUp records the scripts run on MySQL.
using System;
using DbUp.Engine.Output;
using DbUp.Engine.Transactions;
using DbUp.Support;

namespace DbUp.MySql
{
    public class MySqlTableJournal : TableJournal
    {
        public MySqlTableJournal(Func<IConnectionManager> connectionManager, Func<IUpgradeLog> logger, string schema, string table)
            : base(connectionManager, logger, new MySqlObjectParser(), schema, table)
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
    schemaversionid INT NOT NULL AUTO_INCREMENT,
    ScriptName VARCHAR(255) NOT NULL,
    Applied TIMESTAMP NOT NULL,
    CONSTRAINT {quotedPrimaryKeyName} PRIMARY KEY (schemaversionid)
)";
        }

        /// <summary>Looks for the journal in the connection's own database only.</summary>
        protected override string DoesTableExistSql()
        {
            return $"SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = '{UnquotedSchemaTableName}'";
        }
    }
}
