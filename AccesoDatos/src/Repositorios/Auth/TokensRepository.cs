/*
 * Implements insert, delete-all, update and first-row read for the Tokens table by running the SQL
 * held in the static fields through Dapper. Each method takes the same path: it gets a new
 * connection from DBConnection, built from the stored configuration and the engine parsed in the
 * constructor. It opens that connection, runs one statement inside a transaction and commits.
 * Exceptions are caught, logged through LoggerService with OPERACION_ACTUAL, and turned into a
 * default result (0, false or null), so callers see a failure only through that value and the log.
 */
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Auth;
using Common.DataBases;
using Dapper;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Common.src.Entidades.Auth;
using Common.src.Enum;
using Common.Enum;
using Common.Loggin;
using Type = Common.Enum.TypeDB;
using Common.src.Model.Configuraciones;

namespace AccesoDatos.src.Repositorios.Auth
{
    /// <summary>
    /// Repositorio: Tokens
    /// 
    /// Clase para procesos CRUD de manera sincrona
    /// para la tabla: Tokens
    /// 
    /// </summary>
    public class TokensRepository : ITokensRepository
    {
        /// <summary>
        /// Kept so each method can ask DBConnection for a fresh connection; it must stay non-null
        /// because the constructor reads Server.GestorBd from it.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// Injected connection; the CRUD methods run their SQL on connections from DBConnection,
        /// and this one is only used in their finally blocks.
        /// </summary>
        private IDbConnection _connection;
        /// <summary>
        /// Starts as SqlServer but is always replaced in the constructor by the engine named in the
        /// configuration.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB= TypeDB.SqlServer;
        /// <summary>
        /// Constructor que inicializa el repositorio con la conexión a la base de datos.
        /// </summary>
        /// <param name="connection">Objeto de conexión IDbConnection.</param>
        /// <param name="configuracion"></param>
        /// <exception cref="ArgumentNullException">Se lanza si la conexión es nula.</exception>
        public TokensRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion fails on the next lines
            // when its Server property is read.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            _connection = Connection;
            _configuracion = configuracion;
            // Chooses the engine once, so every later call to DBConnection.GetConnection targets
            // the same kind of database.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        /// <summary>
        /// Returns the affected-row count from Dapper, normally 1 for a successful insert; if any
        /// exception is caught the method still returns the initial 0.
        /// </summary>
        public int add(Tokens value)
        {
            var result = 0;
            try
            {
                // The using block disposes this connection even when Execute throws, so the
                // transaction is never committed in that case.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open(); // Abrir la conexión

                    // The transaction must be passed to Execute below; otherwise the command would
                    // run outside the transaction opened on this connection.
                    using (var transaction = connection.BeginTransaction()) // Iniciar transacción
                    {
                        // Ejecutar la consulta
                        result = connection.Execute(SQL_INSERT, value, transaction: transaction);
                        // Reached only if Execute succeeded, so a failing insert leaves nothing
                        // committed.
                        transaction.Commit(); // Confirmar la transacción
                    }
                }

                // Logged only on success, since an exception jumps straight to a catch block.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }catch (System.TimeoutException ex)
            {
                // The three catch blocks differ only in the message builder, so a timeout, an
                // SqlClient error and any other error all end with result still 0.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }catch(System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }catch(Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Cerrar la conexión si está abierta
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Example: a row inserted gives 1; a timeout gives 0 after the error is logged.
            return result;
        }

        // ----------------------------------------------
        // Métodos de eliminación, selección, actualización, etc.
        // ----------------------------------------------
        public bool deleteAll()
        {
            // Holds the number of rows Execute reports as deleted.
            var result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open(); // Abrir la conexión

                    using (var transaction = connection.BeginTransaction()) // Iniciar transacción
                    {
                        // Ejecutar la consulta
                        result = connection.Execute(SQL_DELETE_All, null, transaction: transaction);
                        // Commits the delete of all rows at once; if Execute throws, nothing is
                        // committed.
                        transaction.Commit(); // Confirmar la transacción
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Cerrar la conexión si está abierta
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Example: deleting 4 rows returns true, while an empty table (0 rows) or a caught
            // exception returns false, so the two cases look alike to the caller.
            return result >= 1;
        }
        /// <summary>
        /// Actualiza un registro existente con nuevos datos.
        /// </summary>
        /// <param name="instance">El objeto con los datos actualizados.</param>
        /// <returns>True si la actualización fue exitosa, false de lo contrario.</returns>
        public bool update(Tokens instance)
        {
            // Stays 0 if the statement fails, which makes the method return false.
            var result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open(); // Abrir la conexión

                    using (var transaction = connection.BeginTransaction()) // Iniciar transacción
                    {
                        // Ejecutar la consulta
                        result = connection.Execute(SQL_UPDATE, instance, transaction: transaction);
                        transaction.Commit(); // Confirmar la transacción
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Cerrar la conexión si está abierta
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // True when Dapper reports at least one changed row; for example, 3 changed rows gives
            // true and 0 gives false.
            return result >= 1;
        }

        /// <summary>
        /// Returns the first row the query yields, or null when the table is empty or an exception
        /// was caught.
        /// </summary>
        public Tokens findFirst()
        {
            Tokens result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open(); // Abrir la conexión

                    using (var transaction = connection.BeginTransaction()) // Iniciar transacción
                    {
                        // Ejecutar la consulta
                        result = connection.Query<Tokens>(SQL_SELECT_FIRST, transaction: transaction, buffered: true)
                                           .FirstOrDefault();
                        // Committing a read-only transaction only ends it; the row was already
                        // read into result.
                        transaction.Commit(); // Confirmar la transacción
                    }
                }
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Cerrar la conexión si está abierta
                _connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // Null here means either no rows or a logged error; the caller cannot tell which.
            return result;
        }

        #region  SQL
        /// <summary>
        /// Passed to every log message so entries can be traced to this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "Tokens";
        /// <summary>
        /// Dapper fills each @ parameter from the Tokens property of the same name, including
        /// IdAutenticacion.
        /// </summary>
        private static string SQL_INSERT = @"INSERT INTO Tokens (Token,TokenRefresh,FechaCreacion,FechaExpiracion,IdAutenticacion)VALUES (@Token,@TokenRefresh,@FechaCreacion,@FechaExpiracion,@IdAutenticacion); ";
        /// <summary>
        /// Sets four columns from the instance's properties; IdAutenticacion is not part of this
        /// statement.
        /// </summary>
        private static string SQL_UPDATE=@"UPDATE Tokens SET Token = @Token, TokenRefresh = @TokenRefresh, FechaCreacion = @FechaCreacion, FechaExpiracion = @FechaExpiracion;";
        /// <summary>
        /// No parameters, which is why deleteAll passes null to Execute.
        /// </summary>
        private static string SQL_DELETE_All=@"DELETE FROM Tokens";
        /// <summary>
        /// No ORDER BY, so which row findFirst returns depends on the order the database yields;
        /// with buffered true Dapper reads every row before FirstOrDefault takes one.
        /// </summary>
        private static string SQL_SELECT_FIRST = "SELECT * From Tokens ";
        #endregion
    }
}
