/*
 * Lets callers run a migration from a ParametrosSqlConnection. migration passes its connection
 * string and type to DBMigrationFactory and keeps the migrator it returns, and isCorrect and
 * countTable forward to that stored migrator.
 */
using Common.DataBases;
using Common.Enum;
using Common.src.Enum;

namespace DataMigrations.Impl
{
    public class DBMigrationImpl : IDBMigrationImpl
    {
        private DBMigrationFactory _dbMigrationFactory;
        private IDBMigration _dbmigration = null;

        public DBMigrationImpl()
        {
            _dbMigrationFactory = new DBMigrationFactory();
        }

        public void migration(ParametrosSqlConnection parametros, string pathScriptsDir)
        {
            // A null parametros is ignored and leaves any earlier migrator in place; if none was
            // stored yet, isCorrect and countTable throw a NullReferenceException.
            if (parametros != null)
            {
                _dbmigration = _dbMigrationFactory.ApplyMigrations(parametros.ConnectionStrings, parametros.conType, pathScriptsDir);
            }
        }

        public bool isCorrect()
        {
            return _dbmigration.isSuccessful();
        }

        public int countTable()
        {
            return _dbmigration.countTable();
        }

        /// <summary>
        /// Runs a migration through the factory without storing the returned migrator, so isCorrect
        /// and countTable never see this run.
        /// </summary>
        private void addAttributeMigracion(string connectionString, TypeDB typeDB, string pathScriptsDir)
        {
            _dbMigrationFactory.ApplyMigrations(connectionString, typeDB, pathScriptsDir);
        }
    }
}
