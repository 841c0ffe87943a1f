/*
 * Picks the FluentMigrator-based migrator that matches typeDB, builds it with the connection
 * string and runs its up step at once. The returned object therefore already holds the outcome,
 * which callers read through isSuccessful and countTable. An unsupported TypeDB value throws
 * before any database is touched.
 */
using Common.Enum;
using DataMigrations.src.Impl.FluentMigrations;

namespace DataMigrations
{
    public class DBMigrationFactory
    {
        public IDBMigration ApplyMigrations(string connectionString, TypeDB typeDB, string pathScriptsDir)
        {
            IDBMigration dbMigration = null;
            switch (typeDB)
            {
                case TypeDB.Sqlite:
                    dbMigration = new DBFluentMigrationSqlite(connectionString);
                    dbMigration.up(pathScriptsDir);
                    break;
                case TypeDB.Mysql:
                    dbMigration = new DBFluentMigrationMysql(connectionString);
                    dbMigration.up(pathScriptsDir);
                    break;
                case TypeDB.SqlServer:
                    dbMigration = new DBFluentMigrationSqlServer(connectionString);
                    dbMigration.up(pathScriptsDir);
                    break;
                default:
                    // Reached for any TypeDB value other than the three handled, so no migrator is
                    // built or returned.
                    throw new System.Exception("Tipo de base de datos no permitida");
            }
            return dbMigration;
        }
    }
}
