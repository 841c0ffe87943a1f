/*
 * Stores, reads, replaces and removes PagoRetencionesDR rows through Dapper, with each public
 * method running one parameterized SQL statement from the static strings below. Most methods open
 * their own connection from DataBases.DBConnection.GetConnection, using the configuration and the
 * database type resolved once in the constructor, and run the statement inside a transaction that
 * is committed at once. The delete and update methods run on the connection passed to the
 * constructor instead, which Dispose releases. Each method catches errors, logs them through
 * LoggerService tagged with OPERACION_ACTUAL, and returns a neutral value (false, 0 or null)
 * instead of throwing, so callers must check the result.
 */
using AccesoDatos.src.Contratos.Pagos;
using Common.Enum;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

using Common.Loggin;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;
using Common.src.Enum;
using AccesoDatos.Utilerias;
using Dapper;
using DataBases = Common.DataBases;

namespace AccesoDatos.src.Repositorios.Pagos
{
    public class PagoRetecionesDRRepository : IPagoRetencionesDRRepository
    {
        //sentencias SQL
        private static string SQL_SELECT_All = "Select * From PagoRetencionesDR";
        /// <summary>
        /// Filters on UUID alone, so it can match several rows; findOne keeps only the first.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM PagoRetencionesDR WHERE UUID = @UUID";
        /// <summary>
        /// All three columns must match, so a row is returned only when its related document GUID
        /// (IdGuidDR), its UUID and its Procedencia agree with the arguments.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM PagoRetencionesDR  WHERE IdGuidDR = @IdGuidDR  and  UUID = @UUID  and  Procedencia = @Procedencia";
        private static string SQL_DELETE_All = "DELETE FROM PagoRetencionesDR";
        /// <summary>
        /// Removes every row sharing the UUID, not just one, so delete can affect several rows.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM PagoRetencionesDR WHERE UUID= @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM PagoRetencionesDR WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM PagoRetencionesDR WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_INSERT = "INSERT INTO PagoRetencionesDR (ImpuestoDR,TipoFactorDR,TasaOCuotaDR,BaseDR,ImporteDR,Procedencia,IdGuidDR,UUID) VALUES (@ImpuestoDR,@TipoFactorDR,@TasaOCuotaDR,@BaseDR,@ImporteDR,@Procedencia,@IdGuidDR,@UUID);";
        /// <summary>
        /// UUID is the key here and is not itself changed; every other column is overwritten from
        /// the instance, and every row with that UUID receives the same values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE PagoRetencionesDR SET ImpuestoDR = @ImpuestoDR, TipoFactorDR = @TipoFactorDR,  TasaOCuotaDR = @TasaOCuotaDR,  BaseDR = @BaseDR,  ImporteDR = @ImporteDR,  Procedencia = @Procedencia, IdGuidDR = @IdGuidDR  WHERE  UUID = @UUID";


        //variable de seguimiento
        static String OPERACION_ACTUAL = "PagoRetencionesDR";

        //objetos de conexion
        private IDbConnection _Connection;
        /// <summary>
        /// Kept so that each method can ask DataBases.DBConnection for a new connection on every
        /// call.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Resolved once in the constructor and passed with _configuracion on every GetConnection
        /// call.
        /// </summary>
        private TypeDB _TypeDB;

        /// <summary>
        /// Only the connection is null-checked; a null configuracion fails with a
        /// NullReferenceException when Server.GestorBd is read below.
        /// </summary>
        public PagoRetecionesDRRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // The manager name from the configuration is turned into a TypeDB here, so a change to
            // the configuration later has no effect on this instance.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        /// <summary>
        /// Runs on the injected connection rather than a new one, opening it here and closing it in
        /// finally.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int response = 0;

            try
            {
                _Connection.Open();

                // The UUID argument goes through ConvertToLower.UUID before binding, so the stored
                // form must match what that helper produces.
                response = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = ConvertToLower.UUID(UUIDs) });

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Execute returns the number of affected rows: deleting a UUID shared by three rows
            // gives 3 and true, while a UUID with no rows or a caught error leaves 0 and gives
            // false.
            return response >= 1;
        }
        /// <summary>
        /// Because the result is true only when at least one row was removed, an already empty
        /// table also yields false, the same as a failure.
        /// </summary>
        public bool deleteAll()
        {
            int response = 0;

            try
            {
                using (var connection = DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // No WHERE clause, so every row in PagoRetencionesDR is deleted in a
                        // single statement.
                        response = connection.Execute(SQL_DELETE_All, transaction: transaction);

                        // The deletion only takes effect once Commit is reached; if Execute
                        // throws, the using block disposes the transaction without committing.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Compared with 1 as the other delete methods do, so the count of removed rows is not
            // returned.
            return response >= 1;
        }
        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int response = 0;

            try
            {
                using (var connection = DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Every row whose Procedencia equals the argument is removed, whatever its
                        // UUID.
                        response = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction: transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return response >= 1;
        }
        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int response = 0;

            try
            {
                using (var connection = DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both conditions must hold, so rows with the same UUID but another
                        // Procedencia survive.
                        response = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = ConvertToLower.UUID(instance), Procedencia = procedencia }, transaction: transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return response >= 1;
        }
        /// <summary>
        /// Returns null when an error was caught, but an empty list when the table has no rows, so
        /// callers can tell the two cases apart.
        /// </summary>
        public IEnumerable<PagoRetencionesDR> findAll()
        {
            IEnumerable<PagoRetencionesDR> response = null;

            try
            {
                using (var connection = DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows while the connection and transaction are still
                        // open, because the result is used after the using blocks have closed
                        // them.
                        response = connection.Query<PagoRetencionesDR>(SQL_SELECT_All, transaction: transaction).ToList();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Still null here if any catch ran, since the assignment never completed.
            return response;
        }
        /// <summary>
        /// Only timeout and SQL exceptions are caught here; any other exception leaves the method
        /// after the finally block runs instead of producing a null result.
        /// </summary>
        public IEnumerable<PagoRetencionesDR> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<PagoRetencionesDR> response = null;

            try
            {
                using (var connection = DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both GUID arguments pass through ConvertToLower.UUID while Procedencia
                        // is bound unchanged, so only the first two are brought to the stored
                        // form.
                        response = connection.Query<PagoRetencionesDR>(SQL_SELECT_WHERE_UUIDRelacion, new {
                            IdGuidDR = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia =  procedencia
                        }, transaction: transaction).ToList();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return response;
        }
        /// <summary>
        /// A null result means either that no row has this UUID or that an error was caught and
        /// logged; the two cases return the same value.
        /// </summary>
        public PagoRetencionesDR findOne(string UUIDs)
        {
            PagoRetencionesDR response = null;

            try
            {
                using (var connection = DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault takes the first row the database returns, so when several
                        // rows share the UUID the one chosen depends on the row order the query
                        // produces, since it has no ORDER BY.
                        response = connection.Query<PagoRetencionesDR>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction: transaction).FirstOrDefault();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return response;
        }
        /// <summary>
        /// Uses the injected connection like delete, and matches the target rows by instance.UUID.
        /// </summary>
        public bool update(PagoRetencionesDR instance)
        {
            int response = 0;

            try
            {
                // Dapper binds every @name in the statement from instance, so a null UUID property
                // matches no row and leaves response at 0.
                response = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // True when one or more rows with the UUID were rewritten; false when none matched or
            // an error was logged.
            return response >= 1;
        }
        /// <summary>
        /// Returns the raw affected-row count instead of a bool: 1 for an inserted row, 0 when an
        /// error was caught and logged.
        /// </summary>
        public int add(PagoRetencionesDR value)
        {
            int response = 0;

            try
            {
                using (var connection = DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Binds the entity's properties to the SQL_INSERT parameters inside the
                        // transaction opened just above.
                        response = connection.Execute(SQL_INSERT, value, transaction: transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Callers comparing with 1 can detect failure, as no exception reaches them for the
            // errors caught above.
            return response;
        }
        /// <summary>
        /// Asynchronous twin of add with the same SQL, return value and error handling; only
        /// opening the connection and running the insert are awaited.
        /// </summary>
        public async Task<int> addAsync(PagoRetencionesDR value)
        {
            int response = 0;

            try
            {
                using (var connection = DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    // BeginTransaction and Commit stay synchronous here, so only OpenAsync and
                    // ExecuteAsync release the calling thread.
                    using (var transaction = connection.BeginTransaction())
                    {
                        response = await connection.ExecuteAsync(SQL_INSERT, value, transaction: transaction);

                        // Reached only after the awaited insert completes; if it throws, the
                        // transaction is disposed without committing.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeoutException)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutException, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return response;
        }

        #region IDisposable

        /// <summary>
        /// Releases the injected connection and suppresses finalization, following the standard
        /// dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the managed path does work; with disposing false nothing is released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                if (_Connection != null)
                {
                    // The connection is disposed and the field cleared, so a second Dispose call
                    // finds null and does nothing.
                    _Connection.Dispose();
                    _Connection = null;
                }
        }

        #endregion

    }
}
