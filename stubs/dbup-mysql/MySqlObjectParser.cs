// Stand-in for the dbup-mysql package: MySQL quotes names with back-ticks.
using DbUp.Support;

namespace DbUp.MySql
{
    public class MySqlObjectParser : SqlObjectParser
    {
        public MySqlObjectParser() : base("`", "`")
        {
        }
    }
}
