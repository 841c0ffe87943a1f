// Stand-in for the dbup-sqlite package: SQLite quotes names with double quotes.
using DbUp.Support;

namespace DbUp.SQLite
{
    public class SQLiteObjectParser : SqlObjectParser
    {
        public SQLiteObjectParser() : base("\"", "\"")
        {
        }
    }
}
