/*
 * Builds connection strings for MySQL, SQL Server, Oracle and SQLite from a
 * ParametrosSqlConnection or a folder path. Methods without SinEncriptar in their name first pass
 * the stored password through EncryptAESHelp.DecryptKey, while the SinEncriptar ones use it as
 * given. MySQL, Oracle and SQLite strings are built by plain concatenation, so values go in
 * unescaped. The SQL Server variants use SqlConnectionStringBuilder, which quotes values as
 * needed.
 */
using System.Data.SqlClient;

namespace Common.Utilerias
{
    public class ConnectionStringDatabase
    {
        /// <summary>
        /// Static and settable, so a change here affects every later call to the one-argument
        /// ConnectionStringSqlite in the process.
        /// </summary>
        public static string sqlDbFileName { get; set; } = "CFD.db";
        public static string ConnectionStringMysql(Common.DataBases.ParametrosSqlConnection parametros)
        {

            string connectionString = "Server=" + parametros.DataSource + ";Database=" + parametros.Database + ";port=" + parametros.Port + ";User Id=" + parametros.UserID + ";password=" + Common.src.Utilerias.Security.EncryptAESHelp.DecryptKey(parametros.Password) + ";default command timeout=200000;tablecache=true;MinimumPoolSize=10;maximumpoolsize=50;";
            return connectionString;
        }


        public static string ConnectionStringMysqlSinEncriptar(Common.DataBases.ParametrosSqlConnection parametros)
        {

            // Beyond the password handling, this differs from ConnectionStringMysql in that it
            // also adds Pooling=True.
            string connectionString = "Server=" + parametros.DataSource + ";Database="+ parametros.Database + ";port="+ parametros.Port + ";User Id=" +parametros.UserID + ";password=" + parametros.Password + ";Pooling=True;default command timeout=200000;tablecache=true;MinimumPoolSize=10;maximumpoolsize=50;";
            return connectionString;
        }
        public static string ConnectionStringSqlServerSinEncriptarPassword(Common.DataBases.ParametrosSqlConnection parametros)
        {

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = parametros.DataSource;
            builder.UserID = parametros.UserID;
            builder.Password = parametros.Password;
            builder.InitialCatalog = parametros.Database;
            builder.AsynchronousProcessing = true;
            builder.MultipleActiveResultSets = true;
            // ConnectTimeout is in seconds. Both SQL Server methods turn on
            // MultipleActiveResultSets, so several readers can stay open on one connection.
            builder.ConnectTimeout = 100000;
            builder.MaxPoolSize = 100000;
            builder.Pooling = true;
            return builder.ConnectionString;
        }

        public static string ConnectionStringSqlServer(Common.DataBases.ParametrosSqlConnection parametros)
        {

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = parametros.DataSource;
            builder.UserID = parametros.UserID;
            builder.Password = Common.src.Utilerias.Security.EncryptAESHelp.DecryptKey(parametros.Password);
            builder.InitialCatalog = parametros.Database;
            builder.AsynchronousProcessing = true;
            builder.MultipleActiveResultSets = true;
            builder.ConnectTimeout = 100000;
            builder.MaxPoolSize = 100000;
            builder.Pooling = true;
            return builder.ConnectionString;
        }


        public static string ConnectionStringOracle(Common.DataBases.ParametrosSqlConnection parametros)
        {

            // Uses Data Source where the MySQL strings use Server, and includes Port as given.
            string connectionString = "Data Source=" + parametros.DataSource + ";Database=" + parametros.Database + ";port=" + parametros.Port + ";User Id=" + parametros.UserID + ";password=" + Common.src.Utilerias.Security.EncryptAESHelp.DecryptKey(parametros.Password) + ";";
            return connectionString;
        }



        public static string ConnectionStringSqlite(string pathDB)
        {

            // The file name is appended after a backslash, so pathDB "C:\datos" gives "Data
            // Source=C:\datos\CFD.db" while sqlDbFileName keeps its default. A pathDB that already
            // ends in a backslash gives a doubled one.
            string connectionString = "Data Source=" + pathDB + "\\" + sqlDbFileName + ";Version=3; Synchronous=off;  journal_mode = MEMORY;  Pooling=True;Max Pool Size=100;PRAGMA busy_timeout = 5000; ";
            return connectionString;
        }

        public static string ConnectionStringSqlite(string pathDB, string nombreBD)
        {

            // Same as the overload above, except the caller supplies the file name instead of
            // sqlDbFileName.
            string connectionString = "Data Source=" + pathDB + "\\" + nombreBD + ";Version=3; Synchronous=off;  journal_mode = MEMORY;  Pooling=True;Max Pool Size=100; PRAGMA busy_timeout = 5000;";
            return connectionString;
        }


    }
}
