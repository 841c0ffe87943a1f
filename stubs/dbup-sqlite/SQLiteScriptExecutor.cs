// Stand-in for the dbup-sqlite package: runs the scripts' commands on SQLite.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using DbUp.Engine;
using DbUp.Engine.Output;
using DbUp.Engine.Transactions;
using DbUp.Support;

namespace DbUp.SQLite
{
    public class SQLiteScriptExecutor : ScriptExecutor
    {
        public SQLiteScriptExecutor(Func<IConnectionManager> connectionManagerFactory, Func<IUpgradeLog> log, string schema,
            Func<bool> variablesEnabled, IEnumerable<IScriptPreprocessor> scriptPreprocessors, Func<IJournal> journalFactory)
            : base(connectionManagerFactory, new SQLiteObjectParser(), log, schema, variablesEnabled, scriptPreprocessors, journalFactory)
        {
        }

        /// <summary>A SQLite database has no schemas to create.</summary>
        protected override string GetVerifySchemaSql(string schema)
        {
            throw new NotSupportedException("SQLite has no schemas: " + schema);
        }

        protected override void ExecuteCommandsWithinExceptionHandler(int index, SqlScript script, Action executeCommand)
        {
            try
            {
                executeCommand();
            }
            catch (SQLiteException exception)
            {
                Log().LogInformation("SQLite exception has occurred in script: '{0}'", script.Name);
                Log().LogError("Script block number: {0}; Result code: {1}; Message: {2}", index, exception.ResultCode, exception.Message);
                Log().LogError(exception.ToString());
                throw;
            }
        }
    }
}
