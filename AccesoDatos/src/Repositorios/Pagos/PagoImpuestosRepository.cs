/*
 * Stores and reads PagoImpuesto rows with Dapper, offering sync and async insert, lookups, an
 * update and several kinds of delete. Most methods get a fresh connection from
 * DBConnection.GetConnection, built from the stored configuration and database type. They open it,
 * run one statement inside a transaction and commit. delete and update instead work on the
 * injected connection, without a transaction. Caught errors are logged through LoggerService,
 * tagged with OPERACION_ACTUAL, and the method then returns 0, false or null instead of throwing.
 */
using Dapper;
using AccesoDatos.Utilerias;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Pago;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common.src.Utilerias;
using AccesoDatos.src.Contratos.Pagos;
using Common.src.Contractos.CRUD.Add;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.Enum;
using System.Data.Common;
using Common.DataBases;

namespace AccesoDatos.src.Repositorios.Pagos
{
    public class PagoImpuestosRepository : IPagoImpuestos
    {
        /// <summary>
        /// Injected connection. delete and update run their statements on it, and every method
        /// closes it in its finally block, including the methods that work on a connection of their
        /// own.
        /// </summary>
        IDbConnection _Connection;
        /// <summary>
        /// Settings passed, together with the database type, to DBConnection.GetConnection; its
        /// Server.GestorBd value also sets _TypeDB.
        /// </summary>
        Configuracion _configuracion;
        
        /// <summary>
        /// Holds Sqlite only until the constructor replaces it with the parsed configured value.
        /// </summary>
        TypeDB _TypeDB = TypeDB.Sqlite;
        /// <summary>
        /// A null Connection throws ArgumentNullException. configuracion is not checked here, but a
        /// null value fails at the parse below with NullReferenceException.
        /// </summary>
        public PagoImpuestosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;


            // Parses the configured database manager name into the TypeDB used every time a new
            // connection is built.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
       
        /// <summary>
        /// Inserts one row and returns the affected-row count from Execute, normally 1, or 0 when
        /// an exception was caught and logged.
        /// </summary>
        public int add(PagoImpuesto value)
        {
            int i = 0;
          
            try
            {
                // The new connection is disposed when this block ends, whether or not the
                // statement succeeded.
                using (DbConnection _connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _connection.Open();
                    using (DbTransaction transaction = _connection.BeginTransaction())
                    {
                        // Dapper fills each @name in SQL_INSERT from the same-named property of
                        // value. If Execute throws, Commit is skipped and the transaction is
                        // disposed without being committed.
                        i = _connection.Execute(SQL_INSERT, value, transaction);


                        transaction.Commit();
                        
                        }
                }
                // Logged only after the transaction has committed and the connection has been
                // disposed.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // Only System.Data.SqlClient's SqlException matches this branch; errors raised by
                // other providers fall through to the general catch below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on success and on failure, and acts on the injected connection, not on the
                // one opened above.
                _Connection.Close();
             
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Still 0 here if the insert threw, so a result of 0 means either a failure or an
            // insert that affected no row.
            return i;
        }
        #region Add Async
        /// <summary>
        /// Follows the same steps as add, but the open and the execute are awaited while Commit
        /// stays synchronous. Returns the affected-row count, or 0 after a logged exception.
        /// </summary>
        public async Task<int> addAsync(PagoImpuesto value)
        {
            int response = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        response = await connection.ExecuteAsync(SQL_INSERT, value, transaction);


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


            return response;
        }
        #endregion

        /// <summary>
        /// Deletes the rows whose UUID matches the argument after it passes through
        /// ConvertToLower.UUID. Runs on the injected connection, which is opened here, without a
        /// transaction.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int i = 0;
          
            try
            {
                _Connection.Open();
                // Execute returns how many rows matched; for example, two rows that share the UUID
                // give 2.
                i = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = ConvertToLower.UUID(UUIDs) });
             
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

            // Any count of 1 or more gives true. A count of 0, whether from no match or from a
            // caught exception, gives false.
            if (i >= 1) { return true; } else { return false; }
        }

        /// <summary>
        /// Removes every row of the table inside one committed transaction.
        /// </summary>
        public bool deleteAll()
        {
            int i = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        i = connection.Execute(SQL_DELETE_All, null, transaction);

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
            // A table that was already empty also yields false, because 0 rows were deleted.
            if (i >= 1) { return true; } else { return false; }
        }

        /// <summary>
        /// Returns all rows. The list is empty when the table has none, and null when an exception
        /// was caught.
        /// </summary>
        public IEnumerable<PagoImpuesto> findAll()
        {
            IEnumerable<PagoImpuesto> list = null;
           
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList builds the list in memory before the transaction commits and the
                        // connection is disposed, so the caller never reads from a closed
                        // connection.
                        list = connection.Query<PagoImpuesto>(SQL_SELECT_All, null, transaction).ToList();

                     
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
            return list;
        }

        /// <summary>
        /// Looks up a row by its UUID after passing it through ConvertToLower.UUID. Returns the
        /// first match, or null when nothing matches or an error was logged.
        /// </summary>
        public PagoImpuesto findOne(string UUIDs)
        {
            PagoImpuesto pagoImpuesto = null;
         
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault keeps only the first row when several rows share the
                        // UUID.
                        pagoImpuesto = connection.Query<PagoImpuesto>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();


                       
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
                
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return pagoImpuesto;
        }

        /// <summary>
        /// Sets every other column of the row whose UUID equals instance.UUID. The connection is
        /// not opened here, and no transaction is used.
        /// </summary>
        public bool update(PagoImpuesto instance)
        {
            int i = 0;
            try
            {
                // Dapper opens a closed connection for the call and closes it afterward.
                // instance.UUID is bound as it is, without ConvertToLower.UUID.
                i = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
           
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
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

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // True when at least one row was updated; false when no row has that UUID or an
            // exception was caught.
            if (i >= 1) { return true; } else { return false; }
        }

    

        /// <summary>
        /// Deletes the rows that match both the UUID and the procedencia inside one committed
        /// transaction. Returns true when at least one row was removed.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int i = 0;

          
            // TimeoutException, SqlException and any other exception are logged in this method, and
            // it returns false.
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // instance is bound as given, unlike the UUID arguments of delete and
                        // findOne, which pass through ConvertToLower.UUID first.
                        i = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);

                       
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
           
            return (i >= 1);
        }

        /// <summary>
        /// Removes every row with the given Procedencia, whatever its UUID. Returns true when at
        /// least one row was removed.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int i = 0;


            // TimeoutException, SqlException and any other exception are caught here and logged.
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // A null procedencia is bound as SQL NULL, and the equality test then
                        // matches no row, so the method returns false.
                        i = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new {  Procedencia = procedencia }, transaction);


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

            return (i >= 1);
        }

        private static string SQL_SELECT_All = @"Select * From PagoImpuesto";
        private static string SQL_SELECT_WHERE_UUIDs = @"SELECT * FROM PagoImpuesto WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_UUIDRelacion = @"SELECT * FROM PagoImpuesto  WHERE IdGuidPago = @IdGuidPago  and  UUID = @UUID  and  Procedencia = @Procedencia";
        private static string SQL_DELETE_All = @"DELETE FROM PagoImpuesto";
        private static string SQL_DELETE_WHERE = @"DELETE FROM PagoImpuesto WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = @"DELETE FROM PagoImpuesto WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = @"DELETE FROM PagoImpuesto WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// Each listed column is filled from the same-named property of the PagoImpuesto being
        /// inserted.
        /// </summary>
        private static string SQL_INSERT = @"INSERT INTO PagoImpuesto (TotalImpuestoTrasladados,TotalImpuestoRetenidos,Procedencia,IdGuidPagoImpuesto,IdGuidPago,UUID) VALUES (@TotalImpuestoTrasladados,@TotalImpuestoRetenidos,@Procedencia,@IdGuidPagoImpuesto,@IdGuidPago,@UUID);";
        /// <summary>
        /// UUID appears only in the WHERE clause, so it is the key an update selects by and it
        /// cannot be changed through this statement.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = @"UPDATE PagoImpuesto SET TotalImpuestoTrasladados = @TotalImpuestoTrasladados, TotalImpuestoRetenidos = @TotalImpuestoRetenidos,  Procedencia = @Procedencia, IdGuidPagoImpuesto = @IdGuidPagoImpuesto, IdGuidPago = @IdGuidPago  WHERE  UUID = @UUID";
        /// <summary>
        /// Label passed to every log message so that entries can be traced back to this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "PagoImpuesto";


        /// <summary>
        /// Returns the rows that match the payment identifier, the UUID and the procedencia. The
        /// list is empty when none match, and null after a logged timeout or SqlException.
        /// </summary>
        public IEnumerable<PagoImpuesto> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<PagoImpuesto> list = null;

            // Only TimeoutException and SqlException are caught in this method; any other
            // exception reaches the caller after the finally block runs.
            try
            {
                
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both identifiers pass through ConvertToLower.UUID, while procedencia is
                        // bound as given.
                        list = connection.Query<PagoImpuesto>(SQL_SELECT_WHERE_UUIDRelacion,
                       new { IdGuidPago = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia }, transaction).ToList();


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
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // This is null only when one of the two caught exceptions occurred.
            return list;
        }
    }
}
