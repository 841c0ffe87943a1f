/*
 * Copies the configured SQLite database into a new file under a "Respaldos" folder beside it,
 * using the SQLite online backup API. Connection strings for the source and destination are both
 * built through DBConnection, and only the destination path and file name differ. The method
 * returns true only after the copy finishes and both connections are closed. Any exception is
 * logged and the method returns false.
 */
using Common.DataBases;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using System;
using System.Data.SQLite;
using System.IO;

namespace Negocio.src.Servicio.SQLiteRespaldos
{
    public class SQliteRespaldo
    {
        /// <summary>
        /// This static field is computed once, when the type is first initialized, so every later
        /// call in the same process targets the same file name. The name holds the day, month,
        /// year, hour, minute and second, with a double underscore because the prefix ends in "_"
        /// and the format begins with "_".
        /// </summary>
        private static String NOMBRE_DB_RESPALDO = "CFDIRespaldo_" + DateTime.Now.ToString("_ddMMyyyy_HHmmss") + ".db";

        public static bool respaldar(Configuracion Configuracion)
        {
            bool HuboRespado = false;

            try
            {
                // Any GestorBd other than these two exact spellings skips the backup and returns
                // false.
                if (Configuracion.Server.GestorBd != "SQLite" && Configuracion.Server.GestorBd != "Sqlite")
                {
                    return HuboRespado;
                }
                if (Configuracion == null)
                {
                    LoggerService.LogError("Error al respaldar la base de datos | Configuracion nula", TipoLog.LOG_INFO);
                    return HuboRespado;
                }

                LoggerService.LogInfo("Iniciando el respaldo de la base de datos de SQlite", TipoLog.LOG_INFO);

                #region Conexion base de datos al Db del sqlite
                ParametrosSqlConnection parametroSql = new ParametrosSqlConnection()
                {
                    DataSource = Configuracion.Server.Host,
                    Port = Configuracion.Server.Port,
                    Database = Configuracion.Server.Database,
                    UserID = Configuracion.Server.User,
                    Password = Configuracion.Server.Password,
                    PathSqlite = Configuracion.Storage.PathDBSqlite,
                    conType = Common.Enum.TypeDBParse.TypeDbParseStringToObject(Configuracion.Server.GestorBd)
                };
                DBConnection ConSource = new DBConnection(parametroSql);
                // The source connection string comes from the configured server values and
                // PathDBSqlite, with conType parsed from GestorBd.
                string ConDatabaseString = ConSource.GetConnectionPathString();
                #endregion

                #region Construción de la conexión a la db de respaldo
                //Comprobamos que elk directorio exista
                string PathSqliteBackup = Configuracion.Storage.PathDBSqlite;
                // The backup folder is PathDBSqlite\Respaldos. Directory.CreateDirectory also
                // creates any missing parent folders.
                PathSqliteBackup = Path.Combine(PathSqliteBackup, "Respaldos");
                if (!Directory.Exists(PathSqliteBackup))
                {
                    Directory.CreateDirectory(PathSqliteBackup);
                }

                // Matches the source parameters except that PathSqlite points at the backup folder
                // and DatabaseSqlite names the backup file.
                ParametrosSqlConnection parametroSqlBackup = new ParametrosSqlConnection()
                {
                    DataSource = Configuracion.Server.Host,
                    Port = Configuracion.Server.Port,
                    Database = Configuracion.Server.Database,
                    UserID = Configuracion.Server.User,
                    Password = Configuracion.Server.Password,
                    PathSqlite = PathSqliteBackup,
                    conType = Common.Enum.TypeDBParse.TypeDbParseStringToObject(Configuracion.Server.GestorBd),
                    DatabaseSqlite = NOMBRE_DB_RESPALDO
                };
                DBConnection ConDes = new DBConnection(parametroSqlBackup);
                string ConRespaldoDbString = ConDes.GetConnectionPathString();
                #endregion

                #region Respaldar la conexion

                SQLiteConnection connection = new SQLiteConnection(ConDatabaseString);
                connection.Open();

                // The destination must be open before BackupDatabase is called.
                SQLiteConnection DestDb = new SQLiteConnection(ConRespaldoDbString);
                DestDb.Open(); // open destination db.   

                // Passing -1 pages copies the whole database in a single step, with no progress
                // callback (null) and a retry delay of 0.
                connection.BackupDatabase(DestDb, "main", "main", -1, null, 0); // Backup to container main.    

                connection.Close();
                DestDb.Close();

                #endregion

                // Reached only after the copy and both Close calls succeed. Otherwise the catch
                // leaves this false.
                HuboRespado = true;

                LoggerService.LogInfo("Terminando el respaldo de la base de datos de SQlite", TipoLog.LOG_INFO);

            }
            catch (Exception ex)
            {
                // The exception is logged with its message, and false is returned through the
                // shared return below.
                LoggerService.LogError("Error al respaldar la base de datos Sqlite | " + ex.Message, TipoLog.LOG_INFO);
            }

            return HuboRespado;
        }
    }
}
