/*
 * Stores, reads and removes withheld-tax rows of payments in the PagoImpuestosRetenidos table,
 * using Dapper. Every public data method follows the same shape. It gets a fresh connection from
 * DBConnection.GetConnection with the stored configuration and database type, opens it, runs one
 * SQL statement inside a transaction, commits and logs a debug message. Errors are caught and
 * logged rather than thrown, so callers see 0, false or null instead of an exception. The
 * three-key search is the exception: it lets errors other than timeouts and SQL errors escape. The
 * connection passed to the constructor never runs a query; the finally blocks close it and Dispose
 * releases it.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Pagos
{
    /// <summary>
    /// Implements the repository contract plus the generic async add contract. All SQL sits in
    /// static strings whose @ parameter names must match either the entity's property names or the
    /// members of the anonymous objects that Dapper binds.
    /// </summary>
    public class PagoImpuestoRetenidoRepository
      : IPagoImpuestoRetenidoRepository, IAddAsync<PagoImpuestoRetenido>
    {
        //Selecionar
        private static string SQL_SELECT_All =
            "Select * From PagoImpuestosRetenidos";

        /// <summary>
        /// Used by findOne. There is no ORDER BY, so when several rows share a UUID, FirstOrDefault
        /// returns whichever row the database yields first.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM PagoImpuestosRetenidos WHERE UUID = @UUID";

        /// <summary>
        /// Matches a row only when the payment link, the UUID and the origin all agree. The method
        /// feeding it converts both identifiers with ConvertToLower.UUID but passes Procedencia
        /// unchanged.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion =
            @"SELECT * FROM PagoImpuestosRetenidos 
             WHERE IdGuidPagoImpuesto = @IdGuidPagoImpuesto 
             and  UUID = @UUID 
             and  Procedencia = @Procedencia";

        //Eliminar
        private static string SQL_DELETE_All =
            @"DELETE FROM PagoImpuestosRetenidos";

        /// <summary>
        /// Removes every row with the given UUID, whatever its origin, unlike
        /// SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, which also requires Procedencia.
        /// </summary>
        private static string SQL_DELETE_WHERE =
            @"DELETE FROM PagoImpuestosRetenidos WHERE UUID = @UUID ";

        /// <summary>
        /// Clears all rows of one origin across every UUID; used by deleteWhereProcedencia.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            @"DELETE FROM PagoImpuestosRetenidos WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// The narrowest delete: a row goes only if both UUID and Procedencia match, so rows with
        /// the same UUID from another origin stay.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID =
            @"DELETE FROM PagoImpuestosRetenidos WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        //Insertar
        private static string SQL_INSERT =
            "INSERT INTO PagoImpuestosRetenidos (Impuesto,Importe,Procedencia,IdGuidPagoImpuesto,UUID) " +
            "VALUES (@Impuesto,@Importe,@Procedencia,@IdGuidPagoImpuesto,@UUID); ";

        //Actualizar
        private static string SQL_UPDATE_SET_UUIDs =
             @"UPDATE PagoImpuestosRetenidos 
              SET Impuesto = @Impuesto, 
                  Importe = @Importe, 
                  Procedencia = @Procedencia, 
                  IdGuidPagoImpuesto = @IdGuidPagoImpuesto 
              WHERE  UUID = @UUID AND IdGuidPagoImpuesto = @IdGuidPagoImpuesto AND Impuesto = @Impuesto";

        //Variables Globales
        private System.Data.IDbConnection _Connection;

        /// <summary>
        /// Kept so each call can build its own connection through DBConnection.GetConnection.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;

        /// <summary>
        /// The SqlServer default is always replaced in the constructor by the value parsed from the
        /// configuration.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.SqlServer;

        //Constantes
        private static string OPERACION_ACTUAL = "PagoImpuestosRetenidos";

        /// <summary>
        /// Needs a non-null connection and a configuration whose Server.GestorBd can be read. A
        /// null configuracion fails when Server is accessed, after the connection has already been
        /// stored.
        /// </summary>
        public PagoImpuestoRetenidoRepository(
            System.Data.IDbConnection Connection,
            Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            // Checked first, so no field is assigned when the connection is missing.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required " +
                    "Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // Passed with the configuration to DBConnection.GetConnection in every data method, so
            // together they determine the connection each call opens.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row from the entity's Impuesto, Importe, Procedencia, IdGuidPagoImpuesto and
        /// UUID properties. It returns the affected row count, normally 1, or 0 when an error was
        /// caught.
        /// </summary>
        public int add(PagoImpuestoRetenido value)
        {
            int s = 0;
            try
            {
                // A new connection is made per call. The using block disposes it even when Execute
                // throws, and in that case the transaction is disposed without Commit.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // If Execute throws, Commit is skipped and control jumps to the matching
                        // catch with s still 0.
                        s = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the commit and the disposal of the connection, so this
                // message marks a completed insert.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection field, not the connection used above, which its
                // using block already disposed; this runs on success and on failure.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return s;
        }

        /// <summary>
        /// Asynchronous twin of add, with the same SQL, return value and error handling. Opening
        /// and executing are awaited, but Commit runs synchronously.
        /// </summary>
        public async Task<int> addAsync(PagoImpuestoRetenido value)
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
            return resultado;
        }


        /// <summary>
        /// Returns true when at least one row was removed: 3 rows sharing the UUID give s = 3 and
        /// true, while no match gives 0 and false. A caught error also gives false, so false alone
        /// does not tell a missing row from a failure. The UUID is bound without
        /// ConvertToLower.UUID.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int s = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        s = connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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
            return s >= 1 ? true : false;
        }

        /// <summary>
        /// Deletes the whole table in one transaction. It returns false both when the table was
        /// already empty and when an error was logged.
        /// </summary>
        public bool deleteAll()
        {
            int s = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The statement has no parameters, so null is passed as the parameter
                        // object.
                        s = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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
            return s >= 1 ? true : false;
        }

        /// <summary>
        /// Returns a list of all rows, an empty list when the table has none and null when an error
        /// was caught, so callers must check for null before enumerating.
        /// </summary>
        public IEnumerable<PagoImpuestoRetenido> findAll()
        {
            IEnumerable<PagoImpuestoRetenido> s = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList copies the rows into a List before the connection is disposed.
                        // The transaction is committed even though nothing was written.
                        s = connection.Query<PagoImpuestoRetenido>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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
            return s;
        }

        /// <summary>
        /// Returns the first row with the given UUID, or null when none matches or an error is
        /// caught.
        /// </summary>
        public PagoImpuestoRetenido findOne(string UUIDs)
        {
            PagoImpuestoRetenido s = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The argument goes through ConvertToLower.UUID before binding, whereas
                        // delete binds its UUID unchanged.
                        s = connection.Query<PagoImpuestoRetenido>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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
            return s;
        }

        /// <summary>
        /// Matches on UUID, IdGuidPagoImpuesto and Impuesto, so only that tax row of the payment takes
        /// the new values. The UUID column itself is never changed. Returns false when no row
        /// matches or the update fails.
        /// </summary>
        public bool update(PagoImpuestoRetenido instance)
        {
            int s = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper binds every parameter from the instance's properties. Impuesto
                        // and IdGuidPagoImpuesto appear in both SET and WHERE with the same
                        // values, so only Importe and Procedencia can actually change.
                        s = connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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
            return s >= 1 ? true : false;
        }

        /// <summary>
        /// Standard dispose pattern: it releases the injected connection and tells the garbage
        /// collector that this object needs no finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check, together with setting the field to null, lets Dispose run more
                // than once without disposing the connection twice.
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }

        /// <summary>
        /// The parameter named instance holds the UUID. Only rows whose UUID and Procedencia both
        /// match are deleted, and true means at least one was removed. Neither value goes through
        /// ConvertToLower.UUID.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int s = 0;
            // Timeout, SQL and any other errors are logged, and the method returns false.
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        s = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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
            return s >= 1 ? true : false;
        }

        /// <summary>
        /// Removes every row of the given origin; returns false when none existed or when an error
        /// was logged.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int s = 0;
            // Timeout, SQL and any other errors are caught here and logged.
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        s = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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
            return s >= 1 ? true : false;
        }

        /// <summary>
        /// Returns, as a list, all rows matching the payment link, the UUID and the origin. The
        /// list is empty when none match, and the result is null after a logged timeout or SQL
        /// error.
        /// </summary>
        public IEnumerable<PagoImpuestoRetenido> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<PagoImpuestoRetenido> s = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both identifiers go through ConvertToLower.UUID, the same conversion
                        // findOne applies, while Procedencia is bound as given.
                        s = connection.Query<PagoImpuestoRetenido>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidPagoImpuesto = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
            }
            finally
            {
                // Only timeout and SQL errors are caught here, so any other exception propagates
                // to the caller once this block has run, instead of the method returning null.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return s;
        }
    }
}
