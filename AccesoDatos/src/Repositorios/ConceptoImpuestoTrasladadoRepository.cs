/*
 * Stores and reads tax rows of the ConceptoImpuestosTrasladados table through Dapper, with one
 * fixed SQL string per operation. Most methods get a fresh connection from
 * DBConnection.GetConnection, using the configuration and database type resolved in the
 * constructor. They run a single statement inside a transaction and commit it. delete and update
 * instead run on the connection injected in the constructor. Every implemented method logs a
 * caught timeout or SqlException (most also any Exception), reports failure as 0, false or null,
 * and closes the injected connection in its finally block.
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
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;

namespace AccesoDatos.Repositorios
{
    /// <summary>
    /// Rows are selected by UUID, Procedencia and IdGuidConcepto. The find methods pass UUID
    /// arguments through ConvertToLower.UUID before binding them, while the delete methods bind
    /// them exactly as the caller gives them.
    /// </summary>
    public class ConceptoImpuestoTrasladadoRepository : IConceptosTrasladadosRepository
    {
        /// <summary>
        /// Passed to every Messages call so that each log entry names the operations on this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "Concepto Impuesto Trasladados";
        private static string SQL_SELECT_All = "SELECT * From ConceptoImpuestosTrasladados";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM ConceptoImpuestosTrasladados WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM ConceptoImpuestosTrasladados WHERE Procedencia = @Procedencia";
        /// <summary>
        /// The parameter names must match the anonymous object built in
        /// findAnyByUUIRelacionAndUUIDAndProcedencia. Several rows can satisfy the three
        /// conditions, which is why that method returns a list.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDConcepto = "SELECT * FROM ConceptoImpuestosTrasladados " +
                                                                " WHERE IdGuidConcepto = @IdGuidConcepto " +
                                                                " and  UUID = @UUID " +
                                                                " and  Procedencia = @Procedencia";
        private static string SQL_DELETE_All = "DELETE FROM ConceptoImpuestosTrasladados";
        private static string SQL_DELETE_WHERE = "DELETE FROM ConceptoImpuestosTrasladados WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM ConceptoImpuestosTrasladados WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM ConceptoImpuestosTrasladados WHERE  Procedencia = @Procedencia ";
        private static string SQL_INSERT = "INSERT INTO ConceptoImpuestosTrasladados (Base,Impuesto,TipoFactor,TasaCouta,Importe,Procedencia,IdGuidConcepto,UUID) " +
                                           "VALUES (@Base,@Impuesto,@TipoFactor,@TasaCouta,@Importe,@Procedencia,@IdGuidConcepto,@UUID);";
        /// <summary>
        /// The WHERE clause matches on IdGuidConcepto, UUID, Procedencia and Impuesto. The SET
        /// writes the same values back into three of those columns, so only Base, TipoFactor,
        /// TasaCouta and Importe can actually change. For example, an instance whose Impuesto
        /// differs from the stored value matches no row, and update returns false.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE ConceptoImpuestosTrasladados " +
                                                        "SET " +
                                                        "Base = @Base, " +
                                                        "Impuesto = @Impuesto, " +
                                                        " TipoFactor = @TipoFactor, " +
                                                        " TasaCouta = @TasaCouta, " +
                                                        " Importe = @Importe, " +
                                                        " Procedencia = @Procedencia, " +
                                                         "IdGuidConcepto = @IdGuidConcepto " +
                                                        " WHERE " +
                                                        " IdGuidConcepto = @IdGuidConcepto " +
                                                        " and  UUID = @UUID " +
                                                        " and  Procedencia = @Procedencia " +
                                                        " and  Impuesto = @Impuesto";

        /// <summary>
        /// Connection supplied by the caller. Only delete and update run statements on it, yet
        /// every implemented method closes it in its finally block and Dispose disposes it.
        /// </summary>
        private System.Data.IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The SqlServer initializer is replaced in the constructor by the value parsed from
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        /// <summary>
        /// Rejects a null connection. configuracion must also be non-null, because its
        /// Server.GestorBd is read at once to pick the database type that every later GetConnection
        /// call receives.
        /// </summary>
        public ConceptoImpuestoTrasladadoRepository(System.Data.IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) throw new System.ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        /// <summary>
        /// Inserts one row in its own committed transaction and returns Dapper's affected-row
        /// count, normally 1. It returns 0 when a timeout or SqlException was caught and logged.
        /// Other exceptions propagate to the caller after the finally block runs.
        /// </summary>
        public int add(ConceptoImpuestoTrasladado value)
        {
            var length = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // If Execute throws, Commit is skipped, and disposing the uncommitted
                        // transaction rolls the insert back.
                        length = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the one used above, which its using block
                // has already disposed.
                this._Connection.Close();
            }
            return length;
        }

        /// <summary>
        /// Performs the same insert as add, but awaits opening and executing. It also catches any
        /// other Exception, so it returns 0 instead of throwing for every failure raised inside the
        /// try.
        /// </summary>
        public async Task<int> addAsync(ConceptoImpuestoTrasladado value)
        {
            var resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, this._TypeDB))
                {
                    await connection.OpenAsync();
                    // Beginning the transaction and committing it stay synchronous; only OpenAsync
                    // and ExecuteAsync are awaited.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Removes every row in one transaction and returns true only when the affected count is at
        /// least 1. For example, 3 deleted rows give true, but an already empty table gives 0 and
        /// so false, even though the statement succeeded.
        /// </summary>
        public bool deleteAll()
        {
            var filasAfectadas = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction is passed by name because this statement takes no
                        // parameter object.
                        filasAfectadas = connection.Execute(SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return filasAfectadas >= 1;
        }

        /// <summary>
        /// Deletes all rows with the given UUID on the injected connection, without an explicit
        /// transaction. Dapper opens a closed connection itself for the call. Returns true when one
        /// or more rows were removed, and false when none matched or an error was caught.
        /// </summary>
        public bool delete(string UUIDs)
        {
            var filasAfectadas = 0;
            try
            {
                filasAfectadas = this._Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return filasAfectadas >= 1;
        }

        /// <summary>
        /// Reads the whole table and returns an empty list when the table has no rows. It returns
        /// null when a timeout or SqlException was caught, so callers must check for null before
        /// enumerating.
        /// </summary>
        public IEnumerable<ConceptoImpuestoTrasladado> findAll()
        {
            IEnumerable<ConceptoImpuestoTrasladado> ls = null;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads every row while the connection and transaction are still
                        // open. A lazily enumerated result would be read after both had been
                        // disposed.
                        ls = connection.Query<ConceptoImpuestoTrasladado>(SQL_SELECT_All, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return ls;
        }

        /// <summary>
        /// Returns the first row whose UUID equals the converted argument. It returns null both
        /// when nothing matches and when any exception was caught. The query has no ORDER BY, so if
        /// several rows share the UUID, the database decides which one comes first.
        /// </summary>
        public ConceptoImpuestoTrasladado findOne(string UUIDs)
        {
            ConceptoImpuestoTrasladado objeto = null;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        objeto = connection.Query<ConceptoImpuestoTrasladado>(SQL_SELECT_WHERE_UUIDs,
                                new { UUID = ConvertToLower.UUID(UUIDs) },
                                transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    };
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return objeto;
        }

        /// <summary>
        /// Requires all three values to match: concept id, UUID and Procedencia. Both ids go
        /// through ConvertToLower.UUID, while procedencia is compared as given. Returns an empty
        /// list when nothing matches and null on a caught exception. The debug entry reuses the
        /// FIND_ONE message.
        /// </summary>
        public IEnumerable<ConceptoImpuestoTrasladado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<ConceptoImpuestoTrasladado> ls = null;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        ls = connection.Query<ConceptoImpuestoTrasladado>(SQL_SELECT_WHERE_UUIDConcepto,
                                new { IdGuidConcepto = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia },
                                transaction: transaction).ToList();
                        transaction.Commit();
                    };
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return ls;
        }

        /// <summary>
        /// Runs the UPDATE on the injected connection without a transaction; SQL_UPDATE_SET_UUIDs
        /// determines which columns can change. Returns true when at least one row matched, which
        /// can be several rows if the four key columns repeat in the table.
        /// </summary>
        public bool update(ConceptoImpuestoTrasladado instance)
        {
            var filasAfectadas = 0;
            try
            {
                filasAfectadas = this._Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return filasAfectadas >= 1;
        }

        /// <summary>
        /// Deletes only the rows matching both UUID and Procedencia, so rows with the same UUID but
        /// another procedencia remain. Both values are bound as passed, inside a committed
        /// transaction.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            var filasAfectadas = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        filasAfectadas = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return filasAfectadas >= 1;
        }

        public IEnumerable<ConceptoImpuestoTrasladado> findWHere(string whereConditions)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// After this runs, _Connection is null. Any later call to an implemented method would then
        /// throw NullReferenceException from the Close in its finally block, so the repository must
        /// not be used after disposal.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released. The null check makes a second Dispose call a
        /// no-op.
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

        /// <summary>
        /// Deletes every row of one procedencia in a committed transaction. It returns false both
        /// when no row matched and when an exception was caught, so the result alone cannot tell
        /// those cases apart.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            var filasAfectadas = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        filasAfectadas = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return filasAfectadas >= 1;
        }

        public void save(ConceptoImpuestoTrasladado value)
        {
            throw new NotImplementedException();
        }

        public bool isExist(string value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lists the rows of one procedencia, bound as given. Returns an empty list when none match
        /// and null on a caught exception. The debug entry reuses the SELECT_ALL message.
        /// </summary>
        public IEnumerable<ConceptoImpuestoTrasladado> findAllProcedencia(string procedencia)
        {
            IEnumerable<ConceptoImpuestoTrasladado> ls = null;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        ls = connection.Query<ConceptoImpuestoTrasladado>(SQL_SELECT_WHERE_PROCEDENCIA,
                                new { Procedencia = procedencia  },
                                transaction: transaction).ToList();
                        transaction.Commit();
                    };
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return ls;
        }
    }
}
