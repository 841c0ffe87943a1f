/*
 * Stores and reads EmpresaDALROZO rows, keyed by RFC, through Dapper, and serves both the
 * repository contract and the generic CRUD contract. Inserts, the bulk delete and every find
 * method open a fresh connection from the configuration, using the provider type chosen in the
 * constructor. They wrap the statement in a transaction and dispose both when done. Single-row
 * delete and update instead run on the injected connection. Every public method catches and logs
 * exceptions rather than throwing, reports failure through 0, false or null, and, except for
 * addAsyn, closes the injected connection in its finally block whether or not it used it.
 */
using Common.src.Contratos.CRUD;
using AccesoDatos.src.Contratos;
using Common.src.Entidades;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using Dapper;
using Common.DataBases;
using Common.Loggin;
using AccesoDatos.Utilerias;
using Common.src.Enum;
using Common.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Contratos.CRUD.Find.Async;

namespace AccesoDatos.src.Repositorios
{
    /// <summary>
    /// Calls share no cache or transaction, so each call sees whatever the database holds at that
    /// moment, and a failed call leaves nothing pending for the next one.
    /// </summary>
    public class EmpresaDALROZORepository : IEmpresaDalrozoRepository, ICRUD<EmpresaDALROZO>
    {

        #region Propiadades
        /// <summary>
        /// This one connection serves every call on the instance; delete and update execute on it,
        /// and nearly every method closes it on the way out, so a caller that opened it beforehand
        /// will find it closed after any call except addAsyn.
        /// </summary>
        private IDbConnection _Connection;

        private System.Data.SqlClient.SqlConnection _connectionSqlite;
        /// <summary>
        /// Kept so that DBConnection.GetConnection can build a new connection, together with
        /// _TypeDB, each time a method needs one.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Passed to every Messages helper so that each log line names the table this repository
        /// works on.
        /// </summary>
        private static string OPERACION_ACTUAL = "EmpresaDALROZO";
        private static string SQL_SELECT_All = "Select * From EmpresaDALROZO";
        private static string SQL_SELECT_WHERE_RFC = "SELECT * FROM EmpresaDALROZO WHERE RFC = @RFC";
        /// <summary>
        /// Has no WHERE clause, so it empties the whole table; only deleteAll runs it.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM EmpresaDALROZO";
        /// <summary>
        /// Removes every row with the given RFC, not just the first, so the affected count can
        /// exceed 1 if RFCs repeat.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM EmpresaDALROZO WHERE RFC = @RFC ";

        /// <summary>
        /// Dapper fills the four parameters from the same-named properties of the entity passed to
        /// add or addAsyn, so the entity must expose RFC, Procedencia, RazonSocial and Password.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO EmpresaDALROZO (RFC,Procedencia,RazonSocial,Password) VALUES (@RFC,@Procedencia,@RazonSocial,@Password)";

        /// <summary>
        /// RFC appears only in the WHERE clause; the other three columns are overwritten with the
        /// entity's current values, nulls included.
        /// </summary>
        private static string SQL_UPDATE_SET_RFC = "UPDATE EmpresaDALROZO SET Procedencia = @Procedencia, RazonSocial = @RazonSocial, Password = @Password  WHERE  RFC = @RFC";
        #endregion

        /// <summary>
        /// The constructor always reassigns this from the configured GestorBd, so the SqlServer
        /// initializer only holds until construction finishes.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// The injected connection is used directly only by delete and update; every other method
        /// opens its own connection from the configuration.
        /// </summary>
        public EmpresaDALROZORepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            
            // The provider comes from configuracion.Server.GestorBd, so a null configuracion fails
            // here with a NullReferenceException, not the ArgumentNullException above.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region Agregar
        /// <summary>
        /// This returns the rows affected: 1 after a successful insert and 0 after any failure.
        /// Exceptions are logged to file and never rethrown, so callers must check the count.
        /// </summary>
        public int add(EmpresaDALROZO value)
        {
            int resultado = 0;
            try
            {
                // This connection is built from the configuration and disposed by the using block.
                // It is separate from _Connection, which the finally block closes.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The connection must be open before BeginTransaction, which fails on a closed
                    // connection.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Execute returns the rows affected, so resultado becomes 1 for the single
                        // inserted row; if it throws, Commit is skipped and disposing the
                        // uncommitted transaction rolls the insert back.
                        resultado = connection.Execute(SQL_INSERT, value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after commit and disposal succeed, so a logged add message means
                // the row was stored.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                // The catch blocks run from most specific to most general: a SqlException gets the
                // SQL message, anything else the generic one, and resultado stays 0 in each case.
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
                // This closes the injected connection, not the one used for the insert.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return resultado;
        }

        /// <summary>
        /// This mirrors add and returns 0 on failure. Its finally block only logs and leaves
        /// _Connection untouched.
        /// </summary>
        public async Task<int> addAsyn(EmpresaDALROZO t)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // OpenAsync keeps the caller's thread free while the connection is
                    // established; the transaction is still begun synchronously afterwards.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Same parameter mapping as add; because the call is awaited inside the
                        // try, a failure is caught below and the method still returns 0.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, t, transaction: transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return resultado;
        }
        #endregion

        #region Delete

        /// <summary>
        /// This runs on the injected connection without a transaction. If the connection is closed,
        /// Dapper opens it for the call and closes it again.
        /// </summary>
        public bool delete(string RFC)
        {
            int resultado = 0;
            try
            {
                // The anonymous object supplies @RFC; a matching row gives resultado 1 and true,
                // and two rows sharing the RFC give 2, which is still true.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { RFC = RFC });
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
                // Closing here also applies when _Connection was already open before the call, so
                // the caller gets it back closed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // False covers both an unknown RFC and a logged failure; callers cannot tell them
            // apart.
            return resultado >= 1;
        }

        /// <summary>
        /// This removes every row in one transaction, so either all rows go or none do.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // No parameter object is needed; resultado is the number of rows removed,
                        // for example 5 for a five-row table, which makes the method return true.
                        resultado = connection.Execute(SQL_DELETE_All, transaction: transaction);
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
            // An already empty table also gives false, even though nothing failed.
            return resultado >= 1;
        }

        #endregion

        #region Find
        /// <summary>
        /// On failure this returns null rather than an empty list. An empty table gives an empty
        /// list.
        /// </summary>
        public IEnumerable<EmpresaDALROZO> findAll()
        {
            // Starts as null so that any caught exception leaves null as the result, distinct from
            // the empty list returned for an empty table.
            IEnumerable<EmpresaDALROZO> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows before the connection and transaction are
                        // disposed, so the result stays usable afterwards.
                        lista = connection.Query<EmpresaDALROZO>(SQL_SELECT_All, transaction: transaction, buffered: true).ToList();
                        // Committing after a read changes no data; it ends the transaction cleanly
                        // before the connection is disposed.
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
        /// This returns null on failure and an empty sequence when there are no rows.
        /// </summary>
        public async Task<IEnumerable<EmpresaDALROZO>> findAllAsync()
        {
            // Starts as null so that a caught exception returns null instead of a sequence.
            IEnumerable<EmpresaDALROZO> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // QueryAsync buffers by default, so the rows are read before the
                        // connection is disposed.
                        lista = await connection.QueryAsync<EmpresaDALROZO>(SQL_SELECT_All, transaction: transaction);
                        // Commit runs after the awaited query has buffered its rows, so the
                        // returned sequence does not depend on the transaction or connection.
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
        /// Runs the same select-all statement as findAllAsync and returns every row with all its
        /// columns, with the same null-on-failure and empty-on-no-rows results.
        /// </summary>
        public async Task<IEnumerable<EmpresaDALROZO>> findAllRFCAsync()
        {
            IEnumerable<EmpresaDALROZO> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        lista = await connection.QueryAsync<EmpresaDALROZO>(SQL_SELECT_All, transaction: transaction);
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
        /// This returns null both when no row has this RFC and when the query failed.
        /// </summary>
        public EmpresaDALROZO findOne(string RFC)
        {
            // Stays null when no row matches, because FirstOrDefault on an empty result yields
            // null for this class type.
            EmpresaDALROZO Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Only the first match is kept if more than one row shares the RFC.
                        Resultado = connection.Query<EmpresaDALROZO>(SQL_SELECT_WHERE_RFC, new { @RFC = RFC }, transaction: transaction, buffered: true).FirstOrDefault();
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
                // This CONEXION_CLOSE call passes the operation name, unlike the parameterless
                // call in add, delete and the list queries.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return Resultado;
        }

        public async Task<EmpresaDALROZO> findOneAsync(string RFC)
        {
            // Left null unless a row is found, so a missing RFC and a caught exception both
            // produce null.
            EmpresaDALROZO valor = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The result is buffered, so committing before reading it is harmless.
                        var result = await connection.QueryAsync<EmpresaDALROZO>(SQL_SELECT_WHERE_RFC, new { RFC = RFC }, transaction: transaction);
                        transaction.Commit();

                        // When the sequence holds no rows, FirstOrDefault gives null, so valor
                        // ends up the same as when nothing matched.
                        if (result != null)
                        {
                            valor = result.FirstOrDefault();
                        }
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
        #endregion

        #region Save
        /// <summary>
        /// This matches the row by RFC, so the RFC itself cannot be changed here. It returns false
        /// when no row has that RFC or when the update failed.
        /// </summary>
        public bool update(EmpresaDALROZO instance)
        {
            int resultado = 0;
            try
            {
                // Dapper binds all four parameters from instance's properties; an RFC matching one
                // row gives resultado 1, and an unknown RFC gives 0 without inserting anything.
                resultado = _Connection.Execute(SQL_UPDATE_SET_RFC, instance);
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


            // Any count of one or more counts as success, so two rows sharing the RFC are both
            // updated and the method still returns true.
            return resultado >= 1;
        }
        #endregion

    }
}
