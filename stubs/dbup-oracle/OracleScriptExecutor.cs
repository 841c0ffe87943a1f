// Stand-in for the dbup-oracle package: runs the scripts' commands on Oracle.
using System;
using System.Collections.Generic;
using System.Data.Common;
using DbUp.Engine;
using DbUp.Engine.Output;
using DbUp.Engine.Transactions;
using DbUp.Support;

namespace DbUp.Oracle
{
    public class OracleScriptExecutor : ScriptExecutor
    {
        public OracleScriptExecutor(Func<IConnectionManager> connectionManagerFactory, Func<IUpgradeLog> log, string schema,
            Func<bool> variablesEnabled, IEnumerable<IScriptPreprocessor> scriptPreprocessors, Func<IJournal> journalFactory)
            : base(connectionManagerFactory, new OracleObjectParser(), log, schema, variablesEnabled, scriptPreprocessors, journalFactory)
        {
        }

        /// <summary>An Oracle schema is a user, which this runner does not create.</summary>
        protected override string GetVerifySchemaSql(string schema)
        {
            throw new NotSupportedException("Oracle schemas are users and must exist before the upgrade: " + schema);
        }

        protected override void ExecuteCommandsWithinExceptionHandler(int index, SqlScript script, Action executeCommand)
        {
            try
            {
                executeCommand();
            }
            catch (DbException exception)
            {
                Log().LogInformation("Oracle exception has occurred in script: '{0}'", script.Name);
                Log().LogError("Script block number: {0}; Error code: {1}; Message: {2}", index, exception.ErrorCode, exception.Message);
                Log().LogError(exception.ToString());
                throw;
            }
        }
    }
}
