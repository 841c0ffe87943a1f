/*
 * Reads and writes rows of the BlackCreditos table through Dapper, keyed by the
 * IdGuidContribuyente column. Each method follows the same path: it asks DBConnection for a new
 * connection built from the stored configuration and database type, opens it, runs one statement
 * inside a transaction, commits, and logs. Errors are caught and logged, not rethrown, so every
 * method returns its default on failure: 0 for add, false for the delete and update methods, null
 * for the find methods. The SQL text lives in static fields shared by the sync and async variants,
 * and the connection given to the constructor is never used for queries, only closed in each
 * finally block.
 */
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.ListaNegra;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Lista_negra
{
    /// <summary>
    /// Repository for BlackCreditos rows; every public method opens its own connection per call, so
    /// no connection state is carried between calls apart from the injected one closed in finally.
    /// </summary>
    public class BlackCreditoRepository : Contratos.Lista_Negra.IBlackCreditoRepository
    {
        /// <summary>
        /// Injected connection; the methods below do not run SQL on it, they only call Close on it
        /// in their finally blocks.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Database engine kind parsed once in the constructor and passed to
        /// DBConnection.GetConnection on every call.
        /// </summary>
        private TypeDB _TypeDB;
        /// <summary>
        /// Name passed to the Messages helpers so log entries identify this table.
        /// </summary>
        private static string OPERACION_ACTUAL = nameof(BlackCreditos);

        /// <summary>
        /// Table and column names come from nameof on the entity, so renaming the class or its
        /// properties changes the SQL text as well.
        /// </summary>
        private static string SQL_SELECT_All = $"SELECT * FROM {nameof(BlackCreditos)}";

        /// <summary>
        /// Shared by findOne, findOneAsync and findOneAllAsync; the caller supplies the value
        /// through an anonymous object with an IdGuidContribuyente property.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = $"SELECT * FROM {nameof(BlackCreditos)} WHERE {nameof(BlackCreditos.IdGuidContribuyente)} = @IdGuidContribuyente";

        /// <summary>
        /// No WHERE clause: empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = $"DELETE FROM {nameof(BlackCreditos)}";

        /// <summary>
        /// Removes every row whose IdGuidContribuyente matches, which may be more than one row.
        /// </summary>
        private static string SQL_DELETE_WHERE = $"DELETE FROM {nameof(BlackCreditos)} WHERE {nameof(BlackCreditos.IdGuidContribuyente)} = @IdGuidContribuyente";

        private static string SQL_INSERT = $"INSERT INTO {nameof(BlackCreditos)} (" +
            "Supuesto,FechaPrimeraPublicacion,Monto,FechaRegistroMonto,FechaActualizacion,IdGuidContribuyente) " +
            "VALUES (" +
            "@Supuesto,@FechaPrimeraPublicacion,@Monto,@FechaRegistroMonto,@FechaActualizacion,@IdGuidContribuyente); ";

        /// <summary>
        /// Rewrites every column except IdGuidContribuyente, which serves as the match key; all
        /// rows sharing that key receive the same values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = $"UPDATE {nameof(BlackCreditos)} " +
           $"SET {nameof(BlackCreditos.Supuesto)} = @Supuesto, " +
           $"{nameof(BlackCreditos.FechaPrimeraPublicacion)} = @FechaPrimeraPublicacion,  " +
           $"{nameof(BlackCreditos.Monto)} = @Monto,  " +
           $"{nameof(BlackCreditos.FechaRegistroMonto)} = @FechaRegistroMonto, " +
           $"{nameof(BlackCreditos.FechaActualizacion)} = @FechaActualizacion " +
           $"WHERE  {nameof(BlackCreditos.IdGuidContribuyente)} = @IdGuidContribuyente";

        /// <summary>
        /// Connection must be non-null or ArgumentNullException is thrown; configuracion is not
        /// checked, but it is dereferenced below, so a null value fails there.
        /// </summary>
        public BlackCreditoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            _Connection = Connection ?? throw new ArgumentNullException("A valid database connection is required Connection");
            _configuracion = configuracion;
            // The GestorBd string from the server settings decides which kind of connection
            // DBConnection builds for all later calls.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region Metodos⚗⚗
        /// <summary>
        /// Inserts one row and returns Dapper's affected-row count, so 1 for the single VALUES row
        /// on success and 0 when any exception was caught.
        /// </summary>
        public int add(Common.src.Entidades.ListaNegra.BlackCreditos value)
        {
            int resultado = default;
            try
            {
                // A fresh connection per call, disposed when the using block ends, independent of
                // the injected _Connection field.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the uncommitted
                    // transaction rolls it back before the catch blocks run.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the commit and disposal succeeded, so this log marks a
                // completed insert.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            } 
            catch (System.TimeoutException ex)
            {
                // This handler and the two below log and swallow the exception, leaving resultado
                // at 0; TimeoutException and SqlException must stay before the general Exception
                // handler.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected field connection, not the one used above, which the using
                // block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Same flow as add, but awaits the open and the insert; BeginTransaction and Commit remain
        /// synchronous calls.
        /// </summary>
        public async Task<int> addAsync(Common.src.Entidades.ListaNegra.BlackCreditos value)
        {
            int resultado = default;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// The instance argument is the IdGuidContribuyente value to match; all matching rows are
        /// removed in one statement.
        /// </summary>
        public bool delete(string instance)
        {
            int Resultado = default;
            try
            {
                // This local shares its name with the field, so inside the using block _Connection
                // means the new connection, while in finally it refers back to the field.
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _Connection.Open();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        Resultado = _Connection.Execute(SQL_DELETE_WHERE, new { IdGuidContribuyente = instance }, transaction);
                        transaction.Commit();
                        
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // Rows affected turned into a flag: deleting 3 matching rows gives 3 >= 1, true; no
            // match or a caught exception leaves 0, false.
            return Resultado >= 1;
        }

        /// <summary>
        /// Removes every row in one transaction; on an already empty table the statement succeeds
        /// with 0 rows, so the method still returns false.
        /// </summary>
        public bool deleteAll()
        {
            int Resultado = default;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _Connection.Open();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        // Null parameters because the statement has no placeholders.
                        Resultado = _Connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                        
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return Resultado >= 1;
        }

        /// <summary>
        /// Async counterpart of delete with the same result rule: true only when at least one row
        /// was removed.
        /// </summary>
        public async Task<bool> deleteAsync(string IdGuidContribuyente)
        {
            int Resultado = default;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await _Connection.OpenAsync();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        Resultado = await _Connection.ExecuteAsync(SQL_DELETE_WHERE, new { IdGuidContribuyente = IdGuidContribuyente }, transaction);
                        transaction.Commit();
                        
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return Resultado >= 1;
        }

        /// <summary>
        /// Returns all rows as a list; an empty table yields an empty list, and null comes back
        /// only when an exception was caught.
        /// </summary>
        public IEnumerable<Common.src.Entidades.ListaNegra.BlackCreditos> findAll()
        {
            IEnumerable<Common.src.Entidades.ListaNegra.BlackCreditos> lista = null;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _Connection.Open();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        // Buffered reading plus ToList pulls every row into memory before the
                        // commit and before the connection is disposed, so the returned list does
                        // not depend on the closed connection.
                        lista = _Connection.Query<Common.src.Entidades.ListaNegra.BlackCreditos>(SQL_SELECT_All, null, transaction, true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// Async version of findAll with the same empty-list versus null rule.
        /// </summary>
        public async Task<IEnumerable<Common.src.Entidades.ListaNegra.BlackCreditos>> findAllAsync()
        {
            IEnumerable<Common.src.Entidades.ListaNegra.BlackCreditos> lista = null;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await _Connection.OpenAsync();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        // ToList copies the rows into a list before the using block disposes the
                        // connection.
                        lista = (await _Connection.QueryAsync<Common.src.Entidades.ListaNegra.BlackCreditos>(SQL_SELECT_All, null, transaction)).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// Returns the first row for the id, or null both when none matches and when an exception
        /// was caught; unlike the write methods, no success message is logged.
        /// </summary>
        public Common.src.Entidades.ListaNegra.BlackCreditos findOne(string IdGuidContribuyente)
        {
            Common.src.Entidades.ListaNegra.BlackCreditos valor = null;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _Connection.Open();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        // The query has no ORDER BY, so when several rows share the id, which one
                        // FirstOrDefault returns depends on the order the database hands back.
                        valor = _Connection.Query<Common.src.Entidades.ListaNegra.BlackCreditos>(SQL_SELECT_WHERE_UUIDs,
                            new { IdGuidContribuyente= IdGuidContribuyente},
                            transaction, true).FirstOrDefault();
                        transaction.Commit();
                    }
                }
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return valor;
        }
    
        /// <summary>
        /// Returns every row for the id rather than one: an empty sequence when none match, null
        /// when an exception was caught.
        /// </summary>
        public async Task<IEnumerable<Common.src.Entidades.ListaNegra.BlackCreditos>> findOneAllAsync(string IdGuidContribuyente)
        {
            IEnumerable<Common.src.Entidades.ListaNegra.BlackCreditos> valor = null;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await _Connection.OpenAsync();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        // The result is returned as Dapper gives it, without ToList, unlike
                        // findAllAsync.
                        valor = await _Connection.QueryAsync<Common.src.Entidades.ListaNegra.BlackCreditos>(SQL_SELECT_WHERE_UUIDs,
                            new { IdGuidContribuyente = IdGuidContribuyente }, transaction);
                        transaction.Commit();
                    }
                }
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return valor;
        }

        /// <summary>
        /// Async counterpart of findOne: QueryFirstOrDefaultAsync yields the first matching row or
        /// null, and null is also returned after a caught exception.
        /// </summary>
        public async Task<BlackCreditos> findOneAsync(string IdGuidContribuyente)
        {
            BlackCreditos valor = null;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await _Connection.OpenAsync();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        valor = await _Connection.QueryFirstOrDefaultAsync<Common.src.Entidades.ListaNegra.BlackCreditos>(SQL_SELECT_WHERE_UUIDs,
                            new { IdGuidContribuyente = IdGuidContribuyente }, transaction);
                        transaction.Commit();
                    }
                }
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return valor;
        }

        /// <summary>
        /// Matches on instance.IdGuidContribuyente and overwrites the other five columns; if no row
        /// has that id, nothing changes and false is returned.
        /// </summary>
        public bool update(BlackCreditos instance)
        {
            int Resultado = default;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _Connection.Open();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        // Dapper reads every @parameter from the properties of instance, so all of
                        // them must be set, including the key.
                        Resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            // For example, two rows sharing the id are both updated and 2 >= 1 gives true; a
            // missing id or a caught exception gives false.
            return Resultado >= 1;
        }

        /// <summary>
        /// Async counterpart of update with the same match rule and the same
        /// true-when-at-least-one-row result.
        /// </summary>
        public async Task<bool> UpdateAsyn(BlackCreditos instance)
        {
            int Resultado = default;
            try
            {
                using (var _Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await _Connection.OpenAsync();
                    using (var transaction = _Connection.BeginTransaction())
                    {
                        Resultado = await _Connection.ExecuteAsync(SQL_UPDATE_SET_UUIDs,
                            instance, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // As in the other methods, this closes the injected field; the per-call connection
                // was already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return Resultado >= 1;
        }
        #endregion
    }
}
