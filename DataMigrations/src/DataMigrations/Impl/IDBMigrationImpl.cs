/*
 * Alternate migration contract that takes connection parameters explicitly, with a correctness
 * check and a count.
 */
using Common.DataBases;

namespace DataMigrations.Impl
{
    public interface IDBMigrationImpl
    {

        bool isCorrect();
        void migration(ParametrosSqlConnection parametros, string pathScriptsDir);
        int countTable();

    }

}
