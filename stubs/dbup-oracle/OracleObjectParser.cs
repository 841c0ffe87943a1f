// Stand-in for the dbup-oracle package: Oracle quotes names with double quotes.
using DbUp.Support;

namespace DbUp.Oracle
{
    public class OracleObjectParser : SqlObjectParser
    {
        public OracleObjectParser() : base("\"", "\"")
        {
        }
    }
}
