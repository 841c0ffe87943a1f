/*
 * Migration contract: run scripts from a directory, then check success and a count.
 */
using Common.DataBases;

namespace DataMigrations
{
    public interface IDBMigration
    {
        void up(string pathScriptsDir);
        bool isSuccessful();

        int countTable();

    }

}
