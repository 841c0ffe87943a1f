/*
 * Reads and writes rows of the Pagos table through Dapper, using the SQL strings held in static
 * fields. Most methods open their own connection from DBConnection.GetConnection with the stored
 * configuration and database type, run one statement inside a transaction, and commit it. delete
 * and update instead run on the connection passed to the constructor. Every method catches
 * timeouts, SqlException and any other exception, logs it through LoggerService, and returns 0,
 * false or null instead of throwing. Each finally block closes the injected connection, whichever
 * connection did the work.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Pagos
{
    using Common.src.Entidades.Pago_;

    public class PagosRepository : IPagosRepository
    {
        /// <summary>
        /// Injected connection. delete and update run their statements on it, and every method's
        /// finally block closes it. Dispose sets it to null, after which a call to any method
        /// throws from its finally block, so no method should be called after Dispose.
        /// </summary>
        private IDbConnection _Connection;

        private static string SQL_SELECT_All = "Select * From Pagos";

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Pagos WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM Pagos WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM Pagos  WHERE UUID = @UUID AND Procedencia = @Procedencia";

        /// <summary>
        /// Has no WHERE clause, so it removes every row in the table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM Pagos";

        private static string SQL_DELETE_WHERE = "DELETE FROM Pagos WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM Pagos WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Pagos WHERE  Procedencia = @Procedencia ";

        private static string SQL_INSERT =
             "INSERT INTO Pagos (Version,Procedencia,IdGuidPagos,IdGuidComprobante,UUID)" +
        "values(@Version,@Procedencia,@IdGuidPagos,@IdGuidComprobante,@UUID); ";

        /// <summary>
        /// UUID is the match key: every row with that UUID gets the other four columns overwritten
        /// from the instance, and UUID itself is never changed.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE Pagos SET Version = @Version,  Procedencia = @Procedencia, IdGuidComprobante = @IdGuidComprobante,IdGuidPagos = @IdGuidPagos  WHERE  UUID = @UUID";

        /// <summary>
        /// Label passed to every Messages call, so each log line names this entity.
        /// </summary>
        private static string OPERACION_ACTUAL = "Pagos";

        /// <summary>
        /// Default only; the constructor replaces it with the value parsed from the configuration.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Passed with _TypeDB to GetConnection each time a method opens its own connection.
        /// </summary>
        private Configuracion _configuracion;

        public PagosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only Connection is checked here; a null configuracion fails on the next line with a
            // NullReferenceException when Server is read.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // The GestorBd string becomes the TypeDB that every later GetConnection call receives.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region metodos

        /// <summary>
        /// Returns Dapper's affected-row count, which is 1 for this single-row insert, or 0 when
        /// any exception was caught and logged.
        /// </summary>
        public int add(Pagos value)
        {
            int resultado = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The transaction must be passed to Execute. With SqlClient, a command on
                        // a connection that has a pending local transaction throws unless the
                        // command carries that transaction.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // Commit has to happen inside the using block. Disposing an uncommitted
                        // transaction rolls it back, which is what happens when Execute throws
                        // before this line.
                        transaction.Commit();
                    }
                }

                // Logged only after the commit and both disposals have succeeded.
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the one used above, which its using block
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Does the same as add, but awaits the open and the insert; Commit stays synchronous.
        /// Because the result is assigned to DbConnection, GetConnection must return a
        /// DbConnection, which is what provides OpenAsync.
        /// </summary>
        public async Task<int> addAsync(Pagos value)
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
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Works on the injected connection, which it opens explicitly, and uses no transaction.
        /// The UUID is bound exactly as given, without the ConvertToLower.UUID call that findOne
        /// uses. Returns true when at least one row was removed; no match and a logged failure both
        /// give false.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                _Connection.Open();
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // For example, two rows sharing the UUID give resultado = 2 and true, while no match
            // gives 0 and false.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row in one committed transaction. An already empty table yields 0 affected
        /// rows, so it returns false even though nothing failed.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaccion = connection.BeginTransaction())
                    {
                        // null means the statement has no parameters; the transaction is still
                        // required for the command to run.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaccion);
                        transaccion.Commit();
                    }
                }

                LoggerService.LogDebug(Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Returns a list of every row, an empty list when the table has no rows, or null when an
        /// exception was caught. Callers can therefore tell a failure from an empty table only by
        /// the null.
        /// </summary>
        public IEnumerable<Pagos> findAll()
        {
            IEnumerable<Pagos> resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList runs inside the using blocks, so the rows are fully read before
                        // the transaction and connection are disposed.
                        resultado = connection.Query<Pagos>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Returns the first row matching both values, or null when none matches or a failure was
        /// logged. The query has no ORDER BY, so when several rows match, which one comes back is
        /// not fixed.
        /// </summary>
        public Pagos findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            Pagos resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID goes through ConvertToLower.UUID before binding, while
                        // procedencia is bound as given. @procedencia is C#'s verbatim form of the
                        // parameter name, not an SQL marker; the property name Procedencia is what
                        // matches @Procedencia.
                        resultado = connection.Query<Pagos>(SQL_SELECT_WHERE_UUIDAndProcedencia, new { UUID = ConvertToLower.UUID(UUIDs), Procedencia = @procedencia }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Looks up by UUID alone, after ConvertToLower.UUID, and returns the first matching row or
        /// null. As in findAnByUUIDAndProcedencia, a null result means either no match or a logged
        /// failure.
        /// </summary>
        public Pagos findOne(string UUIDs)
        {
            Pagos resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Pagos>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Runs on the injected connection without opening it; Dapper opens a closed connection for
        /// the call and closes it again afterwards. The UUID comes from the instance as is. Returns
        /// true when at least one row with that UUID was updated.
        /// </summary>
        public bool update(Pagos instance)
        {
            int resultado = 0;
            try
            {
                // No transaction is used, so this is the only write besides delete that is not
                // wrapped in one.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        #region metodos destructor
        /// <summary>
        /// Dispose() calls Dispose(true)
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup, then tells the GC that no finalizer call is needed for
            // this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// NOTE: Leave out the finalizer altogether if this class doesn't
        /// own unmanaged resources, but leave the other methods
        /// exactly as they are.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // disposing is true only when reached from Dispose(); a finalizer path would pass
            // false and skip the managed cleanup.
            if (disposing)
            {
                // get rid of managed resources
                if (_Connection != null)
                {
                    // Only drops the reference and does not close or dispose the connection, so
                    // whoever created it must still dispose it.
                    _Connection = null;
                }
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Timeouts, SqlException and any other exception are caught and logged here, and the
        /// method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            // Stays 0 if an exception is thrown before Execute returns, so every failure path ends
            // in false.
            int resultado = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both values are bound as given; unlike findAnByUUIDAndProcedencia, the
                        // UUID is not passed through ConvertToLower.UUID first. Only rows matching
                        // both UUID and Procedencia are removed.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = @procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            // True when at least one row matched both values; zero matches and a logged failure
            // both give false.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row whose Procedencia matches, in one transaction; unlike
        /// deleteWhereUUIDAndProcedencia, it also logs exceptions other than timeouts and
        /// SqlException, and returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Zero matches and a logged failure both leave this at 0, so the method returns false
            // in either case.
            int resultado = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // @procedencia here is the C# parameter procedencia; Dapper maps the
                        // property Procedencia to @Procedencia.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = @procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Returns every row whose Procedencia equals the argument, an empty list when none match,
        /// or null when an exception was caught.
        /// </summary>
        public IEnumerable<Pagos> findAllProcedencia(string procedencia)
        {
            IEnumerable<Pagos> resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The list is built before the transaction commits and the connection is
                        // disposed, so the rows stay readable after the method returns.
                        resultado = connection.Query<Pagos>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = @procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                // Logs the same SELECT_ALL message as findAll, so the two lookups cannot be told
                // apart in the debug log.
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }
    }
}
