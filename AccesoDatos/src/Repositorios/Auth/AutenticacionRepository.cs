/*
 * Stores and reads rows of the Autenticacion table, keyed by RFC, through Dapper. The constructor
 * keeps a connection and a Configuracion and resolves the database type from the configured
 * manager name. Each method then opens its own connection with DBConnection.GetConnection, using
 * that configuration and type, runs one statement inside a transaction and commits. Every method
 * catches TimeoutException, SqlException and any other exception, logs it through LoggerService
 * and returns a default (0, false or null) instead of throwing, so callers must check the result.
 * Each finally block closes the injected connection and logs the close, on success and on failure
 * alike.
 */
using AccesoDatos.src.Contratos.Auth;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Auth;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Auth
{
    /// <summary>
    /// Serves both IAutenticacionRepository and ICRUD&lt;Autenticacion&gt; with one set of methods;
    /// the fields are set once in the constructor and every call works on a freshly obtained
    /// connection.
    /// </summary>
    public class AutenticacionRepository : IAutenticacionRepository, ICRUD<Autenticacion>
    {
        //Variables
        private System.Data.IDbConnection _connection;
        /// <summary>
        /// Passed, together with _TypeDB, to DBConnection.GetConnection on every call, so it
        /// decides which server each statement reaches.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// The SqlServer default is always overwritten in the constructor by the value parsed from
        /// the configuration.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.SqlServer;

        /// <summary>
        /// Label passed to every Messages call so the log lines identify this repository.
        /// </summary>
        static string OPERACION_ACTUAL = "Autenticacion";

        /// <summary>
        /// Has no trailing space or WHERE, so findWHere appends its condition text directly after
        /// the table name.
        /// </summary>
        static string SQL_SELECT_All = "SELECT * From Autenticacion";
        /// <summary>
        /// Sorted newest first by FechaAutenticacion; findFirst and findFirstAsync keep only the
        /// first row, which is the most recent authentication.
        /// </summary>
        static string SQL_SELECT_FIRST = "SELECT * From Autenticacion order by FechaAutenticacion DESC ";
        /// <summary>
        /// Filters by rfc only and is used by findOne.
        /// </summary>
        static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Autenticacion WHERE rfc = @rfc";
        /// <summary>
        /// Both columns must match exactly, so a wrong password or an unknown RFC yields no row and
        /// findOneRFCAndPassword returns null.
        /// </summary>
        static string SQL_SELECT_WHERE_RFC_PASSWORD = "SELECT * FROM Autenticacion WHERE rfc = @rfc and Password = @Password ";
        static string SQL_DELETE_All = "DELETE FROM Autenticacion";
        /// <summary>
        /// Used by delete; it removes every row with that RFC, not only one.
        /// </summary>
        static string SQL_DELETE_WHERE = "DELETE FROM Autenticacion WHERE rfc = @rfc ";
        /// <summary>
        /// Dapper fills the four parameters from the properties of the same names on the
        /// Autenticacion object passed in.
        /// </summary>
        static string SQL_INSERT = "INSERT INTO Autenticacion (RFC,Password,Token,FechaAutenticacion)VALUES (@RFC,@Password,@Token,@FechaAutenticacion); ";


        /// <summary>
        /// RFC is the match key, so this statement replaces Password, Token and FechaAutenticacion
        /// but can never change the RFC itself.
        /// </summary>
        static string SQL_UPDATE_SET_UUIDs = "UPDATE Autenticacion SET Password = @Password, Token = @Token, " +
            "FechaAutenticacion = @FechaAutenticacion WHERE  RFC = @RFC";

        /// <summary>
        /// Constructor para el repositorio, 
        /// </summary>
        /// <param name="Connection"></param>
        public AutenticacionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; configuracion is dereferenced unchecked on the next
            // lines, so a null configuration fails there.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            _connection = Connection;
            _configuracion = configuracion;
            // Converts the configured manager name into the TypeDB used for every later
            // GetConnection call.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }



        /// <summary>
        /// Agregar la autenticacion de configuracion, 
        /// </summary>
        /// <param name="value">Objeto con datos de autenticación</param>
        /// <returns> 1 Inserto correctamente , 0 no fue posible insertar.</returns>
        public int add(Autenticacion value)
        {
            // Stays 0 when any exception occurs, which is how callers see a failed insert.
            var result = 0;
            try
            {

                // The using block disposes the connection even when Execute throws, before the
                // catch blocks run.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Execute returns the number of affected rows, so a successful single-row
                        // INSERT yields 1.
                        result = connection.Execute(SQL_INSERT,
                            param: value, transaction: transaction);
                        // If Execute throws, Commit is skipped and the using block disposes the
                        // transaction without committing it.
                        transaction.Commit();
                    }

                }
                // Reached only when no exception was thrown, so a success message is never logged
                // for a failed insert.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException exTime)
            {
                // The specific catches must precede the general Exception catch; the language
                // rejects a derived exception caught after its base.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));

            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));

            }
            finally
            {
                // Runs after success and after every handled exception; it closes the injected
                // connection, not the one the insert used.
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());

            }

            return result;
        }

        /// <summary>
        /// Metodo asincrono para agregar la información de autenticación 
        /// </summary>
        /// <param name="value">Objeto con datos de autenticación</param>
        /// <returns> 1 Inserto correctamente , 0 no fue posible insertar.</returns>
        public async Task<int> addAsync(Autenticacion value)
        {
            // Stays 0 if opening or inserting fails.
            var resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Only the opening is awaited; the Execute below runs synchronously on the
                    // calling thread.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {

                        // Same single-row insert as add, returning 1 on success.
                        resultado = connection.Execute(SQL_INSERT,
                            param: value, transaction: transaction);

                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Método que elimina el registro de la base de datos 
        /// </summary>
        /// <param name="instance">RFC del registro de autenticación a eliminar</param>
        /// <returns>True : Elimino correctamente || False : no fue posible eliminar.</returns>
        public bool delete(string instance)
        {
            // Row count of the delete; stays 0 when nothing matched or when an exception was
            // caught.
            var result = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The anonymous object supplies the RFC value for the rfc parameter; for
                        // example, two stored rows with that RFC give result 2.
                        result = connection.Execute(SQL_DELETE_WHERE,
                            param: new { RFC = instance }, transaction: transaction);
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));

            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());

            }
            // Any count of 1 or more is success, so deleting an RFC with two rows returns true and
            // an unknown RFC returns false.
            return result >= 1;
        }

        /// <summary>
        /// Metodo que elimina todos registros de la tabla Autenticacion 
        /// </summary>
        /// <returns>True : Elimino todos Correctamente || False  : no fue posible eliminar.</returns>
        public bool deleteAll()
        {
            // Holds how many rows were removed.
            var result = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // No parameters are needed because the statement has no WHERE clause.
                        result = connection.Execute(SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // An already empty table gives 0 rows and so returns false even though nothing failed;
            // three rows deleted give 3 and true.
            return result >= 1;
        }

        /// <summary>
        /// Metodo que busca todos los registros de autenticación registrados en base de datos 
        /// </summary>
        /// <returns> Lista con las autenticaciones en base de datos </returns>
        public IEnumerable<Autenticacion> findAll()
        {
            // Null is returned on failure, while an empty table yields an empty list, so callers
            // can tell the two apart.
            IEnumerable<Autenticacion> lista = null;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads every row before the transaction and connection are
                        // disposed, so the returned list no longer needs the connection.
                        lista = connection.Query<Autenticacion>(SQL_SELECT_All, transaction: transaction).ToList();
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return lista;
        }

        /// <summary>
        /// Metodo que retorna un registro de la tabla Autenticacion con base al RFC recibido
        /// </summary>
        /// <param name="RFC">RFC a buscar en la tabla Autenticacion</param>
        /// <returns>Registro de la tabla Autenticacion</returns>
        public Autenticacion findOne(string RFC)
        {
            // Null signals both "no such RFC" and "query failed"; only the log distinguishes them.
            Autenticacion dbResults = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // With no ORDER BY, if several rows share the RFC the database decides
                        // which one comes first.
                        dbResults = connection.Query<Autenticacion>(SQL_SELECT_WHERE_UUIDs,
                           param: new { RFC = RFC }, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }

                }
            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return dbResults;
        }

        /// <summary>
        /// Metodo que retorna un registro de la tabla Autenticacion con base al RFC y password recibidos
        /// </summary>
        /// <param name="RFC">RFC a buscar en la tabla Autenticacion</param>
        /// <param name="password">Password a buscar en la tabla Autenticacion</param>
        /// <returns>Registro de la tabla Autenticacion</returns>
        public Autenticacion findOneRFCAndPassword(string RFC, string password)
        {
            // Null covers no match, a password mismatch and a caught exception alike.
            Autenticacion dbResults = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // RFC and password are sent as parameters; the stored Password column is
                        // compared to the given value exactly as passed.
                        dbResults = connection.Query<Autenticacion>(SQL_SELECT_WHERE_RFC_PASSWORD,
                           param: new { RFC = RFC, Password = password }, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }

                }
            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return dbResults;
        }

        /// <summary>
        /// Metodo que retorna un listado con los registros de la tabla Autenticacion
        /// </summary>
        /// <returns>Listado con registros de autenticación</returns>
        public IEnumerable<Autenticacion> findWHere(string whereConditions)
        {
            // Stays null on failure.
            IEnumerable<Autenticacion> dbResults = null;
            try
            {
                // whereConditions is appended verbatim, so it must begin with a space and include
                // the keyword, e.g. " WHERE Token IS NULL" gives "SELECT * From Autenticacion
                // WHERE Token IS NULL".
                var sqlSelectWhere = SQL_SELECT_All + whereConditions;
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper buffers query results by default, so the rows are already read
                        // when the connection is disposed.
                        dbResults = connection.Query<Autenticacion>(sqlSelectWhere, transaction: transaction);
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return dbResults;
        }

        /// <summary>
        /// Metodo que actualiza un registro de autenticación en la base de datos 
        /// </summary>
        /// <param name="instance"></param>
        /// <returns> True : Actualizo correctamente || False : no fue posible actualizar.</returns>
        public bool update(Autenticacion instance)
        {
            // Affected-row count; stays 0 when no row has the RFC or an exception was caught.
            int result = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper binds Password, Token, FechaAutenticacion and RFC from the
                        // instance's properties.
                        result = connection.Execute(SQL_UPDATE_SET_UUIDs,
                            param: instance, transaction: transaction);
                        transaction.Commit();
                    }

                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // An RFC with no stored row updates 0 rows and returns false; an existing one returns
            // true.
            return result >= 1;
        }

        /// <summary>
        /// Returns the newest authentication row by FechaAutenticacion, or null when the table is
        /// empty or the query fails.
        /// </summary>
        public Autenticacion findFirst()
        {
            Autenticacion result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The query buffers every row by default and FirstOrDefault then keeps the
                        // first, which under the DESC order is the latest date.
                        result = connection.Query<Autenticacion>(SQL_SELECT_FIRST, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }

                }
            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return result;
        }

        /// <summary>
        /// Asynchronous counterpart of findFirst; only opening the connection is awaited, the query
        /// itself runs synchronously.
        /// </summary>
        public async Task<Autenticacion> findFirstAsync()
        {
            Autenticacion valor = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Same newest-first query as findFirst; the null check below guards the
                        // sequence before FirstOrDefault is taken.
                        var resutl = connection.Query<Autenticacion>(SQL_SELECT_FIRST, transaction: transaction);
                        if (resutl != null)
                        {
                            valor = resutl.FirstOrDefault();
                        }

                        transaction.Commit();
                    }

                }
            }
            catch (TimeoutException exTime)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exTime, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // Null when the table is empty or any exception was logged.
            return valor;
        }
    }
}
