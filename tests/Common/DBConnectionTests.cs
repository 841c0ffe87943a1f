/*
 * Runs DBConnection against a MariaDB test server. The MariaDB helper prepares a database and
 * settings pointing at it. One test opens a connection from those settings and checks which
 * database it reached. The other passes an AES-encrypted password and checks that a working
 * connection results.
 */
using Common.DataBases;
using Common.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

namespace Tests.Common
{
    public class DBConnectionTests
    {
        /// <summary>
        /// TestDatabase.Fresh runs first so each test works on its own database named by the
        /// argument.
        /// </summary>
        private static Configuracion MariaDB(string database)
        {
            TestDatabase.Fresh(database);
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;
            return configuracion;
        }

        [Fact]
        public void ConnectionFromSettingsOpensTheConfiguredMariaDB()
        {
            var configuracion = MariaDB("t015_dbconnection");
            // The stored engine name Mysql is parsed into the TypeDB value passed to
            // GetConnection.
            var typeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
            // A connection built for another engine before (as the SQLite backup does) must not
            // decide the format of this one.
            new DBConnection(new ParametrosSqlConnection { conType = TypeDB.Sqlite });

            using (var connection = DBConnection.GetConnection(configuracion, typeDB))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "SELECT DATABASE()";
                    // SELECT DATABASE() returns the schema the session is using, which proves the
                    // configured Database reached the connection string.
                    Assert.Equal("t015_dbconnection", cmd.ExecuteScalar());
                }
            }
        }

        [Fact]
        public void StoredPasswordIsDecryptedForTheConnectionString()
        {
            var configuracion = MariaDB("t015_dbpassword");
            var parametros = new ParametrosSqlConnection
            {
                DataSource = configuracion.Server.Host,
                Port = configuracion.Server.Port,
                Database = configuracion.Server.Database,
                UserID = configuracion.Server.User,
                Password = EncryptAESHelp.EncryptKey(TestDatabase.Password),
                conType = TypeDB.Mysql
            };

            using (var connection = new DBConnection(parametros).GetConnection())
            {
                connection.Open();
                Assert.Equal(System.Data.ConnectionState.Open, connection.State);
            }
            // Confirms the premise: the encrypted form does not contain the plain password, so the
            // open connection above needed the decryption.
            Assert.DoesNotContain(TestDatabase.Password, EncryptAESHelp.EncryptKey(TestDatabase.Password));
        }
    }
}
