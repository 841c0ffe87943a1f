using AccesoDatosYaml;
using Common.DataBases;
using Common.Enum;
using Common.src.contractos;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using DataMigrations.Impl;
using System;
using System.Data;
using System.IO;

namespace Negocio
{
    /// <summary>
    /// The program's start, shared by the desktop app and the consoles: reads the settings file
    /// through the YAML reader into Configuracion, creates the Storage folders that are missing,
    /// builds the database connection from Server and brings the schema up to date with the
    /// migrations.
    /// </summary>
    public class Startup
    {
        /// <summary>
        /// Name of the settings file, in the folder given to the constructor or else in
        /// Storage.PathConfig; a copy ships beside the program and is placed there on the first start.
        /// ConfiguracionService saves the settings under the same name (key "appConfigurations").
        /// </summary>
        public const string ARCHIVO_CONFIGURACION = "appConfigurations.yaml";

        public static Configuracion Configuracion { get; set; }

        private readonly string _pathConfig;
        private DBConnection _dbConnection;

        /// <param name="pathConfig">Folder of the settings file; null takes Storage.PathConfig.</param>
        public Startup(string pathConfig)
        {
            _pathConfig = pathConfig;
        }

        public void init()
        {
            string carpeta = _pathConfig ?? new Storage().PathConfig;
            string archivo = Path.Combine(carpeta, ARCHIVO_CONFIGURACION);
            if (!File.Exists(archivo))
            {
                Directory.CreateDirectory(carpeta);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ARCHIVO_CONFIGURACION), archivo);
            }

            IConfiguracionReader<Configuracion> configuracionReader = new ConfiguracionReaderYaml();
            Configuracion configuracion = configuracionReader.deserializar(File.ReadAllText(archivo));
            // The file keeps the password encrypted; the repositories connect with Password2.
            configuracion.Server.Password2 = EncryptAESHelp.DecryptKey(configuracion.Server.Password);
            crearCarpetas(configuracion.Storage);
            copiarFaltantes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt"), configuracion.Storage.PathXLST);
            copiarFaltantes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "img"), configuracion.Storage.PathImg);

            ParametrosSqlConnection parametros = new ParametrosSqlConnection
            {
                conType = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd),
                DataSource = configuracion.Server.Host,
                Port = configuracion.Server.Port,
                Database = configuracion.Server.Database,
                UserID = configuracion.Server.User,
                Password = configuracion.Server.Password,
                PathSqlite = configuracion.Storage.PathDBSqlite,
            };
            _dbConnection = new DBConnection(parametros);
            parametros.ConnectionStrings = _dbConnection.GetConnectionPathString();

            IDBMigrationImpl migraciones = new DBMigrationImpl();
            migraciones.migration(parametros, configuracion.Storage.PathScript);
            migraciones.isCorrect();

            Configuracion = configuracion;
        }

        public IDbConnection getConnection()
        {
            return _dbConnection.GetConnection();
        }

        /// <summary>Copies the files shipped beside the program (stylesheets, images) into their Storage folder where missing.</summary>
        private static void copiarFaltantes(string origen, string destino)
        {
            if (!Directory.Exists(origen)) return;
            foreach (string archivo in Directory.GetFiles(origen, "*", SearchOption.AllDirectories))
            {
                string copia = Path.Combine(destino, archivo.Substring(origen.Length + 1));
                if (File.Exists(copia)) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(copia));
                File.Copy(archivo, copia);
            }
        }

        private static void crearCarpetas(Storage storage)
        {
            foreach (var propiedad in typeof(Storage).GetProperties())
            {
                string path = propiedad.GetValue(storage) as string;
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
        }
    }
}
