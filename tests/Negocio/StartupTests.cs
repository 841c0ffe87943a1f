/*
 * Runs the program's startup and two services against fresh MySQL databases. The first test writes
 * a settings file with an encrypted password, runs Startup.init, and checks the loaded
 * configuration, the logos folder, the migrated schema and a second connection built from the
 * configuration. The second imports a store, adds a company and a certificate file, runs the full
 * delete and checks that both are gone. The third stores one CSF request and counts it with
 * countCsf's default arguments.
 */
using System;
using System.IO;
using System.Linq;
using Common.DataBases;
using Common.Enum;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Documento_SAT;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Servicio.CerrarSesion;
using Negocio.src.Servicio.Documento_SAT;
using Negocio.src.Servicio.Empresas_;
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
            // Removing any earlier run's folder means the test starts with no Logos folder, so the
            // later Directory.Exists check shows that init created it.
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            string carpetaConfig = Path.Combine(raiz, "Config");
            Directory.CreateDirectory(carpetaConfig);
            // The password is written through EncryptAESHelp.EncryptKey, and Port is quoted,
            // matching the string type that Server.Port has.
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
            // init reads the file from the folder given to the constructor and fills the static
            // Startup.Configuracion that the asserts below read.
            startup.init();

            Assert.Equal("desktop_startup", Startup.Configuracion.Server.Database);
            Assert.True(Directory.Exists(Path.Combine(raiz, "Logos")));
            using (var conexion = startup.getConnection())
            {
                conexion.Open();
                using (var comando = conexion.CreateCommand())
                {
                    // A nonzero table count in the schema shows that the migrations ran on the
                    // empty database.
                    comando.CommandText = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = 'desktop_startup'";
                    Assert.True(System.Convert.ToInt32(comando.ExecuteScalar()) > 0);
                }
            }
            // A second connection, built by DBConnection from the loaded configuration, must open
            // as well.
            using (var conexion = DBConnection.GetConnection(Startup.Configuracion, TypeDB.Mysql))
            {
                conexion.Open();
            }
        }

        /// <summary>
        /// Logging out of a started program that stores a company and a certificate but no invoice
        /// clears them: the company table and the certificate folder are left empty.
        /// </summary>
        [Fact]
        public void LogoutWithoutInvoicesClearsCompaniesAndCertificates()
        {
            var startup = Importacion.Importar("cerrar_sesion", new[] { "AAA010101AAA" });
            string raiz = Path.Combine(Path.GetTempPath(), "cerrar_sesion");
            // Only Server is taken from the started configuration; the storage paths are set here
            // so the delete works on test folders.
            var configuracion = new Configuracion { Server = Startup.Configuracion.Server };
            // The XML, ZIP, WS ZIP and backup paths all point to one folder named vacia, which the
            // test does not create.
            configuracion.Storage.PathXMLs = configuracion.Storage.PathZIP = configuracion.Storage.PathZIPWSSAT =
                configuracion.Storage.PathRespaldos = Path.Combine(raiz, "vacia");
            configuracion.Storage.PathCertificadoPFX = Path.Combine(raiz, "PFX");
            Directory.CreateDirectory(configuracion.Storage.PathCertificadoPFX);
            File.WriteAllText(Path.Combine(configuracion.Storage.PathCertificadoPFX, "AAA010101AAA.pfx"), "pfx");
            var empresas = new EmpresasService(startup.getConnection(), configuracion);
            empresas.add(new EmpresaModel { RFC = "AAA010101AAA", TipoCredencial = TipoCredencial.CIEC });

            // eliminarTodoCompleto must clear both the company table and the certificate folder
            // when no invoices are stored.
            new EliminarCompletoService(startup.getConnection(), configuracion).eliminarTodoCompleto();

            Assert.Empty(empresas.getAll());
            Assert.Empty(Directory.GetFiles(configuracion.Storage.PathCertificadoPFX));
        }

        /// <summary>
        /// Counting the stored CSF requests with the count's default arguments (no search) gives
        /// all of them.
        /// </summary>
        [Fact]
        public void CsfCountWithDefaultArgumentsCountsEveryRequest()
        {
            var startup = Importacion.Importar("documentos_sat_cuenta", new[] { "AAA010101AAA" });
            var servicio = new ConsultaDocumentoSATService(startup.getConnection(), Startup.Configuracion);
            // One request is stored, so countCsf called with no arguments must return 1.
            servicio.add(new ConsultaDocumentoSATModel { RFC = "AAA010101AAA", Estatus = "OK", Archivo = "csf.pdf", Carpeta = "CSF", TipoDocumento = TipoDocumentoSAT.CSF.ToString(), FechaSolicitud = new DateTime(2026, 9, 1) });

            Assert.Equal(1, servicio.countCsf().Result);
        }
    }
}
