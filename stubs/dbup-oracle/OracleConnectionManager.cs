// Stand-in for the dbup-oracle package: connections through the registered Oracle ADO.NET provider,
// scripts split into the single statements that Oracle runs one at a time.
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using DbUp.Engine.Transactions;

namespace DbUp.Oracle
{
    public class OracleConnectionManager : DatabaseConnectionManager
    {
        public const string ProviderName = "Oracle.ManagedDataAccess.Client";

        public OracleConnectionManager(string connectionString)
            : base(new DelegateConnectionFactory(log =>
            {
                var connection = DbProviderFactories.GetFactory(ProviderName).CreateConnection();
                connection.ConnectionString = connectionString;
                return connection;
            }))
        {
        }

        /// <summary>
        /// A line holding only "/" ends a block (PL/SQL blocks are sent whole); within the other
        /// chunks a ';' at the end of a line ends a statement, which is sent without it.
        /// </summary>
        public override IEnumerable<string> SplitScriptIntoCommands(string scriptContents)
        {
            foreach (var chunk in Regex.Split(scriptContents ?? "", @"^\s*/\s*$", RegexOptions.Multiline))
            {
                if (Regex.IsMatch(chunk, @"\b(BEGIN|DECLARE)\b", RegexOptions.IgnoreCase))
                {
                    if (!string.IsNullOrWhiteSpace(chunk)) yield return chunk.Trim();
                    continue;
                }
                foreach (var statement in Regex.Split(chunk, @";\s*$", RegexOptions.Multiline).Select(s => s.Trim()))
                {
                    if (statement.Length > 0) yield return statement;
                }
            }
        }
    }
}
