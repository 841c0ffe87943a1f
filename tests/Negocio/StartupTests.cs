using System.IO;
using Common.DataBases;
using Common.Enum;
using Common.src.Utilerias.Security;
using Negocio;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class StartupTests
    {
        /// <summary>
        /// A first start on an empty database: the settings file is read, the Storage folders are
        /// made and the migrations create the schema behind the connection; the repositories'
        /// connection, built from the configuration, opens too.
        /// </summary>
        [Fact]
        public void FirstStartReadsTheSettingsAndCreatesFoldersAndSchema()
        {
            TestDatabase.Fresh("desktop_startup");
            string raiz = Path.Combine(Path.GetTempPath(), "desktop_startup");
            // Removes the old tree, so the Logos folder asserted below can only have been made by
            // init.
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            string carpetaConfig = Path.Combine(raiz, "Config");
            Directory.CreateDirectory(carpetaConfig);
            // The settings live in Config, while PathLogos points at the sibling folder
            // raiz/Logos.
            File.WriteAllText(Path.Combine(carpetaConfig, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n" +
                "  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n" +
                "  Port: \"3306\"\n" +
                "  Database: desktop_startup\n" +
                $"  User: {TestDatabase.User}\n" +
                $"  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n" +
                "Storage:\n" +
                $"  PathLogos: {Path.Combine(raiz, "Logos")}\n");

            var startup = new Startup(carpetaConfig);
            startup.init();

            Assert.Equal("desktop_startup", Startup.Configuracion.Server.Database);
            Assert.True(Directory.Exists(Path.Combine(raiz, "Logos")));
            using (var conexion = startup.getConnection())
            {
                conexion.Open();
                using (var comando = conexion.CreateCommand())
                {
                    // A count above zero proves only that the migrations created some table in
                    // this schema, not any particular one.
                    comando.CommandText = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = 'desktop_startup'";
                    Assert.True(System.Convert.ToInt32(comando.ExecuteScalar()) > 0);
                }
            }
            // A second connection, built by DBConnection from the loaded configuration. It proves
            // those settings open on their own, apart from getConnection().
            using (var conexion = DBConnection.GetConnection(Startup.Configuracion, TypeDB.Mysql))
            {
                conexion.Open();
            }
        }
    }
}
