/*
 * Stores and reads BlackLocalizaciones rows with Dapper, keyed by the IdGuidContribuyente column.
 * Every method follows one pattern: it gets a fresh connection from DBConnection using the stored
 * configuration and database type, opens it, runs one SQL statement inside a transaction, commits
 * and logs through LoggerService. Exceptions are caught and logged rather than rethrown, so
 * callers see a default result of 0, false or null when a call fails. The only state shared
 * between calls is the configuration, the database type resolved once in the constructor, and the
 * constructor's connection, which every method closes in its finally block.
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
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Lista_negra
{
    public class BlackLocalizacionesRepository : AccesoDatos.src.Contratos.Lista_Negra.IBlackLocalizacionesRepository
    {
        /// <summary>
        /// Passed to every Messages helper so that log lines name the operations on this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "BlackLocalizaciones";
        /// <summary>
        /// Returns every column of every row; Dapper maps the columns to BlackLocalizaciones
        /// properties by name.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM BlackLocalizaciones";
        /// <summary>
        /// Used by the three find-by-key methods; more than one row may match, and findOne and
        /// findOneAsync keep only the first row returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM BlackLocalizaciones WHERE IdGuidContribuyente = @IdGuidContribuyente";
        private static string SQL_DELETE_All = "DELETE FROM BlackLocalizaciones";
        /// <summary>
        /// Removes every row that shares the given IdGuidContribuyente, so one call may delete
        /// several rows.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM BlackLocalizaciones WHERE IdGuidContribuyente = @IdGuidContribuyente ";
        /// <summary>
        /// The parameter names match BlackLocalizaciones property names, which Dapper reads from
        /// the object passed to Execute; no identity column is listed among the inserted columns.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO BlackLocalizaciones (Supuesto,FechaNoLocalizacion,FechaEliminadooNoLocalizacion,Motivo,FechaActualizacion,IdGuidContribuyente) VALUES (@Supuesto,@FechaNoLocalizacion,@FechaEliminadooNoLocalizacion,@Motivo,@FechaActualizacion,@IdGuidContribuyente); ";
        private static string SQL_LAST_INSERT_ROWID = "select last_insert_rowid();";
        /// <summary>
        /// Rewrites every non-key column of each row whose IdGuidContribuyente matches; the key
        /// itself is never set, so an update cannot move a row to another IdGuidContribuyente.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE BlackLocalizaciones SET Supuesto = @Supuesto, FechaNoLocalizacion = @FechaNoLocalizacion,  FechaEliminadooNoLocalizacion = @FechaEliminadooNoLocalizacion,  Motivo = @Motivo,  FechaActualizacion = @FechaActualizacion WHERE  IdGuidContribuyente = @IdGuidContribuyente";
        /// <summary>
        /// Supplied by the caller and only ever closed, in each method's finally block; statements
        /// run on the separate connections returned by DBConnection.GetConnection.
        /// </summary>
        private System.Data.IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Defaults to Sqlite, but the constructor always overwrites it from the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Requires a non-null connection and a configuration that has a Server section, because
        /// its GestorBd string is parsed into the database type used for every later connection.
        /// </summary>
        public BlackLocalizacionesRepository(System.Data.IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) { throw new ArgumentNullException("A valid database connection is required Connection"); }

            this._Connection = Connection;
            this._configuracion = configuracion;
            // Parsed only once, so later changes to GestorBd are not read back into _TypeDB.
            this._TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region Sincronos
        /// <summary>
        /// Inserts one row in its own committed transaction and returns the affected-row count from
        /// Dapper, normally 1; if any exception occurs, the commit is not reached and 0 is
        /// returned.
        /// </summary>
        public int add(BlackLocalizaciones value)
        {
            int resultado = 0;

            try
            {
                using DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                // Opened explicitly because BeginTransaction needs an open connection.
                connection.Open();
                using DbTransaction transaction = connection.BeginTransaction();
                // Dapper binds each @name in SQL_INSERT to the property of the same name on value.
                resultado = connection.Execute(SQL_INSERT, value, transaction);
                transaction.Commit();

                // Logged only after Commit succeeds, so this debug entry means that the row was
                // stored.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // TimeoutException is caught first and SqlClient's SqlException next; errors of
                // any other type, including other providers' exception types, reach the general
                // handler.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the connection supplied to the constructor; the connection used above is
                // disposed together with its transaction when the using declarations leave scope.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // A result of 0 means either that nothing was inserted or that an exception was
            // logged.
            return resultado;
        }

        /// <summary>
        /// Performs the same insert as add, but awaits both the open and the execute.
        /// </summary>
        public async Task<int> addAsyn(BlackLocalizaciones value)
        {
            int resultado = 0;

            try
            {
                using DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                await connection.OpenAsync();
                using DbTransaction transaction = connection.BeginTransaction();
                // Awaited, so the calling thread is released while the statement runs.
                resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                transaction.Commit();

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Opens the connection asynchronously, then runs the insert with the synchronous Execute,
        /// so the thread stays busy while the statement itself runs.
        /// </summary>
        public async Task<int> addAsync(BlackLocalizaciones value)
        {
            int resultado = 0;

            try
            {
                using DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                await connection.OpenAsync();
                using DbTransaction transaction = connection.BeginTransaction();
                resultado = connection.Execute(SQL_INSERT, value, transaction);
                transaction.Commit();

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Deletes every row whose IdGuidContribuyente equals instance and returns true when at
        /// least one row was removed; for example, three matching rows give resultado 3 and true,
        /// while no match or a logged exception gives 0 and false.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;

            try
            {
                using DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                connection.Open();
                using DbTransaction transaction = connection.BeginTransaction();
                // The anonymous object supplies the single @IdGuidContribuyente parameter.
                resultado = connection.Execute(SQL_DELETE_WHERE, new { IdGuidContribuyente = instance }, transaction);
                transaction.Commit();

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            return resultado >= 1 ? true : false;
        }

        /// <summary>
        /// Empties the table in one transaction; an already empty table affects 0 rows and returns
        /// false, the same result as a failure.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;

            try
            {
                using DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                connection.Open();
                using DbTransaction transaction = connection.BeginTransaction();
                // The parameter object is null because the statement takes no parameters.
                resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                transaction.Commit();

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            return resultado >= 1 ? true : false;
        }

        /// <summary>
        /// The asynchronous form of delete, with the same rule of returning true when at least one
        /// row is deleted.
        /// </summary>
        public async Task<bool> deleteAsync(string IdGuidContribuyente)
        {
            int resultado = 0;

            try
            {
                using DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                await connection.OpenAsync();
                using DbTransaction transaction = connection.BeginTransaction();
                // The shorthand anonymous member keeps the property named IdGuidContribuyente,
                // which matches @IdGuidContribuyente in the SQL.
                resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE, new { IdGuidContribuyente }, transaction);
                transaction.Commit();

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            return resultado >= 1 ? true : false;
        }

        /// <summary>
        /// Returns a materialized list of all rows, an empty list when the table is empty, or null
        /// when an exception was logged.
        /// </summary>
        public IEnumerable<BlackLocalizaciones> findAll()
        {
            IEnumerable<BlackLocalizaciones> lista = null;

            try
            {
                using var connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                connection.Open();
                using var transaction = connection.BeginTransaction();
                // ToList reads every row before the transaction commits and the connection is
                // disposed.
                lista = connection.Query<BlackLocalizaciones>(SQL_SELECT_All, null, transaction).ToList();
                transaction.Commit();

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            // Callers must tell null (a logged failure) apart from an empty list (no rows).
            return lista;
        }

        /// <summary>
        /// The asynchronous form of findAll, with the same contract of a list, an empty list or
        /// null.
        /// </summary>
        public async Task<IEnumerable<BlackLocalizaciones>> findAllAsync()
        {
            IEnumerable<BlackLocalizaciones> lista = null;

            try
            {
                using var connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                await connection.OpenAsync();
                using var transaction = connection.BeginTransaction();
                // The awaited rows are copied into a List before the commit, inside the scope of
                // the connection.
                lista = (await connection.QueryAsync<BlackLocalizaciones>(SQL_SELECT_All, null, transaction)).ToList();
                transaction.Commit();

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            return lista;
        }

        /// <summary>
        /// Returns the first row with the given IdGuidContribuyente, or null when none matches or
        /// an exception was logged; unlike the write methods, it logs no success message.
        /// </summary>
        public BlackLocalizaciones findOne(string IdGuidContribuyente)
        {
            BlackLocalizaciones retorno = null;

            try
            {
                using var connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                connection.Open();
                using var transaction = connection.BeginTransaction();
                // Query reads all matching rows and FirstOrDefault keeps the first, in whatever
                // order the database returns them.
                retorno = connection.Query<BlackLocalizaciones>(SQL_SELECT_WHERE_UUIDs, new { IdGuidContribuyente }, transaction).FirstOrDefault();
                transaction.Commit();
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return retorno;
        }

        /// <summary>
        /// Returns every row for one IdGuidContribuyente, an empty sequence when none match, or
        /// null after a logged exception.
        /// </summary>
        public async Task<IEnumerable<BlackLocalizaciones>> findOneAllAsync(string IdGuidContribuyente)
        {
            IEnumerable<BlackLocalizaciones> valor = null;

            try
            {
                using var connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                await connection.OpenAsync();
                using var transaction = connection.BeginTransaction();
                // Dapper buffers query results by default, so the sequence stays readable after
                // the connection is disposed, even without a ToList copy.
                valor = await connection.QueryAsync<BlackLocalizaciones>(SQL_SELECT_WHERE_UUIDs, new { IdGuidContribuyente }, transaction);
                transaction.Commit();
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return valor;
        }

        /// <summary>
        /// Gives the same result as findOne, but QueryFirstOrDefaultAsync maps only the first row
        /// instead of building objects for every match.
        /// </summary>
        public async Task<BlackLocalizaciones> findOneAsync(string IdGuidContribuyente)
        {
            BlackLocalizaciones valor = null;

            try
            {
                using var connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                await connection.OpenAsync();
                using var transaction = connection.BeginTransaction();
                valor = await connection.QueryFirstOrDefaultAsync<BlackLocalizaciones>(SQL_SELECT_WHERE_UUIDs, new { IdGuidContribuyente }, transaction);
                transaction.Commit();
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return valor;
        }

        /// <summary>
        /// Overwrites Supuesto, FechaNoLocalizacion, FechaEliminadooNoLocalizacion, Motivo and
        /// FechaActualizacion on every row that matches instance.IdGuidContribuyente; an
        /// IdGuidContribuyente that is not in the table affects 0 rows, inserts nothing and returns
        /// false.
        /// </summary>
        public bool update(BlackLocalizaciones instance)
        {
            int resultado = 0;

            try
            {
                using DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                connection.Open();
                using DbTransaction transaction = connection.BeginTransaction();
                // Dapper takes every parameter, including the WHERE key, from the properties of
                // instance.
                resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction);
                transaction.Commit();

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // For example, two rows sharing the key give 2 and true, and a logged exception gives
            // false.
            return resultado >= 1 ? true : false;
        }

        /// <summary>
        /// The asynchronous form of update, with the same matching rule and the same rule for the
        /// return value.
        /// </summary>
        public async Task<bool> UpdateAsyn(BlackLocalizaciones instance)
        {
            int resultado = 0;

            try
            {
                using DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB);
                await connection.OpenAsync();
                using DbTransaction transaction = connection.BeginTransaction();
                // Rows are matched by IdGuidContribuyente alone, so every row with that key
                // receives the same values.
                resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUIDs, instance, transaction);
                transaction.Commit();

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado >= 1 ? true : false;
        }
        #endregion
    }
}
