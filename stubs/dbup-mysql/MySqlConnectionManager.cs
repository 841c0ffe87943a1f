// Stand-in for the dbup-mysql package: opens MySql.Data connections for DbUp.
using System.Collections.Generic;
using DbUp.Engine.Transactions;
using MySql.Data.MySqlClient;

namespace DbUp.MySql
{
    public class MySqlConnectionManager : DatabaseConnectionManager
    {
        public MySqlConnectionManager(string connectionString)
            : base(new DelegateConnectionFactory(log => new MySqlConnection(connectionString)))
        {
        }

        /// <summary>
        /// The MySQL client runs several ';'-separated statements in one command, so a script is
        /// sent whole; a script with nothing but white space sends nothing.
        /// </summary>
        public override IEnumerable<string> SplitScriptIntoCommands(string scriptContents)
        {
            if (!string.IsNullOrWhiteSpace(scriptContents))
                yield return scriptContents;
        }
    }
}
