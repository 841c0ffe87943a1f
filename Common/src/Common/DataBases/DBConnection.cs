/*
 * Builds unopened ADO.NET connections for SQLite, MySQL, SQL Server or Oracle. A TypeDB value
 * chooses the provider class, and ConnectionStringDatabase builds the connection string. Settings
 * live in two static fields, _parametros and _conType, which every instance and every static
 * method share; the constructor or GetConnection(Configuracion, TypeDB) fills them.
 * GetConnection() and GetConnection(TypeDB) read that shared state through the string builders, so
 * one of those setters must run first. GetConnection(string, string) takes its string and provider
 * name as arguments and uses no shared state.
 */
using Common.Enum;
using Common.src.Model.Configuraciones;
using Common.Utilerias;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using Microsoft.Extensions.Configuration;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;

namespace Common.DataBases
{
    public class DBConnection : IDBConnection
    {
        private IConfigurationRoot _config;
        /// <summary>
        /// These fields are static, so the most recent constructor call or
        /// GetConnection(Configuracion, TypeDB) call decides the settings every instance and static
        /// method sees afterwards.
        /// </summary>
        private static TypeDB _conType;
        private static ParametrosSqlConnection _parametros;

        public DBConnection(ParametrosSqlConnection parametros)
        {
            // _conType is copied out here, so a later change to parametros.conType is not seen
            // until the constructor or GetConnection(Configuracion, TypeDB) runs again.
            _parametros = parametros;
            _conType = _parametros.conType;
        }

        /// <summary>
        /// Returns an unopened connection whose provider class and string both follow the shared
        /// _conType; the caller opens and disposes it. Each case also leaves the string it built in
        /// _parametros.ConnectionStrings.
        /// </summary>
        public IDbConnection GetConnection()
        {
            IDbConnection connection = null;
            switch (_conType)
            {
                case TypeDB.Sqlite:
                    var sqlConnection = new SqlConnectionFactory(GetConnectionPathString());
                    connection = new SQLiteConnection(GetConnectionPathString());
                    _parametros.ConnectionStrings = GetConnectionPathString();
                    break;
                case TypeDB.Mysql:
                    connection = new MySqlConnection(GetConnectionPathString());
                    _parametros.ConnectionStrings = GetConnectionPathString();
                    break;
                case TypeDB.SqlServer:
                    connection = new SqlConnection(GetConnectionPathString());
                    _parametros.ConnectionStrings = GetConnectionPathString();
                    break;
                case TypeDB.Oracle:
                    connection = new OracleConnection(GetConnectionPathString());
                    _parametros.ConnectionStrings = GetConnectionPathString();
                    break;
                // Any TypeDB value outside the four handled ones ends here with a plain Exception.
                default:
                    throw new Exception("Tipo de base de datos no permitida.");
            }
            return connection;
        }

        /// <summary>
        /// Needs no prior setup: cadena goes to the provider unchanged. For example, a cadena of
        /// "Data Source=app.db" with a baseDatos that TypeDBParse maps to Sqlite gives a
        /// SQLiteConnection over that exact string.
        /// </summary>
        public static DbConnection GetConnection(string cadena, string baseDatos)
        {
            DbConnection connection = null;
            // Only the four TypeDB values handled below avoid the throw, whatever the parse
            // yields.
            var tipobBase = TypeDBParse.TypeDbParseStringToObject(baseDatos);
            switch (tipobBase)
            {
                case TypeDB.Sqlite:
                    var sqlConnection = new SqlConnectionFactory(cadena);
                    connection = new SQLiteConnection(cadena);
                    break;
                case TypeDB.Mysql:
                    connection = new MySqlConnection(cadena);
                    break;
                case TypeDB.SqlServer:
                    connection = new SqlConnection(cadena);
                    break;
                case TypeDB.Oracle:
                    connection = new OracleConnection(cadena);
                    break;
                default:
                    throw new Exception("Tipo de base de datos no permitida.");
            }
            return connection;
        }
        /// <summary>
        /// The provider class follows baseDatos, but the string format follows the shared _conType.
        /// The two agree only when baseDatos matches the stored type, and _parametros must already
        /// be set. For SQLite the string is built from PathSqlite alone.
        /// </summary>
        public static DbConnection GetConnection(TypeDB baseDatos)
        {
            DbConnection connection = null;
            switch (baseDatos)
            {
                case TypeDB.Sqlite:
                    var sqlConnection = new SqlConnectionFactory(GetConnectionPathString2());
                    connection = new SQLiteConnection(GetConnectionPathString2());
                    break;
                case TypeDB.Mysql:
                    connection = new MySqlConnection(GetConnectionPathString2());
                    break;
                case TypeDB.SqlServer:
                    connection = new SqlConnection(GetConnectionPathString2());
                    break;
                case TypeDB.Oracle:
                    connection = new OracleConnection(GetConnectionPathString2());
                    break;
                default:
                    throw new Exception("Tipo de base de datos no permitida.");
            }
            return connection;
        }
        /// <summary>
        /// Works like GetConnection(TypeDB), but the strings come from
        /// GetConnectionPathString2SinEncriptar. That builder differs from GetConnectionPathString2
        /// only for MySQL and SQL Server.
        /// </summary>
        public static DbConnection GetConnectionSinEncriptar(TypeDB baseDatos)
        {
            DbConnection connection = null;
            switch (baseDatos)
            {
                case TypeDB.Sqlite:
                    var sqlConnection = new SqlConnectionFactory(GetConnectionPathString2());
                    connection = new SQLiteConnection(GetConnectionPathString2SinEncriptar());
                    break;
                case TypeDB.Mysql:
                    connection = new MySqlConnection(GetConnectionPathString2SinEncriptar());
                    break;
                case TypeDB.SqlServer:
                    connection = new SqlConnection(GetConnectionPathString2SinEncriptar());
                    break;
                case TypeDB.Oracle:
                    connection = new OracleConnection(GetConnectionPathString2SinEncriptar());
                    break;
                default:
                    throw new Exception("Tipo de base de datos no permitida.");
            }
            return connection;
        }
        /// <summary>
        /// Replaces the shared settings with values from the Server and Storage sections of
        /// configuracion, and every other instance sees them afterwards. DatabaseSqlite and
        /// ConnectionStrings are left unset on the new object.
        /// </summary>
        public static DbConnection GetConnection(Configuracion configuracion, TypeDB baseDatos)
        {
            DbConnection connection = null;
            _parametros = new ParametrosSqlConnection
            {
                DataSource = configuracion.Server.Host,
                Port = configuracion.Server.Port,
                Database = configuracion.Server.Database,
                UserID = configuracion.Server.User,
                Password = configuracion.Server.Password2,
                PathSqlite = configuracion.Storage.PathDBSqlite,
                conType = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd),
            };

            // conType comes from parsing Server.GestorBd, while the provider class is chosen by
            // baseDatos. The provider and the string format therefore match only when both name
            // the same database type.
            _conType = _parametros.conType;
            // This path always uses the SinEncriptar builders, with Server.Password2 as the
            // password.
            connection = GetConnectionSinEncriptar(baseDatos);

            return connection;
        }

        /// <summary>
        /// Instance builder used by GetConnection(). For SQLite it passes both PathSqlite and
        /// DatabaseSqlite, while the static builders pass PathSqlite only.
        /// </summary>
        public string GetConnectionPathString()
        {
            string sqlConnectionString = "";
            switch (_conType)
            {
                case TypeDB.Sqlite:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringSqlite(
                        _parametros.PathSqlite, _parametros.DatabaseSqlite);
                    break;
                case TypeDB.Mysql:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringMysql(_parametros);
                    break;
                case TypeDB.SqlServer:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringSqlServer(_parametros);
                    break;
                case TypeDB.Oracle:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringOracle(_parametros);
                    break;
                default:
                    throw new Exception("Tipo de base de dato no permitida.");
            }
            return sqlConnectionString;
        }
        /// <summary>
        /// Used by GetConnection(TypeDB) and, for SQLite only, by GetConnectionSinEncriptar. It
        /// switches on the shared _conType, not on any argument.
        /// </summary>
        private static string GetConnectionPathString2()
        {
            string sqlConnectionString = "";
            switch (_conType)
            {
                case TypeDB.Sqlite:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringSqlite(
                        _parametros.PathSqlite);
                    break;
                case TypeDB.Mysql:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringMysql(_parametros);
                    break;
                case TypeDB.SqlServer:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringSqlServer(_parametros);
                    break;
                case TypeDB.Oracle:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringOracle(_parametros);
                    break;
                default:
                    throw new Exception("Tipo de base de dato no permitida.");
            }
            return sqlConnectionString;
        }
        /// <summary>
        /// The SQLite and Oracle cases call the same ConnectionStringDatabase methods as
        /// GetConnectionPathString2. MySQL and SQL Server go to their SinEncriptar variants
        /// instead.
        /// </summary>
        private static string GetConnectionPathString2SinEncriptar()
        {
            string sqlConnectionString = "";
            switch (_conType)
            {
                case TypeDB.Sqlite:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringSqlite(
                        _parametros.PathSqlite);
                    break;
                case TypeDB.Mysql:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringMysqlSinEncriptar(_parametros);
                    break;
                case TypeDB.SqlServer:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringSqlServerSinEncriptarPassword(_parametros);
                    break;
                case TypeDB.Oracle:
                    sqlConnectionString = ConnectionStringDatabase.ConnectionStringOracle(_parametros);
                    break;
                default:
                    throw new Exception("Tipo de base de dato no permitida.");
            }
            return sqlConnectionString;
        }
    }
}
