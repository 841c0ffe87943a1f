// Stand-in for the dbup-oracle package: the table in which DbUp records the scripts run on Oracle.
using System;
using DbUp.Engine.Output;
using DbUp.Engine.Transactions;
using DbUp.Support;

namespace DbUp.Oracle
{
    public class OracleTableJournal : TableJournal
    {
        public OracleTableJournal(Func<IConnectionManager> connectionManager, Func<IUpgradeLog> logger, string schema, string table)
            : base(connectionManager, logger, new OracleObjectParser(), schema, table)
        {
        }

        /// <summary>Oracle binds by position: the script name first, then the time applied.</summary>
        protected override string GetInsertJournalEntrySql(string scriptName, string applied)
        {
            return $"INSERT INTO {FqSchemaTableName} (ScriptName, Applied) VALUES (:scriptName, :applied)";
        }

        protected override string GetJournalEntriesSql()
        {
            return $"SELECT ScriptName FROM {FqSchemaTableName} ORDER BY ScriptName";
        }

        protected override string CreateSchemaTableSql(string quotedPrimaryKeyName)
        {
            return $@"CREATE TABLE {FqSchemaTableName}
(
    schemaversionid NUMBER(10) GENERATED ALWAYS AS IDENTITY,
    ScriptName VARCHAR2(255) NOT NULL,
    Applied TIMESTAMP NOT NULL,
    CONSTRAINT {quotedPrimaryKeyName} PRIMARY KEY (schemaversionid)
)";
        }

        protected override string DoesTableExistSql()
        {
            return $"SELECT 1 FROM USER_TABLES WHERE TABLE_NAME = '{UnquotedSchemaTableName}'";
        }
    }
}
