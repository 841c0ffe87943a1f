/*
 * Stores and reads withheld-tax rows in the ImpuestosRetenidos table through Dapper, keyed by
 * invoice UUID, tax GUID IdGuidImpuesto and origin Procedencia. Most methods get a new connection
 * from DBConnection.GetConnection, using the configuration and database type fixed in the
 * constructor. They open it, run one statement in a transaction and commit. delete, findOne and
 * update instead run on the injected connection, which Dapper opens itself when it is closed.
 * Every method closes the injected connection in its finally block. Caught failures are logged,
 * and the caller gets 0, false or null instead of an exception.
 */
using Common.Contratos;
using Common.DataBases;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Common.Enum;
using Common.src.Model.Configuraciones;

namespace AccesoDatos.Repositorios
{
    /// <summary>
    /// Holds one injected connection, which it closes after each call and disposes in Dispose,
    /// while most operations work on short-lived connections of their own.
    /// </summary>
    public class ImpuestoRetenidoRepository : IImpuestoRetenidoRepository
    {
        #region [FIRMAS]

        /// <summary>
        /// Label passed to every Utilerias.Messages call so each log entry names this entity.
        /// </summary>
        private static string OPERACION_ACTUAL = "Impuesto Retenido";

        /// <summary>
        /// SELECT * relies on Dapper mapping column names onto ImpuestosRetenidos properties of the
        /// same name.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * From ImpuestosRetenidos";

        /// <summary>
        /// Can match several rows, one for each withheld tax of the invoice; findOne keeps only the
        /// first of them.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM ImpuestosRetenidos WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM ImpuestosRetenidos " +
                                                              " WHERE IdGuidImpuesto = @IdGuidImpuesto " +
                                                              " and  UUID = @UUID " +
                                                              " and  Procedencia = @Procedencia";


        /// <summary>
        /// Has no WHERE clause, so it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM ImpuestosRetenidos";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM ImpuestosRetenidos WHERE  Procedencia = @Procedencia ";


        /// <summary>
        /// Removes every withheld tax of one invoice whatever its origin.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM ImpuestosRetenidos WHERE UUID = @UUID ";

        /// <summary>
        /// Narrower than SQL_DELETE_WHERE: rows of the same invoice from other origins stay.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM ImpuestosRetenidos WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Parameter names must match ImpuestosRetenidos property names, because Dapper binds them
        /// from the entity passed as param.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO ImpuestosRetenidos (Impuesto,Importe,Procedencia,IdGuidImpuesto,Base,UUID) " +
                                            "VALUES (@Impuesto,@Importe,@Procedencia,@IdGuidImpuesto,@Base,@UUID);";

        /// <summary>
        /// SET also writes IdGuidImpuesto and Impuesto, but the WHERE clause requires both to equal
        /// those same parameters, so only Importe, Procedencia and Base can change; an instance
        /// with a new Impuesto matches no row and updates nothing.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE ImpuestosRetenidos SET Impuesto = @Impuesto, Importe = @Importe, " +
                                                     " Procedencia = @Procedencia, IdGuidImpuesto = @IdGuidImpuesto, Base = @Base WHERE  UUID = @UUID AND IdGuidImpuesto = @IdGuidImpuesto AND Impuesto = @Impuesto";


        #endregion
        #region [CAMPOS_PRIVADOS]

        /// <summary>
        /// Used directly by delete, findOne and update, closed in every method's finally block and
        /// disposed by Dispose.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Passed to DBConnection.GetConnection on every call that builds its own connection.
        /// </summary>
        private  Configuracion _configuracion;
        /// <summary>
        /// The Sqlite initializer is always replaced in the constructor by the parsed GestorBd
        /// setting.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        #endregion

        #region [CONSTRUCTOR]
        /// <summary>
        /// configuracion and its Server must be non-null, because GestorBd is read from them before
        /// the constructor returns.
        /// </summary>
        public ImpuestoRetenidoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion fails in the parse below
            // with a NullReferenceException instead.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once, so a later change to GestorBd on the same Configuracion object does not
            // change the database type this instance uses.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion
        #region [EXTENDIDAS]

        #region [SINCRONO]

        /// <summary>
        /// Returns the number of rows the INSERT affected, normally 1, or 0 when any exception was
        /// caught and logged.
        /// </summary>
        public int add(ImpuestosRetenidos value)
        {
            int val = 0;

            try
            {
                // A separate connection from _Connection, disposed at the end of the using block.
                using (var connection = DBConnection.GetConnection(_configuracion,_TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction must be passed to Execute so the command runs inside it
                        // on this connection.
                        val = connection.Execute(SQL_INSERT, param: value, transaction: transaction);
                        // If Execute throws, Commit is skipped and disposing the uncommitted
                        // transaction rolls the insert back.
                        transaction.Commit();
                    }
                }
                // Reached only when the insert and commit both succeeded; the catch blocks log
                // instead.
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//CREATE
            }
            catch (TimeoutException ex)
            {
                // The catch blocks run from most to least specific, so a timeout or SqlException
                // gets its own message before the general Exception handler.
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            finally
            {
                // Closes the injected connection even though this method used its own.
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return val;
        }

        /// <summary>
        /// Returns true only when at least one row was deleted, so an already empty table gives
        /// false even though nothing failed.
        /// </summary>
        public bool deleteAll()
        {
            int val = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The statement has no parameters, so param is null.
                        val = connection.Execute(SQL_DELETE_All, param: null, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//DELETE
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // For example, three rows removed gives val 3 and true; zero rows or a caught error
            // gives false.
            return val >= 1;
        }

        /// <summary>
        /// Runs on the injected connection without an explicit transaction, passing UUIDs unchanged
        /// instead of through ConvertToLower.UUID as findOne does.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int val = 0;

            try
            {
                // Dapper opens the closed injected connection for this call.
                val = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//DELETE
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // False both when no row had this UUID and when an error was caught.
            return val >= 1;
        }

        /// <summary>
        /// Returns an empty list when the table has no rows but null when an error was caught, so
        /// callers can tell the two apart.
        /// </summary>
        public IEnumerable<ImpuestosRetenidos> findAll()
        {
            IEnumerable<ImpuestosRetenidos> val = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The rows are read into a list before the connection is disposed, so the
                        // returned collection does not depend on it.
                        val = connection.Query<ImpuestosRetenidos>(SQL_SELECT_All, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//FIND
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return val;
        }

        /// <summary>
        /// Returns the rows where tax GUID, invoice UUID and origin all match; an empty list when
        /// none do.
        /// </summary>
        public IEnumerable<ImpuestosRetenidos> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<ImpuestosRetenidos> val = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both identifiers go through ConvertToLower.UUID before binding;
                        // procedencia is bound as given.
                        val = connection.Query<ImpuestosRetenidos>(SQL_SELECT_WHERE_UUIDRelacion, new
                        {
                            IdGuidImpuesto = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia = procedencia
                        }, transaction: transaction).ToList();

                        transaction.Commit();
                    }
                }
                // Logged with the FIND_ONE message even though a list is returned.
                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//FIND
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            finally
            {
                // This method has no general Exception catch, so exceptions other than timeouts
                // and SqlException reach the caller after this block runs.
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return val;
        }

        /// <summary>
        /// Returns the first matching row or null when none matched or an error was caught; with
        /// several taxes on one UUID, which row comes first is not fixed, because the query has no
        /// ORDER BY.
        /// </summary>
        public ImpuestosRetenidos findOne(string UUIDs)
        {
            ImpuestosRetenidos val = null;

            try
            {
                // Runs on the injected connection, which Dapper opens for the query.
                val = _Connection.Query<ImpuestosRetenidos>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//FIND
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            finally
            {
                _Connection.Close();

                // This overload of CONEXION_CLOSE receives the operation label, unlike the one in
                // most other methods.
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return val;
        }

        /// <summary>
        /// Runs on the injected connection without a transaction and returns true when at least one
        /// row matched UUID, IdGuidImpuesto and Impuesto.
        /// </summary>
        public bool update(ImpuestosRetenidos instance)
        {
            int val = 0;

            try
            {
                // Parameters come from the instance's property names, so ImpuestosRetenidos needs
                // Impuesto, Importe, Procedencia, IdGuidImpuesto, Base and UUID. The row is chosen
                // by UUID, IdGuidImpuesto and Impuesto, so the invoice's other withheld taxes keep
                // their values.
                val = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//UPDATE
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // False when no row matched the three keys or an error was caught.
            return val >= 1;
        }
        #endregion
        #region [ASINCRONO]

        /// <summary>
        /// Async form of add with the same result rules; opening and executing are awaited, while
        /// BeginTransaction and Commit run synchronously.
        /// </summary>
        public async System.Threading.Tasks.Task<int> addAsync(ImpuestosRetenidos value)
        {
            int val = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // As in add, the transaction argument makes the command run inside the
                        // transaction opened above.
                        val = await connection.ExecuteAsync(SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//CREATE
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            finally
            {
                // The injected connection is closed here as in the synchronous methods.
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return val;
        }
        #endregion

        #region [SOLO_FIBER]
        #region [SYNC]



        #region [BUSQUEDA]

        /// <summary>
        /// Deletes one invoice's rows from one origin and keeps its rows from other origins;
        /// returns true when at least one row was removed.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int val = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion,_TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // uuid is bound as given, without ConvertToLower.UUID, so it must match
                        // the stored form exactly.
                        val = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, param: new
                        {
                            UUID = uuid,
                            Procedencia = procedencia
                        }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return val >= 1;
        }
        #endregion
        #endregion
        #region Dispose



        /// <summary>
        /// Releases only the injected connection; the connections built per call are already
        /// disposed by their using blocks.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to run a finalizer for this object, since its resources are
            // already released.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// A second call finds _Connection null and does nothing, so repeated disposal is harmless.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }
        #endregion
        /// <summary>
        /// This removes every row of one origin across all UUIDs. Unlike the method above, it also
        /// logs exceptions other than timeouts and SqlException, and returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int val = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Filters on origin alone, so rows of every invoice from that origin go in
                        // one committed transaction, all together or none.
                        val = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, param: new { Procedencia = procedencia }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);//EXCEPTION
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // False when the origin had no rows or an error was caught.
            return val >= 1;
        }
        #endregion
        #endregion
    }
}
