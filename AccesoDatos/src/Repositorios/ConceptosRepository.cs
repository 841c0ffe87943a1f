/*
 * Reads and writes Concepto rows in the Conceptos table through Dapper, matching rows by UUID, by
 * Procedencia or by both. Most methods get a fresh connection from DBConnection.GetConnection,
 * using the configuration and database type fixed in the constructor, and run one statement inside
 * a transaction on it; delete and update run on the injected connection instead. Every method
 * closes the injected connection in its finally block, so that connection is state shared by all
 * calls and must stay non-null until Dispose. add rethrows its failures, while the other methods
 * log the failures they catch and return 0, false or null.
 */
using Common.DataBases;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.Contratos;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.Enum;



namespace AccesoDatos.Repositorios
{
    public class ConceptosRepository : IConceptosRepository
    {

        /// <summary>
        /// Label passed to every LoggerService message, so log lines from this repository can be
        /// told apart from those of other operations.
        /// </summary>
        private static readonly string OPERACION_ACTUAL = "Conceptos";
        private static readonly string SQL_SELECT_All = "SELECT * From Conceptos";
        /// <summary>
        /// UUID is not a unique row key here: several Conceptos rows can share one UUID, so this
        /// can return many rows and findOne keeps only the first.
        /// </summary>
        private static readonly string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Conceptos WHERE UUID = @UUID";
        private static readonly string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM Conceptos WHERE Procedencia = @Procedencia";
        private static readonly string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM Conceptos  WHERE UUID = @UUID AND Procedencia = @Procedencia";
        private static readonly string SQL_DELETE_All = "DELETE FROM Conceptos";
        private static readonly string SQL_DELETE_WHERE = "DELETE FROM Conceptos WHERE UUID = @UUID ";
        private static readonly string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM Conceptos WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static readonly string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Conceptos WHERE  Procedencia = @Procedencia ";
        private static readonly string SQL_INSERT = "INSERT INTO Conceptos (ClaveProductoServicio,NumeroIdentificacion,Cantidad,ClaveUnidad,Unidad,Descripcion,ValorUnitario,Importe,Descuento,ObjetoImp,Procedencia,IdGuidConcepto,IdGuidComprobante,UUID)"
           + "VALUES(@ClaveProductoServicio,@NumeroIdentificacion, @Cantidad,@ClaveUnidad,@Unidad,@Descripcion,@ValorUnitario,@Importe,@Descuento,@ObjetoImp,@Procedencia,@IdGuidConcepto,@IdGuidComprobante,@UUID);  ";
        /// <summary>
        /// UUID appears only in the WHERE clause, so update never changes a row's UUID and writes
        /// the same values to every row that shares it.
        /// </summary>
        private static readonly string SQL_UPDATE_SET_UUIDs = "UPDATE Conceptos SET ClaveProductoServicio = @ClaveProductoServicio, NumeroIdentificacion = @NumeroIdentificacion,  Cantidad = @Cantidad,  ClaveUnidad = @ClaveUnidad,  Unidad = @Unidad , Descripcion = @Descripcion,  ValorUnitario = @ValorUnitario,  Importe = @Importe,  Descuento = @Descuento,  ObjetoImp = @ObjetoImp,  Procedencia = @Procedencia, IdGuidComprobante = @IdGuidComprobante, IdGuidConcepto = @IdGuidConcepto WHERE  UUID= @UUID";


        /// <summary>
        /// Injected connection: delete and update run their SQL on it, every method closes it in
        /// finally, and Dispose disposes it and sets it to null.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The SqlServer default is always replaced in the constructor by the value parsed from the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        #region BD
        /// <summary>
        /// Prepares the repository to perform DB queries
        /// </summary>
        /// <param name="Connection">A valid sql connection</param>
        /// <param name="configuracion">Configuration with the database server settings</param>
        public ConceptosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked for null.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;

            // configuracion must be non-null and have a Server section, since it is read here; the
            // parsed type is reused by every GetConnection call.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }


        /// <summary>
        /// Inserts one Concepto in its own transaction and returns the affected-row count that
        /// Execute reports, which is normally 1 for a single insert.
        /// </summary>
        public int add(Concepto value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The connection from GetConnection is opened explicitly because
                    // BeginTransaction needs an open connection.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, commandType: System.Data.CommandType.Text, transaction: transaction);
                        // If Execute throws, Commit is skipped and disposing the transaction
                        // leaves the insert uncommitted.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // The new exception carries only the message text, so callers receive a
                // TimeoutException or a plain Exception without the original stack trace or inner
                // exception.
                throw new TimeoutException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // This closes the injected connection, not the one used for the insert, which the
                // using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());

            }
            return resultado;
        }

        /// <summary>
        /// Add a new element in the table
        /// </summary>
        /// <param name="value">Object element</param>
        public async Task<int> addAsync(Concepto value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value,
                         commandType: System.Data.CommandType.Text, transaction: transaction);
                        // Commit is synchronous even though the open and the insert are awaited.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Delete all the elements in the table
        /// </summary>
        /// <returns> bool</returns>
        public bool deleteAll()
        {
            // Stays 0 when the delete fails, which makes the method return false.
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The statement takes no parameters, so null is passed in their place.
                        resultado = connection.Execute(SQL_DELETE_All, null, commandType: System.Data.CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            // The result is true only when at least one row was removed: deleting 3 rows gives
            // true, while an already empty table gives false even though the statement succeeded.
            return resultado >= 1;
        }

        /// <summary>
        /// Delete element by UUID
        /// </summary>
        /// <param name="UUIDs">string UUID</param>
        /// <returns>bool</returns>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {

                // Runs on the injected connection without an explicit Open; Dapper opens a closed
                // connection for the call and closes it again afterwards. The UUID is bound as
                // given, without the ConvertToLower.UUID step used by the find methods, and every
                // row with that UUID is deleted.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // Only timeouts and SqlException are caught here; any other exception propagates
                // to the caller after the finally block runs.
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado >= 1; //true or false
        }

        /// <summary>
        /// Look for all the elements in the table
        /// </summary>
        /// <returns>Enumerable</returns>
        public IEnumerable<Concepto> findAll()
        {
            // Stays null when the query fails, while a successful query with no rows yields an
            // empty list, so callers can tell failure from an empty table.
            IEnumerable<Concepto> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes every row before the using block disposes the
                        // connection, so the returned sequence does not depend on that connection.
                        resultado = connection.Query<Concepto>(SQL_SELECT_All, null, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Retorna el concepto con el UUID indicado
        /// </summary>
        /// <param name="UUIDs">String con el UUID</param>
        /// <returns>Concepto</returns>
        public Concepto findOne(string UUIDs)
        {
            // Null is returned both when no row matches and when the query fails.
            Concepto resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID passes through ConvertToLower.UUID before binding;
                        // FirstOrDefault returns the first of several matching rows, or null when
                        // there are none.
                        resultado = connection.Query<Concepto>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }, transaction: transaction, buffered: true).FirstOrDefault();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                // This overload of CONEXION_CLOSE also receives the operation label.
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Returns every row matching both the UUID, passed through ConvertToLower.UUID, and the
        /// Procedencia as given; the result is an empty list when nothing matches and null when the
        /// query fails.
        /// </summary>
        public IEnumerable<Concepto> findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            IEnumerable<Concepto> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Concepto>(SQL_SELECT_WHERE_UUIDAndProcedencia, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                // The FIND_ONE message is logged here even though a list is returned.
                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Actualiza el objecto 
        /// </summary>
        /// <returns>bool</returns>
        public bool update(Concepto instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            // true when at least one row changed: if three rows share the UUID, all three are
            // rewritten and the result is true; if there is no match, it is false.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes only the rows that match both values; the uuid is bound as given, without
        /// ConvertToLower.UUID, and each call runs in its own transaction.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            // Timeouts, SqlException and any other exception are logged, and the method returns false.
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both parameter names must match @UUID and @Procedencia in the SQL for
                        // Dapper to bind them.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, commandType: System.Data.CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
            return resultado >= 1; //true or false
        }

        /// <summary>
        /// Removes every row with that Procedencia in one transaction, whatever its UUID.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            // Timeouts, SqlException and any other exception are logged and swallowed here.
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // If the statement throws, Commit is not reached and nothing is committed.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, commandType: System.Data.CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
            // false covers both a failure and a Procedencia with no rows.
            return resultado >= 1; //true or false
        }

        /// <summary>
        /// Standard dispose pattern; SuppressFinalize is called even though the class declares no
        /// finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the injected connection is owned and disposed here, because the per-call
        /// connections are disposed by their using blocks. Afterwards _Connection is null, so any
        /// later method call fails in its finally block; no method may be called after Dispose.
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
        /// Returns all rows with the given Procedencia: an empty list when none match and null when
        /// the query fails.
        /// </summary>
        public IEnumerable<Concepto> findAllProcedencia(string procedencia)
        {
            IEnumerable<Concepto> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // buffered: true together with ToList loads every row before the
                        // connection is disposed.
                        resultado = connection.Query<Concepto>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                // The SELECT_ALL message is reused here for the filtered query.
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
