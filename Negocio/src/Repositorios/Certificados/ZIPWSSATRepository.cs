/*
 * Stores and reads rows of table ZIPWSSAT through Dapper, with sync and async forms of insert,
 * delete, update and lookups by UUID or by UUIDZIP. Every method takes the same path: it gets a
 * fresh connection from DBConnection.GetConnection using the configuration and the database type
 * parsed in the constructor, opens it, and runs one statement inside its own transaction. It then
 * commits and logs a debug message. Failures are caught and logged rather than rethrown, so
 * callers get 0, false or null instead of an exception. Each finally block closes the connection
 * given to the constructor and logs that close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Certificados;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Certificados;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Repositorios.Certificados
{
    /// <summary>
    /// ZIP packages downloaded from the SAT bulk download service (table ZIPWSSAT, DataMigrations
    /// migration): UUID is the request they belong to and UUIDZIP the package itself.
    /// </summary>
    public class ZIPWSSATRepository : IZIPWSSAT
    {
        /// <summary>
        /// Label handed to every Messages call, so each log line of this repository names the table
        /// it worked on.
        /// </summary>
        private static string OPERACION_ACTUAL = "ZIPWSSAT";

        private static string SQL_SELECT_All = "SELECT * FROM ZIPWSSAT";
        /// <summary>
        /// Shared by findAll(string), findAllAsync(string) and findOne; one request UUID can match
        /// many package rows.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM ZIPWSSAT WHERE UUID = @UUID";
        /// <summary>
        /// Only findUUIDZIPAsync looks packages up by their own key.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDZIP = "SELECT * FROM ZIPWSSAT WHERE UUIDZIP = @UUIDZIP";
        private static string SQL_DELETE_All = "DELETE FROM ZIPWSSAT";
        private static string SQL_DELETE_WHERE_UUID = "DELETE FROM ZIPWSSAT WHERE UUID = @UUID";
        /// <summary>
        /// Dapper fills these parameters from the ZIPWSSAT properties of the same names on the
        /// entity given to add or addAsync.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO ZIPWSSAT (UUID,PathZIP,UUIDZIP,PathZIPFull,Total) VALUES (@UUID,@PathZIP,@UUIDZIP,@PathZIPFull,@Total)";
        /// <summary>
        /// Keyed on UUIDZIP, which is never changed here; UUID is among the columns set, so an
        /// update can attach a package to another request.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDZIP = "UPDATE ZIPWSSAT SET UUID = @UUID, PathZIP = @PathZIP, PathZIPFull = @PathZIPFull, Total = @Total WHERE UUIDZIP = @UUIDZIP";

        /// <summary>
        /// Never used to run a statement; it is only closed in the finally blocks, while every
        /// query runs on a connection from DBConnection.GetConnection.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Sqlite is only the initial value; the constructor always overwrites it from
        /// configuracion.Server.GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public ZIPWSSATRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only Connection is checked; configuracion must also be non-null, because reading
            // configuracion.Server below would throw NullReferenceException.
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once here and reused by every method to tell GetConnection which provider to
            // build.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Returns the row count reported by Execute, 1 for a successful insert, or 0 when an
        /// exception was caught and logged.
        /// </summary>
        public int add(ZIPWSSAT value)
        {
            int resultado = 0;
            try
            {
                // A new connection per call, disposed by the using block even when the statement
                // throws.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the uncommitted
                    // transaction rolls it back, so no partial insert remains.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the statement committed without an exception.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // SqlException is the SQL Server client type; errors raised by other providers,
                // such as a Sqlite one, fall through to the general catch below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the connection passed to the constructor, not the one used above, which
                // its using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Still 0 when an exception was logged, so 0 covers both failure and nothing inserted.
            return resultado;
        }

        /// <summary>
        /// Same steps as add, but opening and executing are awaited; BeginTransaction and Commit
        /// stay synchronous.
        /// </summary>
        public async Task<int> addAsync(ZIPWSSAT value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Removes every package of the request UUID.
        /// </summary>
        public bool delete(string UUID)
        {
            // Execute reports how many packages were removed, so a request with three packages
            // gives 3 and true, while an unknown UUID and a logged error both give false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_UUID, new { UUID }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Async twin of delete, with the same rule: true only when at least one row was removed.
        /// </summary>
        public async Task<bool> deleteAsync(string UUID)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE_UUID, new { UUID }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Empties the whole table; an already empty table deletes 0 rows and so returns false, the
        /// same result as a failure.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// The package is found by its UUIDZIP.
        /// </summary>
        public bool update(ZIPWSSAT instance)
        {
            // Execute counts rows whose UUIDZIP matched; when none match nothing is inserted and
            // the method returns false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper reads @UUIDZIP and every SET parameter from the instance's
                        // properties of the same names.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUIDZIP, instance, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Returns every row as a list, an empty list for an empty table, or null after a logged
        /// error, so callers must handle null as well as empty.
        /// </summary>
        public IEnumerable<ZIPWSSAT> findAll()
        {
            IEnumerable<ZIPWSSAT> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList yields a concrete list read inside the transaction, before Commit
                        // and before the connection is disposed.
                        resultado = connection.Query<ZIPWSSAT>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        public IEnumerable<ZIPWSSAT> findAll(string UUUID)
        {
            IEnumerable<ZIPWSSAT> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<ZIPWSSAT>(SQL_SELECT_WHERE_UUID, new { UUID = UUUID }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Async form of findAll with the same results: a list, an empty list, or null after a
        /// logged error.
        /// </summary>
        public async Task<IEnumerable<ZIPWSSAT>> findAllAsync()
        {
            IEnumerable<ZIPWSSAT> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The await is parenthesized so that ToList applies to the query result
                        // and not to the Task.
                        resultado = (await connection.QueryAsync<ZIPWSSAT>(SQL_SELECT_All, null, transaction)).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        public async Task<IEnumerable<ZIPWSSAT>> findAllAsync(string UUUID)
        {
            IEnumerable<ZIPWSSAT> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = (await connection.QueryAsync<ZIPWSSAT>(SQL_SELECT_WHERE_UUID, new { UUID = UUUID }, transaction)).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Returns one package of the request UUID, or null when none exists or an error was
        /// logged; with no ORDER BY, the database decides which of several packages comes first.
        /// </summary>
        public ZIPWSSAT findOne(string UUID)
        {
            ZIPWSSAT resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.QueryFirstOrDefault<ZIPWSSAT>(SQL_SELECT_WHERE_UUID, new { UUID }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        public async Task<ZIPWSSAT> findUUIDZIPAsync(string uuidZIp)
        {
            ZIPWSSAT resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.QueryFirstOrDefaultAsync<ZIPWSSAT>(SQL_SELECT_WHERE_UUIDZIP, new { UUIDZIP = uuidZIp }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }
    }
}
