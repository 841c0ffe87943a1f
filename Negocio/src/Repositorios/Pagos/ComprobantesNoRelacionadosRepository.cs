/*
 * Stores and reads rows of the ComprobantesNoRelacionados table through Dapper, with synchronous
 * and async versions of insert, delete by UUID, delete all, list all and list by document type,
 * plus a synchronous lookup by UUID. Each method opens a fresh connection from
 * DBConnection.GetConnection, using the configuration and database type fixed in the constructor,
 * runs exactly one statement inside its own transaction, commits it and writes a debug log entry.
 * Every exception is caught and logged rather than rethrown, so callers see a failure only as a
 * default result: 0, false or null. No call order is needed beyond construction, and no state
 * changes after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Pagos;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Pago;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Repositorios.Pagos
{
    /// <summary>
    /// Receipts that no payment relates to yet, table ComprobantesNoRelacionados (DataMigrations
    /// migration).
    /// </summary>
    public class ComprobantesNoRelacionadosRepository : IComprobantesNoRelacionadosRepository
    {
        /// <summary>
        /// Name passed to every Messages call, so all log entries from this repository carry the
        /// same operation label.
        /// </summary>
        private static string OPERACION_ACTUAL = "ComprobantesNoRelacionados";

        /// <summary>
        /// Each statement names its parameters with @, and Dapper fills them by matching property
        /// names on the argument object, so the anonymous objects below must use exactly these
        /// names.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM ComprobantesNoRelacionados";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM ComprobantesNoRelacionados WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_TIPO_DOCUMENTO = "SELECT * FROM ComprobantesNoRelacionados WHERE TipoDocumento = @TipoDocumento";
        private static string SQL_DELETE_All = "DELETE FROM ComprobantesNoRelacionados";
        private static string SQL_DELETE_WHERE_UUID = "DELETE FROM ComprobantesNoRelacionados WHERE UUID = @UUID";
        /// <summary>
        /// With the entity passed as the parameter object, its UUID, RFCEmpresa and TipoDocumento
        /// properties supply the three values; other properties of the entity are not written.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO ComprobantesNoRelacionados (UUID,RFCEmpresa,TipoDocumento) VALUES (@UUID,@RFCEmpresa,@TipoDocumento)";

        /// <summary>
        /// Kept only so it can be closed in every finally block; the queries themselves never run
        /// on it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The Sqlite initializer never survives construction, because the constructor always
        /// replaces it with the value parsed from GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Rejects a null connection, but configuracion is not checked here, so a null
        /// configuracion or Server fails with a NullReferenceException at the GestorBd read
        /// instead.
        /// </summary>
        public ComprobantesNoRelacionadosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed database type, together with _configuracion, decides which provider every
            // later GetConnection call builds.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Returns the row count from the insert, normally 1, and 0 when any exception was caught
        /// and logged.
        /// </summary>
        public int add(ComprobantesNoRelacionado value)
        {
            int resultado = 0;
            try
            {
                // A new connection per call, disposed at the end of the using block, so no
                // connection stays open between calls.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the uncommitted
                    // transaction rolls the insert back before the catch blocks run.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // Order matters: the specific TimeoutException and SqlException handlers must come
                // before the general Exception handler, or they would never be reached.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // SqlException comes only from the SqlClient provider; errors from other providers
                // such as Sqlite fall through to the general handler below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the connection given to the constructor, which is a different object from
                // the per-call connection already disposed by its using block, then logs the
                // close.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Same flow as add, but opening and executing are awaited; BeginTransaction and Commit
        /// still run synchronously.
        /// </summary>
        public async Task<int> addAsync(ComprobantesNoRelacionado value)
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

        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The anonymous object renames the argument to UUID so it matches @UUID in
                        // the statement.
                        resultado = connection.Execute(SQL_DELETE_WHERE_UUID, new { UUID = UUIDs }, transaction);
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

            // True when at least one row was removed, so a UUID with no matching row returns
            // false, the same result as a caught exception.
            return resultado >= 1;
        }

        /// <summary>
        /// Async twin of delete with the same result rule: false both for no matching row and for a
        /// logged failure.
        /// </summary>
        public async Task<bool> deleteAsync(string UUIDs)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE_UUID, new { UUID = UUIDs }, transaction);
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
        /// Clears the whole table in one transaction; an already empty table affects 0 rows and so
        /// returns false, just as a failure would.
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
                        // Null is passed as the parameter object because the statement takes no
                        // parameters.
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
        /// Returns every row as a list, an empty list when the table is empty, and null only when
        /// an exception was caught.
        /// </summary>
        public IEnumerable<ComprobantesNoRelacionado> findAll()
        {
            IEnumerable<ComprobantesNoRelacionado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList materialises the rows before the transaction commits and the
                        // connection is disposed, so the caller gets a list that no longer depends
                        // on the connection.
                        resultado = connection.Query<ComprobantesNoRelacionado>(SQL_SELECT_All, null, transaction).ToList();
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
        /// Async twin of findAll; the awaited query result is also turned into a list inside the
        /// using block.
        /// </summary>
        public async Task<IEnumerable<ComprobantesNoRelacionado>> findAllAsync()
        {
            IEnumerable<ComprobantesNoRelacionado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = (await connection.QueryAsync<ComprobantesNoRelacionado>(SQL_SELECT_All, null, transaction)).ToList();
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
        /// Returns the rows whose TipoDocumento equals the argument, empty when none match and null
        /// after a logged failure.
        /// </summary>
        public IEnumerable<ComprobantesNoRelacionado> findListTipoDocumento(string TipoDocumento)
        {
            IEnumerable<ComprobantesNoRelacionado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The shorthand new { TipoDocumento } creates a property with the same
                        // name, which binds to @TipoDocumento.
                        resultado = connection.Query<ComprobantesNoRelacionado>(SQL_SELECT_WHERE_TIPO_DOCUMENTO, new { TipoDocumento }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logs with the SELECT_ALL message, the same one findAll uses, so the log does not
                // tell the two queries apart.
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
        /// Looks up a single row by UUID; QueryFirstOrDefault yields null when no row matches, and
        /// if several rows share the UUID only the first is returned.
        /// </summary>
        public ComprobantesNoRelacionado findOne(string UUIDs)
        {
            ComprobantesNoRelacionado resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Parameter renamed to UUID for the same binding reason as in delete.
                        resultado = connection.QueryFirstOrDefault<ComprobantesNoRelacionado>(SQL_SELECT_WHERE_UUID, new { UUID = UUIDs }, transaction);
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

            // A null result can mean either no matching row or a caught exception; the log is the
            // only way to tell these apart.
            return resultado;
        }
    }
}
