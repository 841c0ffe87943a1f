// Stand-in for the dbup-sqlite package: opens System.Data.SQLite connections for DbUp.
using System.Collections.Generic;
using System.Data.SQLite;
using DbUp.Engine.Transactions;

namespace DbUp.SQLite
{
    public class SQLiteConnectionManager : DatabaseConnectionManager
    {
        public SQLiteConnectionManager(string connectionString)
            : base(new DelegateConnectionFactory(log => new SQLiteConnection(connectionString)))
        {
        }

        /// <summary>
        /// SQLite runs every ';'-separated statement of one command, so a script is sent whole; a
        /// script with nothing but white space sends nothing.
        /// </summary>
        public override IEnumerable<string> SplitScriptIntoCommands(string scriptContents)
        {
            if (!string.IsNullOrWhiteSpace(scriptContents))
                yield return scriptContents;
        }
    }
}
