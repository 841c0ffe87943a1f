// Stand-in for the dbup-mysql package: runs the scripts' commands on MySQL.
using System;
using System.Collections.Generic;
using DbUp.Engine;
using DbUp.Engine.Output;
using DbUp.Engine.Transactions;
using DbUp.Support;
using MySql.Data.MySqlClient;

namespace DbUp.MySql
{
    public class MySqlScriptExecutor : ScriptExecutor
    {
        public MySqlScriptExecutor(Func<IConnectionManager> connectionManagerFactory, Func<IUpgradeLog> log, string schema,
            Func<bool> variablesEnabled, IEnumerable<IScriptPreprocessor> scriptPreprocessors, Func<IJournal> journalFactory)
            : base(connectionManagerFactory, new MySqlObjectParser(), log, schema, variablesEnabled, scriptPreprocessors, journalFactory)
        {
        }

        protected override string GetVerifySchemaSql(string schema)
        {
            return "CREATE DATABASE IF NOT EXISTS " + QuoteSqlObjectName(schema);
        }

        protected override void ExecuteCommandsWithinExceptionHandler(int index, SqlScript script, Action executeCommand)
        {
            try
            {
                executeCommand();
            }
            catch (MySqlException exception)
            {
                Log().LogInformation("MySql exception has occurred in script: '{0}'", script.Name);
                Log().LogError("Script block number: {0}; MySql error code: {1}; Number {2}; Message: {3}", index, exception.Code, exception.Number, exception.Message);
                Log().LogError(exception.ToString());
                throw;
            }
        }
    }
}
