/*
 * Picks the SqlKata compiler that renders queries in the SQL dialect of the given TypeDB, building
 * a new instance on each call.
 */
using Common.Enum;
using SqlKata.Compilers;

namespace Common.src.DataBase.SqlKataUtil
{
    /// <summary>
    /// SqlKata compiler that writes the SQL dialect of each engine.
    /// </summary>
    public class KataCompilerFactory
    {
        public static Compiler selectDB(TypeDB typeDB)
        {
            Compiler compiler;
            switch (typeDB)
            {
                case TypeDB.Mysql:
                    compiler = new MySqlCompiler();
                    break;
                case TypeDB.SqlServer:
                    compiler = new SqlServerCompiler();
                    break;
                case TypeDB.Oracle:
                    compiler = new OracleCompiler();
                    break;
                // Sqlite and any value outside the enum, such as (TypeDB)7, land here, so the
                // result is never null.
                default:
                    compiler = new SqliteCompiler();
                    break;
            }
            return compiler;
        }
    }
}
