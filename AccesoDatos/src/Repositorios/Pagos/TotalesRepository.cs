/*
 * Reads and writes rows of the PagosTotales table, whose rows carry the totals columns together
 * with the UUID, IdGuidPagos and Procedencia keys. Most methods get a fresh connection from
 * DBConnection.GetConnection using the stored configuration and database type, run one Dapper
 * command inside a transaction and commit it. The methods delete, findOne and update instead run
 * on the connection handed to the constructor. Every data method except
 * findAnyByUUIRelacionAndUUIDAndProcedencia catches all exceptions and logs them, so callers see
 * an error only as 0, false or null. Each finally block closes the injected connection, whichever
 * connection did the work, and Dispose releases that injected connection.
 */
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Pagos
{
    /// <summary>
    /// Repository for PagosTotales rows mapped to Totales. Each public method is self-contained, so
    /// no call order is needed between them apart from not using the instance after Dispose.
    /// </summary>
    public class TotalesRepository : ITotalesRepository
    {

        /// <summary>
        /// Connection supplied by the caller. delete, findOne and update use it directly, every
        /// finally block closes it, and Dispose disposes it.
        /// </summary>
        private IDbConnection _Connection;

        #region SQL

        /// <summary>
        /// Selects every column. Dapper maps columns onto Totales properties by name, and by
        /// default it ignores columns that have no matching property.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From PagosTotales";
        /// <summary>
        /// Matches on UUID alone. findOne keeps just the first row, so when several rows share a
        /// UUID, the rest are dropped.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM PagosTotales WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM PagosTotales WHERE Procedencia = @Procedencia";
        /// <summary>
        /// All three keys must match. The IdGuidPagos column receives the value that callers pass
        /// as UUIDRelacion.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM PagosTotales  WHERE IdGuidPagos = @IdGuidPagos and  UUID = @UUID  and  Procedencia = @Procedencia";

        /// <summary>
        /// Has no WHERE clause, so it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM PagosTotales";
        /// <summary>
        /// Removes every row with this UUID, whatever its Procedencia.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM PagosTotales WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM PagosTotales WHERE  Procedencia = @Procedencia ";
        /// <summary>
        /// Narrower than the UUID-only delete: a row goes only when both its UUID and its
        /// Procedencia match.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM PagosTotales WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        private static string SQL_INSERT = "INSERT INTO PagosTotales (" +
                "TotalRetencionesIVA" +
                ",TotalRetencionesISR" +
                ",TotalRetencionesIEPS" +
                ",TotalTrasladosBaseIVA16" +
                ",TotalTrasladosImpuestoIVA16" +
                ",TotalTrasladosBaseIVA8" +
                ",TotalTrasladosImpuestoIVA8" +
                ",TotalTrasladosBaseIVA0" +
                ",TotalTrasladosImpuestoIVA0" +
                ",TotalTrasladosBaseIVAExento" +
                ",MontoTotalPagos" +
                ",Procedencia" +
                ",IdGuidPagos" +
                ",UUID)" +
            " VALUES " +
                "(@TotalRetencionesIVA" +
                ",@TotalRetencionesISR" +
                ",@TotalRetencionesIEPS" +
                ",@TotalTrasladosBaseIVA16" +
                ",@TotalTrasladosImpuestoIVA16" +
                ",@TotalTrasladosBaseIVA8" +
                ",@TotalTrasladosImpuestoIVA8" +
                ",@TotalTrasladosBaseIVA0" +
                ",@TotalTrasladosImpuestoIVA0" +
                ",@TotalTrasladosBaseIVAExento" +
                ",@MontoTotalPagos" +
                ",@Procedencia" +
                ",@IdGuidPagos" +
                ",@UUID);";


        /// <summary>
        /// Rows are found by UUID alone, so Procedencia and IdGuidPagos are overwritten rather than
        /// used to filter. Every row with that UUID gets the same values, and the UUID itself never
        /// changes.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE PagosTotales " +
            "SET TotalRetencionesIVA = @TotalRetencionesIVA, " +
            "TotalRetencionesISR = @TotalRetencionesISR, " +
            " TotalRetencionesIEPS = @TotalRetencionesIEPS, " +
            " TotalTrasladosBaseIVA16 = @TotalTrasladosBaseIVA16, " +
            " TotalTrasladosImpuestoIVA16 = @TotalTrasladosImpuestoIVA16, " +
            " TotalTrasladosBaseIVA8 = @TotalTrasladosBaseIVA8, " +
            " TotalTrasladosImpuestoIVA8 = @TotalTrasladosImpuestoIVA8, " +
            " TotalTrasladosBaseIVA0 = @TotalTrasladosBaseIVA0, " +
            " TotalTrasladosImpuestoIVA0 = @TotalTrasladosImpuestoIVA0, " +
            " TotalTrasladosBaseIVAExento = @TotalTrasladosBaseIVAExento, " +
            " MontoTotalPagos = @MontoTotalPagos, " +
            "Procedencia = @Procedencia, " +
            "IdGuidPagos = @IdGuidPagos " +
            " WHERE " +
            " UUID = @UUID";


        #endregion SQL

        /// <summary>
        /// Settings passed to DBConnection.GetConnection each time a method opens its own
        /// connection.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Engine type for those connections. The constructor always replaces this starting value
        /// with the one parsed from the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;


        public TotalesRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here. configuracion must also be non-null, because
            // Server.GestorBd is read from it below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once and reused by every method that opens its own connection.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Operation name that every log message in this class receives.
        /// </summary>
        private static string OPERACION_ACTUAL = "PagosTotales";

        /// <summary>
        /// Agregar un nuevo registro.
        /// </summary>
        /// <param name="value">Regsitro a agregar.</param>
        /// <returns>El numero de registros afectados en la base de datos.</returns>
        public int add(Totales value)
        {

            //es el resultado de la operación.
            int resultado = 0;
            try
            {
                // A new connection per call, so the insert does not depend on the state of the
                // injected one. The using block disposes it even when Execute throws.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    // If Execute throws, Commit is skipped, and disposing the transaction rolls
                    // the insert back.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Execute returns the affected row count, 1 for a single successful
                        // insert. On any exception resultado stays 0, which is what the caller
                        // receives.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the commit and both disposals have succeeded.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                // Logged and not rethrown, so the failure reaches the caller only as a return
                // value of 0.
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
                // Closes the injected connection, not the one used above, which the using block
                // has already disposed.
                _Connection.Close();

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            /// el resultado de la operación
            return resultado;
        }

        /// <summary>
        /// Agregar un nuevo registro.
        /// </summary>
        /// <param name="value">Regsitro a agregar.</param>
        /// <returns>El numero de registros afectados en la base de datos.</returns>
        public async Task<int> addAsync(Totales value)
        {

            //es el resultado de la operación.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Only opening the connection and executing the insert are awaited.
                    // BeginTransaction and Commit below run synchronously.
                    await connection.OpenAsync();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Same contract as add: 1 when the row is inserted, 0 left in place when
                        // anything throws.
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
                // As in add, the connection closed here is the injected one, not the one that ran
                // the insert.
                _Connection.Close();

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            /// el resultado de la operación
            return resultado;
        }

        /// <summary>
        /// Eliminar un registro por medio de UUID.
        /// </summary>
        /// <param name="UUIDs">UUID del registro a eliminar.</param>
        /// <returns>True si no ocurrio ningún error.</returns>
        public bool delete(string UUIDs)
        {

            //es el resultado de la operación.
            int resultado = 0;
            try
            {
                // Works on the injected connection. It is opened here and closed in finally.
                // Opening a connection that is already open throws, and that error is caught and
                // logged like any other.
                _Connection.Open();

                // Runs without a transaction, and the UUID is bound as passed, without
                // ConvertToLower.UUID. Removing 3 rows gives 3 and so true. No match gives 0 and
                // false, the same result as a caught error.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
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

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            ///si se afecta al menos 1 columna en la base de datos regresa true.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar todos los registros de la tabla.
        /// </summary>
        /// <returns>True si no ocurrio ningún error.</returns>
        public bool deleteAll()
        { //es el resultado de la operación.
            // Stays 0 unless the delete succeeds, so any failure ends in a return of false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The parameter object is null because the statement has no parameters. A
                        // table holding 5 rows returns 5 and true; an already empty table returns
                        // 0 and false.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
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

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            ///si se afecta al menos 1 columna en la base de datos regresa true.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar registro a partir de una procedencia.
        /// </summary>
        /// <param name="procedencia">procedencia del registro.</param>
        /// <returns>True si no ocurrio ningún error.</returns>
        public bool deleteWhereProcedencia(string procedencia)
        {
            //es el resultado de la operación.
            int resultado = 0;
            // Timeouts, SqlException and any other exception are caught here and logged.
            try
            {
                // Own connection and transaction, as in add. The injected connection is only
                // closed in finally.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Every row with this Procedencia goes in one statement, and the commit
                        // below makes the removal take effect. An exception before the commit
                        // leaves the table unchanged.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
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

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            ///si se afecta al menos 1 columna en la base de datos regresa true.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar registro a partir de la pk y la procedencia.
        /// </summary>
        /// <param name="instance">UUID del registro.</param>
        /// <param name="procedencia">procedencia del registro.</param>
        /// <returns>True si no ocurrio ningún error.</returns>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            //es el resultado de la operación.
            int resultado = 0;
            try
            { 
                // Same connection and transaction handling as deleteWhereProcedencia.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // instance is bound to @UUID as passed, without ConvertToLower.UUID. A row
                        // is removed only when both its UUID and its Procedencia match.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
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

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            ///si se afecta al menos 1 columna en la base de datos regresa true.
            return resultado >= 1;
        }

        /// <summary>
        /// Obtener todos los registros de la tabla.
        /// </summary>
        /// <returns>Todos los registro existentes.</returns>
        public IEnumerable<Totales> findAll()
        {
            //es el resultado de la operación.
            IEnumerable<Totales> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    // The transaction wraps only a read. Committing it writes nothing, but it
                    // still has to complete before the connection is disposed.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper buffers the rows, and ToList materializes them as a List. An
                        // empty table yields an empty list, while a caught error leaves resultado
                        // null, so callers need to handle both.
                        resultado = connection.Query<Totales>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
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

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            /// el resultado de la operación
            return resultado;
        }

        /// <summary>
        /// Obtener todos los elementos de la tabla a partir de una procedencia.
        /// </summary>
        /// <param name="procedencia">Procedencia de la que provienen todos los elementos.</param>
        /// <returns>Todos el elmentos que contengan la misma procedencia.</returns>
        public IEnumerable<Totales> findAllProcedencia(string procedencia)
        {
            //es el resultado de la operación.
            IEnumerable<Totales> resultado = null;
            try
            {
                // Own connection and transaction, as in findAll.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Procedencia is bound unchanged. No match gives an empty list, and a
                        // caught error gives null.
                        resultado = connection.Query<Totales>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logs the same message as findAll, although the query is filtered.
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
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

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            /// el resultado de la operación
            return resultado;
        }

        /// <summary>
        /// Obtener un elemento a partir del UUIDRelacion , UUID y Procedencia.
        /// </summary>
        /// <param name="UUIDRelacion">Identificador del documento de relación.</param>
        /// <param name="UUID">Identificador unico del documento Individual.</param>
        /// <param name="procedencia">Procedencia del elemento.</param>
        /// <returns>Un elmento que contengan la misma procedencia y los mismos UUIDRelacion y UUID.</returns>
        public IEnumerable<Totales> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            //es el resultado de la operación.
            IEnumerable<Totales> resultado = null;
            // Only TimeoutException and SqlException are caught here. Any other exception
            // propagates to the caller after the finally block has run.
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                                                // Both identifiers pass through ConvertToLower.UUID
                                                // before binding, while procedencia is bound
                                                // unchanged. The query can return zero, one or
                                                // several rows, all of which are kept.
                                                resultado = connection.Query<Totales>
                            (SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidPagos = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logs the single-item find message even though a list is returned.
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // As elsewhere, closes the injected connection. The query connection was already
                // disposed by its using block.
                _Connection.Close();

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            /// el resultado de la operación
            return resultado;
        }

        /// <summary>
        /// Limpiar conexoines y borra información de memoria.
        /// </summary>
        public void Dispose()
        {
            // Usual dispose pattern: the bool overload releases the connection, then finalization
            // is suppressed for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Limpiar conexoines y borra información de memoria.
        /// </summary>
        /// <param name="disposing">True si quiere eliminar datos de memoria.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check plus the reset to null below make a second Dispose call do
                // nothing.
                if (_Connection != null)
                {
                    // Disposes the connection that was injected, so its owner must not rely on it
                    // after this repository is disposed.
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }

        /// <summary>
        /// Obtener un elemento a partir del UUIDs.
        /// </summary>
        /// <param name="UUIDs">El Identificador unico del documento del CFDI de Pagos.</param>
        /// <returns>Un elemento que contengan UUIDs.</returns>
        public Totales findOne(string UUIDs)
        {
            // Stays null both when no row matches and when an exception is caught.
            Totales resultado = null;
            try
            {
                // Runs on the injected connection without opening it first. Dapper opens a closed
                // connection for the call and closes it again. The UUID goes through
                // ConvertToLower.UUID, and FirstOrDefault keeps only the first matching row, or
                // null when there is none.
                resultado = _Connection.Query<Totales>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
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

                // Unlike the methods that open their own connection, this passes the operation
                // name to the close message.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            /// el resultado de la operación
            return resultado;
        }

        /// <summary>
        /// Actualizar un registro.
        /// </summary>
        /// <param name="instance">Registro a actualizar.</param>
        /// <returns>True si no ocurrio nigún error.</returns>
        public bool update(Totales instance)
        {
            //es el resultado de la operación.
            int resultado = 0;
            // Unlike add and the delete methods, runs without a transaction, so nothing rolls back
            // on failure.
            try
            {
                // Dapper fills every @name from instance, including @UUID for the WHERE clause. If
                // 2 rows share that UUID, both are rewritten and the result is 2, giving true. No
                // match gives 0 and false. As in findOne, Dapper opens the injected connection
                // when it is closed.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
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
                // Closes the injected connection whether or not the update succeeded.
                _Connection.Close();

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            /// el resultado de la operación
            return resultado >= 1;
        }


    }
}
