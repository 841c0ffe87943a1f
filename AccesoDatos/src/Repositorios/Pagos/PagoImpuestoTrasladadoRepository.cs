/*
 * Reads and writes rows of the PagoImpuestosTrasladados table through Dapper, with one fixed SQL
 * text per operation. Most methods get a fresh connection from DBConnection.GetConnection using
 * the saved configuration and database kind, open it, run one statement inside a transaction and
 * commit. delete and update instead run on the connection handed to the constructor. Each data
 * method logs its errors through LoggerService and returns 0, false or null instead of throwing,
 * except that findAnyByUUIRelacionAndUUIDAndProcedencia lets through exceptions other than timeout
 * and SQL ones. Every finally block closes the constructor's connection, so that one connection is
 * shared across calls until Dispose releases it.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Pago;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Contratos.CRUD.Find;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;

namespace AccesoDatos.Repositorios.Pagos
{
    /// <summary>
    /// An instance owns the connection passed to its constructor: Dispose disposes that connection,
    /// so the caller should not keep using it afterward.
    /// </summary>
    public class PagoImpuestoTrasladadoRepository : IPagoImpuestoTrasladadoRepository
    {
        #region Members

        /// <summary>
        /// This is only a default, because the constructor always replaces it with the kind parsed
        /// from the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Dapper fills PagoImpuestoTrasladado by matching column names to property names, so the
        /// SELECT * queries depend on the two staying aligned.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From PagoImpuestosTrasladados";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM PagoImpuestosTrasladados WHERE UUID = @UUID";
        /// <summary>
        /// findAnyByUUIRelacionAndUUIDAndProcedencia uses this query, and all three filters must
        /// match; a row with the right payment id but a different Procedencia is not returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = @"SELECT * FROM PagoImpuestosTrasladados 
                                                                 WHERE IdGuidPagoImpuesto = @IdGuidPagoImpuesto 
                                                                 and  UUID = @UUID 
                                                                 and  Procedencia = @Procedencia ";
        /// <summary>
        /// This query has no WHERE clause, so it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM PagoImpuestosTrasladados";
        private static string SQL_DELETE_WHERE = "DELETE FROM PagoImpuestosTrasladados WHERE UUID= @UUID ";
        /// <summary>
        /// This query removes every row of one origin across all UUIDs.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM PagoImpuestosTrasladados WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM PagoImpuestosTrasladados WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        /// <summary>
        /// Dapper binds each @ name to the property of the same name on the entity passed in, so
        /// these names must stay in step with PagoImpuestoTrasladado.
        /// </summary>
        private static string SQL_INSERT = @"INSERT INTO PagoImpuestosTrasladados (Impuesto,TipoFactor,TasaCouta,Importe,Base,Procedencia,IdGuidPagoImpuesto,UUID) 
                                                VALUES (@Impuesto,@TipoFactor,@TasaCouta,@Importe,@Base,@Procedencia,@IdGuidPagoImpuesto,@UUID);";
        /// <summary>
        /// Filters on UUID, IdGuidPagoImpuesto, Impuesto, TipoFactor and TasaCouta, so only the
        /// matching tax row of that payment is changed; all its rows share IdGuidPagoImpuesto.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = @"UPDATE PagoImpuestosTrasladados SET 
                                                        Impuesto = @Impuesto, 
                                                        TipoFactor = @TipoFactor, 
                                                        TasaCouta = @TasaCouta, 
                                                        Importe = @Importe, 
                                                        Base = @Base, 
                                                        Procedencia = @Procedencia,
                                                        IdGuidPagoImpuesto = @IdGuidPagoImpuesto
                                                        WHERE  UUID = @UUID
                                                        AND IdGuidPagoImpuesto = @IdGuidPagoImpuesto
                                                        AND Impuesto = @Impuesto
                                                        AND TipoFactor = @TipoFactor
                                                        AND TasaCouta = @TasaCouta";
        #endregion

        #region Proterties
        /// <summary>
        /// The caller supplies this connection. Only delete and update run statements on it, but
        /// every method's finally block closes it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// This tag is passed to every Messages call so that log lines name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "PagoImpuestosTrasladados";
        #endregion

        #region Constructors
        /// <summary>
        /// Only Connection is checked for null; a null configuracion fails with a
        /// NullReferenceException when configuracion.Server is read.
        /// </summary>
        public PagoImpuestoTrasladadoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection is null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // The database kind is parsed once here, and each later DBConnection.GetConnection
            // call receives this value together with the configuration.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion

        #region Methods - CRUDMethods
        /// <summary>
        /// Returns the row count that Dapper reports for the insert, which is 1 for one entity, or
        /// 0 when an error was logged.
        /// </summary>
        public int add(PagoImpuestoTrasladado value)
        {
            int resultado = 0;
            try
            {
                // A separate connection is taken per call and disposed at the end of the using
                // block, so the insert does not depend on the state of _Connection.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // Without Commit, disposing the transaction at the end of its using block
                        // rolls the insert back.
                        transaction.Commit();
                    }
                }
                // This runs only after both using blocks finish, so it is skipped whenever any
                // step threw.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex){ LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex){   LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) {   LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                // This closes the constructor's connection, not the one used above, which its
                // using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        /// <summary>
        /// Follows the same steps as add, but opening and executing are awaited while
        /// BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(PagoImpuestoTrasladado value)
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
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        /// <summary>
        /// Runs on the constructor's connection, opened here and closed in finally, with no
        /// transaction. Returns true when at least one row with that UUID was removed.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                _Connection.Open();
                // The key passes through ConvertToLower.UUID before binding, as in findOne and the
                // relation query; deleteWhereUUIDAndProcedencia passes its UUID unchanged.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = ConvertToLower.UUID(UUIDs) });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex){ LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) {   LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // For example, two deleted rows give 2 and return true, while no match or a logged
            // error leaves 0 and returns false.
            return resultado >= 1;
        }
        /// <summary>
        /// Returns true only when the table held at least one row to delete.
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
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }
        /// <summary>
        /// Returns null, not an empty list, when an error was logged; an empty table gives an empty
        /// list.
        /// </summary>
        public IEnumerable<PagoImpuestoTrasladado> findAll()
        {
            IEnumerable<PagoImpuestoTrasladado> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The buffered flag (true) and ToList read all rows into memory before the
                        // connection is disposed, so the result stays usable after return.
                        resultado = connection
                            .Query<PagoImpuestoTrasladado>(SQL_SELECT_All, null, transaction, true)
                            .ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex){ LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex){   LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex){   LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        /// <summary>
        /// When several rows share the UUID, only the first one the database yields is kept. No
        /// match or a logged error gives null.
        /// </summary>
        public PagoImpuestoTrasladado findOne(string UUIDs)
        {
            PagoImpuestoTrasladado resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection
                            .Query<PagoImpuestoTrasladado>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction, true)
                            .FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)  {LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));}
            catch (SqlException ex)   {   LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));}
            catch (Exception ex) {   LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));}
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }
        /// <summary>
        /// True when at least one row matched the filter. This uses the connection passed to the
        /// constructor rather than one from DBConnection.
        /// </summary>
        public bool update(PagoImpuestoTrasladado instance)
        {
            int resultado = 0;
            try
            {
                // _Connection is not opened here; Dapper opens a closed connection for the call
                // and closes it again. The WHERE clause repeats @Impuesto, @TipoFactor, @TasaCouta
                // and @IdGuidPagoImpuesto, so those SET assignments write back the stored values
                // and only Importe, Base and Procedencia actually change. An instance whose
                // TasaCouta differs from the stored one matches no row, and the method returns
                // false.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex){ LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex){   LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) {   LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
        /// <summary>
        /// Call no other method after this, because every finally block calls _Connection.Close(),
        /// and this method sets that field to null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the disposing path releases anything; a second call finds _Connection null and does
        /// nothing.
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

        #region Methods - IPagoImpuestoTrasladadoRepository
        /// <summary>
        /// Deletes the rows matching both UUID and Procedencia. Timeout, SQL and any other errors
        /// are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Unlike delete and findOne, this method binds the UUID as given, without
                        // passing it through ConvertToLower.UUID.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex)  {  LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Zero matched rows and a logged error both return false, so callers cannot tell the
            // two apart from the result.
            return resultado >= 1;
        }
        /// <summary>
        /// Removes every row of one origin regardless of UUID. It returns false when none existed
        /// or an error was logged.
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
                        // Procedencia alone decides which rows go, so rows of every UUID with that
                        // origin are deleted.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }
        /// <summary>
        /// Returns every row matching one payment id (IdGuidPagoImpuesto), one UUID and one origin.
        /// Both ids pass through ConvertToLower.UUID, and the origin is bound as given. A timeout
        /// or SQL error gives null.
        /// </summary>
        public IEnumerable<PagoImpuestoTrasladado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion,string UUID, string procedencia)
        {
            IEnumerable<PagoImpuestoTrasladado> resultado = null;
            // Only timeout and SQL exceptions are caught below; any other exception still runs the
            // finally block and then reaches the caller.
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection
                            .Query<PagoImpuestoTrasladado>(SQL_SELECT_WHERE_UUIDRelacion, 
                            new { IdGuidPagoImpuesto = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia }, transaction, true)
                            .ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        #endregion
    }
}
