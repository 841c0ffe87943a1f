/*
 * Persists AccionTitulo records in the V12AccionesTitulos table through Dapper, plus one SqlKata
 * query that adds joins chosen by JoinUtil. Most methods open a fresh connection from
 * DBConnection.GetConnection using the stored configuration and database type, run one statement
 * inside a transaction and commit. delete and findOne instead work on the injected connection.
 * Every data method catches timeout, SQL and other exceptions, logs them and returns a default (0,
 * false or null), so callers see failure only as that default. Every finally block except the one
 * in findAllProcedenciaFull closes the injected connection, whichever connection the method
 * actually used.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Entities.Nomina.Nomina12;
using SqlKata.Execution;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Implements the repository contract and also IAddAsync, so callers can insert through either
    /// the synchronous add or addAsync.
    /// </summary>
    public class AccionesOTitulosRepository : IAccionesOTitulosRepository, IAddAsync<AccionTitulo>
    {
        /// <summary>
        /// Injected connection. Only delete and findOne run queries on it, but most methods close
        /// it in their finally block, so a caller sharing this connection finds it closed after
        /// nearly any call here.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Settings handed to DBConnection.GetConnection for each per-call connection; its
        /// Server.GestorBd value also selects _TypeDB.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Dialect used both to open connections and to pick the SqlKata compiler; the SqlServer
        /// initializer is replaced in the constructor.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        public AccionesOTitulosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion fails with
            // NullReferenceException when configuracion.Server is read below.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            //Set Connection
            this._Connection = Connection;
            this._configuracion = configuracion;
            // Parses the GestorBd text into a TypeDB value, overwriting the SqlServer default.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #region Querys
        /// <summary>
        /// Operation name passed to each log message builder so entries identify this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12AccionesTitulos";
        /// <summary>
        /// SELECT * relies on Dapper mapping columns to AccionTitulo properties by name; columns
        /// with no matching property are ignored.
        /// </summary>
        private static string SQL_SELECT_All = @"SELECT * From V12AccionesTitulos";
        private static string SQL_SELECT_WHERE_UUID = @"SELECT * FROM V12AccionesTitulos WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = @"SELECT * FROM V12AccionesTitulos WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Matches on all three keys at once; the caller binds IdGuidPercepcion and UUID after
        /// ConvertToLower.UUID and Procedencia as given.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = @"SELECT * FROM V12AccionesTitulos 
                                                                 WHERE IdGuidPercepcion = @IdGuidPercepcion 
                                                                 and  UUID = @UUID 
                                                                 and  Procedencia = @Procedencia";
        /// <summary>
        /// No WHERE clause, so it removes every row in the table.
        /// </summary>
        private static string SQL_DELETE_All = @"DELETE FROM V12AccionesTitulos";
        private static string SQL_DELETE_WHERE = @"DELETE FROM V12AccionesTitulos WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = @"DELETE FROM V12AccionesTitulos WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = @"DELETE FROM V12AccionesTitulos WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_INSERT = @"INSERT INTO V12AccionesTitulos (ValorMercado,PrecioAlOtorgarse,Procedencia,IdGuidPercepcion,UUID) VALUES (@ValorMercado,@PrecioAlOtorgarse,@Procedencia,@IdGuidPercepcion,@UUID);  ";
        /// <summary>
        /// Rewrites every column except UUID on all rows carrying the given UUID; UUID acts as the
        /// key and is never changed by this statement.
        /// </summary>
        private static string SQL_UPDATE_SET_UUID = @"UPDATE V12AccionesTitulos SET ValorMercado = @ValorMercado, PrecioAlOtorgarse = @PrecioAlOtorgarse,  Procedencia = @Procedencia, IdGuidPercepcion = @IdGuidPercepcion 
                                             WHERE  UUID = @UUID";
        #endregion

        #region Add

        /// <summary>
        /// Inserts one row on a dedicated connection and returns Dapper's affected-row count,
        /// normally 1 for a single insert, or 0 after any error.
        /// </summary>
        public int add(AccionTitulo value)
        {
            // Stays 0 if any step throws, so 0 is the only failure signal the caller gets.
            int resultado = 0;

            try
            {
                // A new connection per call, disposed by its using block and independent of
                // _Connection.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // If Execute throws, Commit is skipped and disposing the transaction rolls
                        // the insert back.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the using blocks complete, so it is not logged when an
                // exception is thrown.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                // The handler order matters: TimeoutException and SqlException precede the general
                // Exception handler, which would otherwise absorb them. All three log at
                // TipoLog.LOG_INFO and fall through to return the default.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                // SqlException is the SQL Server provider's type, so errors raised by another
                // GestorBd provider reach the general handler instead.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected _Connection, not the per-call connection, which its using
                // block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Async counterpart of add: opening and executing are awaited while BeginTransaction and
        /// Commit stay synchronous. Exceptions are logged here instead of faulting the Task, so a
        /// completed Task with 0 means failure.
        /// </summary>
        public async Task<int> addAsync(AccionTitulo value)
        {
            int resultado = 0;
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
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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

        #endregion

        #region Delete 
        /// <summary>
        /// Deletes rows whose UUID equals instance on the injected _Connection without a
        /// transaction; Dapper opens a closed connection for the call itself. Unlike findOne, the
        /// UUID is bound without ConvertToLower.UUID.
        /// </summary>
        public bool delete(string instance)
        {

            int result = 0;
            try
            {
                result = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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
            // Example: two rows with this UUID give result 2 and true; no match and a caught error
            // both give false.
            return result >= 1;
        }

        /// <summary>
        /// Empties the table in one transaction. An already empty table yields 0 rows and so false,
        /// the same value as a failure.
        /// </summary>
        public bool deleteAll()
        {
            int result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        result = connection.Execute(SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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
            return result >= 1;
        }

        /// <summary>
        /// Deletes every row with the given Procedencia. Timeout, SQL and any other errors are
        /// logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Procedencia is bound exactly as passed, with no ConvertToLower step.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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
            // Example: three rows with this Procedencia give resultado 3 and true.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes only rows matching both UUID and Procedencia. Any error is logged, and the method
        /// returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // UUID is bound as passed, unlike the finder methods that pass it through
                        // ConvertToLower.UUID first.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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
            return resultado >= 1;

        }
        #endregion
        #region Find

        /// <summary>
        /// Reads every row inside a transaction on a fresh connection and returns an empty list for
        /// an empty table but null after an error, so callers must check for null.
        /// </summary>
        public IEnumerable<AccionTitulo> findAll()
        {
            IEnumerable<AccionTitulo> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows before the using block disposes the
                        // connection the reader depends on.
                        resultado = connection.Query<AccionTitulo>(SQL_SELECT_All, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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
        /// Builds a SqlKata query on the table aliased as V12AccionesTitulos, lets JoinUtil add
        /// joins from parametrosBusquedaSQL and procedencia, then filters on Procedencia; returns
        /// null after an error.
        /// </summary>
        public IEnumerable<AccionTitulo> findAllProcedenciaFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {

            IEnumerable<AccionTitulo> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler matching _TypeDB makes SqlKata emit SQL in that database's
                    // dialect.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));

                    var query = db.Query("V12AccionesTitulos as V12AccionesTitulos");
                    // The alias is passed along so the join conditions JoinUtil adds can refer to
                    // this table.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "V12AccionesTitulos");
                    // Qualified with the alias so the column stays unambiguous once other tables
                    // are joined in.
                    query = query.Where("V12AccionesTitulos.Procedencia", procedencia);
                    // Opened only after the query is composed, since building a SqlKata query does
                    // not touch the database.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // This transaction is never committed; it only scopes the read, and
                        // disposing it rolls back nothing for a SELECT.
                        resultado = query.Get<AccionTitulo>(transaction);
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Unlike the other methods, this finally does not close _Connection; it only logs
                // the close message.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;

        }

        /// <summary>
        /// Returns the first row matching IdGuidPercepcion, UUID and Procedencia, or null when none
        /// matches or an error occurs. With no ORDER BY, the database decides which of several
        /// matching rows comes first.
        /// </summary>
        public AccionTitulo findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            AccionTitulo resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both GUID strings go through ConvertToLower.UUID before binding, so
                        // stored values must be in the form it produces for the equality to hold.
                        resultado = connection.Query<AccionTitulo>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidPercepcion = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia }, transaction: transaction, buffered: true).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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

            return resultado;
        }
        /// <summary>
        /// Uses the injected _Connection, opened here and closed in finally, with no transaction.
        /// Returns the first row for the converted UUID, or null on no match or error.
        /// </summary>
        public AccionTitulo findOne(string UUID)
        {
            AccionTitulo resultado = null;

            try
            {
                _Connection.Open();
                resultado = _Connection.Query<AccionTitulo>(SQL_SELECT_WHERE_UUID, new { UUID = ConvertToLower.UUID(UUID) }, buffered: true).FirstOrDefault();
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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

            return resultado;
        }
        #endregion

        /// <summary>
        /// Passes instance as the parameter object, so instance.UUID selects the rows and its other
        /// four properties overwrite them. Returns true if at least one row was matched, false if
        /// the UUID is absent or the update failed.
        /// </summary>
        public bool update(AccionTitulo instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // If Execute throws, Commit is skipped and disposing the transaction rolls
                        // back any partial change.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID, instance, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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

            return resultado >= 1;
        }
    }
}
