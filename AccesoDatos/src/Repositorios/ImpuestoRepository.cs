/*
 * Stores and reads tax rows of the Impuestos table through Dapper, keyed by UUID and in some
 * methods also by the Procedencia column. Most methods get a fresh connection from
 * DBConnection.GetConnection with the stored configuration and database type, run one statement
 * inside a transaction and commit. The methods delete, findOne and update instead run on the
 * connection injected through the constructor. Every method then closes that injected connection
 * in its finally block and writes debug log lines. Failures are logged and turned into a default
 * result (0, false or null), except in add, which rethrows.
 */
using Common.Contratos;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios
{
    public class ImpuestoRepository : IImpuestosRepository
    {

        #region Atributos
        
        /// <summary>
        /// Label passed to every log message so entries written by this repository can be told
        /// apart from those of other operations.
        /// </summary>
        private static string OPERACION_ACTUAL = "Imnpuestos";
        /// <summary>
        /// Connection supplied by the caller; delete, findOne and update run their SQL on it, every
        /// method closes it in finally, and Dispose disposes it.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Holds the settings that DBConnection.GetConnection uses to build each new connection,
        /// and the database manager name read in the constructor.
        /// </summary>
        private Configuracion _configuracion;

    
        /// <summary>
        /// Dapper maps returned columns onto Impuesto properties by name; a column with no matching
        /// property is skipped.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * From Impuestos";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Impuestos WHERE UUID= @UUID";
        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM Impuestos  WHERE UUID = @UUID AND Procedencia = @Procedencia";


        /// <summary>
        /// No WHERE clause, so every row of the table is removed, whatever its UUID or origin.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM Impuestos";
        private static string SQL_DELETE_WHERE = "DELETE FROM Impuestos WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM Impuestos WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Impuestos WHERE  Procedencia = @Procedencia ";



        private static string SQL_INSERT = "INSERT INTO Impuestos (TotalImpuestosTrasladados,TotalImpuestosRetenidos,IdGuidComprobante,Procedencia,IdGuidImpuesto,UUID) VALUES (@TotalImpuestosTrasladados,@TotalImpuestosRetenidos,@IdGuidComprobante,@Procedencia,@IdGuidImpuesto,@UUID); ";
        /// <summary>
        /// UUID only locates the row and is never changed; every other listed column is
        /// overwritten, so an instance with unset properties writes their default values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE Impuestos SET TotalImpuestosTrasladados = @TotalImpuestosTrasladados, TotalImpuestosRetenidos = @TotalImpuestosRetenidos,  IdGuidComprobante = @IdGuidComprobante,  Procedencia = @Procedencia, IdGuidImpuesto = @IdGuidImpuesto  WHERE  UUID = @UUID";
        /// <summary>
        /// Starting value only; the constructor always replaces it with the type parsed from the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        #endregion


        #region Constructor
        public ImpuestoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuracion fails with a
            // NullReferenceException when Server.GestorBd is read below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed type is kept and passed to every later GetConnection call, so it decides
            // the kind of connection each method opens.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #endregion


        #region Async
        /// <summary>
        /// Returns the row count reported by ExecuteAsync for the insert, or 0 when any exception
        /// was caught and logged; no exception reaches the caller.
        /// </summary>
        public async Task<int> addAsync(Impuesto value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The connection must be open before BeginTransaction can be called on it.
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(
                            sql: SQL_INSERT,
                            param: value,
                            transaction: transaction);

                        // Without this Commit, disposing the transaction at the end of the using
                        // block rolls the insert back.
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
                // This closes the injected connection; the connection used for the insert was
                // already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;

        }
        #endregion

        #region Add 

        /// <summary>
        /// Synchronous insert; unlike addAsync it rejects a null value and lets every failure reach
        /// the caller instead of returning 0.
        /// </summary>
        public int add(Impuesto value)
        {
            int resultado = 0;
            try
            {
                // The check sits inside the try, so the ArgumentNullException is caught below and
                // rethrown as a plain Exception with the same message.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(
                            sql: SQL_INSERT,
                            param: value,
                            transaction: transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                // Rethrows a new TimeoutException that carries only the message, so the original
                // stack trace is not kept.
                throw new TimeoutException(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure, a SqlException included, reaches the caller as a plain
                // Exception holding only the original message.
                throw new Exception(ex.Message);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            // Reached only when no exception occurred, so this is the count Execute reported for
            // the insert.
            return resultado;
        }

        #endregion


        #region Delete All

        /// <summary>
        /// Empties the table in one transaction; the bool says whether Execute reported at least
        /// one deleted row.
        /// </summary>
        public bool deleteAll()
        {
            var resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(
                            sql: SQL_DELETE_All,
                            transaction: transaction);

                        transaction.Commit();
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
            // For example, 3 deleted rows give 3 and so true; an empty table gives 0 and false,
            // the same result as a caught failure.
            return resultado >= 1 ? true : false;
        }

        #endregion

        #region delete
        /// <summary>
        /// Deletes by UUID on the injected connection with no transaction; Dapper opens a closed
        /// connection for the call. The UUID is matched as given, while findOne lowercases it
        /// first.
        /// </summary>
        public bool delete(string UUIDs)
        {
            var resultado = 0;

            try
            {

                 resultado = _Connection.Execute(
                     sql: SQL_DELETE_WHERE,
                     param: new { UUID = UUIDs });

                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL) );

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
            // True for one or more deleted rows; no match and a caught failure both give false.
            return resultado >= 1 ? true : false;
        }

        #endregion

        #region findAll
        /// <summary>
        /// Returns every row, an empty list when the table has none, or null when an exception was
        /// caught and logged.
        /// </summary>
        public IEnumerable<Impuesto> findAll()
        {
            IEnumerable<Impuesto> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // buffered: true reads all rows into memory, so the list stays usable
                        // after the using block disposes the connection.
                        resultado = connection.Query<Impuesto>(
                            sql: SQL_SELECT_All,
                            transaction: transaction,
                            buffered: true).ToList();

                        // The statement only reads, so committing just ends the transaction.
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
            // Callers must handle null here, because the error paths leave resultado at its
            // initial value.
            return resultado;
        }

        #endregion


        #region findOne
        /// <summary>
        /// Looks up one row by UUID on the injected connection; Dapper opens it if it is closed.
        /// </summary>
        public Impuesto findOne(string UUIDs)
        {
            Impuesto resultado = null;
            try
            {
                resultado = _Connection.Query<Impuesto>(
                        sql: SQL_SELECT_WHERE_UUIDs ,
                        param: new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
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
            // Null both when no row matches and when an exception was caught.
            return resultado;
        }
        #endregion
        #region findOneProcedencia

        /// <summary>
        /// Finds one row that matches both the UUID and the origin, using its own connection and
        /// transaction.
        /// </summary>
        public Impuesto findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {

            Impuesto resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Impuesto>(
                            sql: SQL_SELECT_WHERE_UUIDAndProcedencia,
                            param: new
                            {
                                UUID = ConvertToLower.UUID(UUIDs),
                                Procedencia = procedencia
                            },
                            transaction: transaction,
                            buffered: true).FirstOrDefault();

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
        #endregion

        #region Update
        /// <summary>
        /// Updates the row whose UUID equals instance.UUID, on the injected connection and with no
        /// transaction.
        /// </summary>
        public bool update(Impuesto instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(
                    sql: SQL_UPDATE_SET_UUIDs,
                    param: instance);

                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL) );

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
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL) );
            }
            // For example, one matching row gives 1 and true; an unknown UUID gives 0 and false,
            // as does a caught failure.
            return resultado >= 1 ? true : false;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the injected connection; SuppressFinalize tells the runtime not to call a
        /// finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The injected connection is disposed only on the explicit Dispose path, not when
            // disposing is false.
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    // Clearing the field makes a second Dispose call do nothing.
                    _Connection = null;
                }
            }
        }
        #endregion



        #region delete Impuesto

        /// <summary>
        /// The UUID is passed as given, not lowercased. Timeouts, SqlException and any other
        /// exception are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // Stays 0 when an exception is caught, so the method then returns false.
            var resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both conditions must match, so rows with the same UUID but another
                        // origin are kept.
                        resultado = connection.Execute(
                                   sql: SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                                   param: new
                                   {
                                       UUID = uuid,
                                       Procedencia = procedencia
                                   },
                                   transaction: transaction);

                        // The delete takes effect only after this Commit; if Execute throws, the
                        // transaction is disposed uncommitted.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL) );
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

            // True only when at least one row matched both the UUID and the origin.
            return resultado >= 1 ? true : false;
        }
        #endregion


        /// <summary>
        /// Removes every row of this origin, whatever its UUID. Unlike the method above, it also logs
        /// any other exception, and returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {


            // Holds the count of deleted rows; stays 0 when an exception is caught.
            var resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Only the origin filters the rows, so all UUIDs that share it are removed
                        // together in this single transaction.
                        resultado = connection.Execute(
                                   sql: SQL_DELETE_WHERE_PROCEDENCIA,
                                   param: new {  Procedencia = procedencia  },
                                   transaction: transaction);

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

            // For example, an origin with 5 rows gives 5 and true; an origin with no rows gives 0
            // and false.
            return resultado >= 1 ? true : false;
        }
    }
}
