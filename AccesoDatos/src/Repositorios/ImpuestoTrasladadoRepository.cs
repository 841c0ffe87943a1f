/*
 * Stores and reads transferred-tax rows of the ImpuestosTrasladados table through Dapper, one SQL
 * statement per public method. Most methods build a fresh connection from the configuration and
 * database type, run their single statement inside a transaction and commit it. delete, findOne
 * and update instead run on the connection injected at construction. Nearly every method logs
 * failures rather than throwing, so callers see 0, false or null. Each method's finally block
 * closes the injected connection, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using AccesoDatos.Utilerias;
using System.Data;
using System.Linq;

using System.Threading.Tasks;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.DataBases;
using Dapper;
using Common.Contratos;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using System.Data.SqlClient;
using System.Data.Common;
using Common.src.Utilerias;

namespace AccesoDatos.Repositorios
{
    public class ImpuestoTrasladadoRepository : IImpuestoTrasladadoRepository
    {
        /// <summary>
        /// Passed to every Messages helper so that each debug and error log entry names the
        /// operation this repository performs.
        /// </summary>
        private static string OPERACION_ACTUAL = "Impuesto Trasladado";

        private static string SQL_SELECT_All = "SELECT * From ImpuestosTrasladados";
        private static string SQL_DELETE_All = "DELETE FROM ImpuestosTrasladados";
        /// <summary>
        /// Can match several rows of one invoice; findOne keeps only the first of them.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM ImpuestosTrasladados WHERE UUID = @UUID";
        /// <summary>
        /// Used by findAnyByUUIRelacionAndUUIDAndProcedencia; a row must match all three values to
        /// be returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM ImpuestosTrasladados  WHERE IdGuidImpuesto = @IdGuidImpuesto  and  UUID = @UUID  and  Procedencia = @Procedencia";
        private static string SQL_DELETE_WHERE = "DELETE FROM ImpuestosTrasladados WHERE UUID = @UUID ";
        /// <summary>
        /// Not limited to one invoice: removes every row with the given source, whatever its UUID.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM ImpuestosTrasladados WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM ImpuestosTrasladados WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        private static string SQL_INSERT = "INSERT INTO ImpuestosTrasladados (Impuesto,TipoFactor,TasaCouta,Importe,Procedencia,IdGuidImpuesto,Base,UUID) VALUES (@Impuesto,@TipoFactor,@TasaCouta,@Importe,@Procedencia,@IdGuidImpuesto,@Base,@UUID); ";
        /// <summary>
        /// Filters on UUID, IdGuidImpuesto, Impuesto, TipoFactor and TasaCouta, so only the
        /// matching transferred-tax line of that invoice is changed; all its lines share
        /// IdGuidImpuesto.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
              "UPDATE ImpuestosTrasladados SET "
            + "Impuesto = @Impuesto, "
            + "TipoFactor = @TipoFactor, "
            + " TasaCouta = @TasaCouta, "
            + " Importe = @Importe, "
            + " Procedencia = @Procedencia,"
            + " IdGuidImpuesto = @IdGuidImpuesto, "
            + " Base = @Base"
            + " WHERE "
            + " UUID = @UUID"
            + " AND IdGuidImpuesto = @IdGuidImpuesto"
            + " AND Impuesto = @Impuesto"
            + " AND TipoFactor = @TipoFactor"
            + " AND TasaCouta = @TasaCouta";

        /// <summary>
        /// Injected connection, used directly by delete, findOne and update; every method closes it
        /// in its finally block, and Dispose releases it and sets it to null.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The SqlServer default is replaced in the constructor by the type parsed from the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Throws only for a null connection; configuracion is not checked, but reading
        /// configuracion.Server.GestorBd fails at once if it or its Server is null.
        /// </summary>
        public ImpuestoTrasladadoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (null == Connection)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            // Together with _configuracion, this decides which provider DBConnection.GetConnection
            // uses for each fresh connection.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Returns the number of rows the insert affected: 1 when it succeeds, and 0 when any
        /// exception is caught, because errors are logged and not rethrown.
        /// </summary>
        public int add(ImpuestosTrasladados value)
        {
            int resultado = 0;
            // Starts as an empty string so the error logs below still work when value is null;
            // otherwise they begin with the invoice UUID.
            string uuid = "";
            try
            {
                if (value != null)
                {
                    uuid = value.UUID;
                }
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Commit is reached only if Execute succeeds; an uncommitted transaction is
                    // rolled back when the using block disposes it.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(uuid + " " + Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(uuid + " " + Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(uuid + " " + Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the one used above, which its using block
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Same insert as add, but its error logs carry no UUID prefix; BeginTransaction and Commit
        /// are still synchronous calls.
        /// </summary>
        public async Task<int> addAsync(ImpuestosTrasladados value)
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
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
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
        /// Removes every row in the table; returns true only when at least one row was deleted, so
        /// an empty table and a caught error both give false.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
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

            return resultado >= 1;
        }

        /// <summary>
        /// Runs on the injected connection with no explicit transaction; Dapper opens a closed
        /// connection for the call. The UUID is passed unchanged. Returns true when at least one
        /// row was removed.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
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

            return resultado >= 1;
        }

        /// <summary>
        /// ToList reads all rows while the connection and transaction are still open. Returns an
        /// empty list for an empty table, but null when an error was caught.
        /// </summary>
        public IEnumerable<ImpuestosTrasladados> findAll()
        {
            IEnumerable<ImpuestosTrasladados> impuestos = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        impuestos = connection.Query<ImpuestosTrasladados>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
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
            return impuestos;
        }

        /// <summary>
        /// Both identifiers are lowercased by ConvertToLower.UUID before matching. Only timeout and
        /// SQL exceptions are caught here; any other exception reaches the caller after the finally
        /// block runs.
        /// </summary>
        public IEnumerable<ImpuestosTrasladados> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<ImpuestosTrasladados> impuestos = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The parameter IdGuidImpuesto receives the UUIDRelacion argument, so the
                        // relation identifier is matched against the IdGuidImpuesto column.
                        impuestos = connection.Query<ImpuestosTrasladados>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidImpuesto = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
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
            return impuestos;
        }

        /// <summary>
        /// Returns the first row whose UUID equals the lowercased argument, or null when there is
        /// none or an error was caught; the query has no ORDER BY, so with several rows the
        /// database decides which comes first.
        /// </summary>
        public ImpuestosTrasladados findOne(string UUID)
        {
            ImpuestosTrasladados impuesto = null;
            try
            {

                impuesto = _Connection.Query<ImpuestosTrasladados>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUID) }).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                // Uses the overload of CONEXION_CLOSE that also takes the operation name.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return impuesto;
        }

        /// <summary>
        /// The same instance supplies both the SET and the WHERE values. Impuesto, TipoFactor,
        /// TasaCouta and IdGuidImpuesto therefore only identify the row; a matched row keeps its
        /// values for them, and only Importe, Procedencia and Base actually change. For example, a
        /// row with tax 002, rate 0.16 and Importe 16 updated with Importe 20 ends with Importe 20
        /// and the same tax, factor and rate. Returns true when at least one row matched.
        /// </summary>
        public bool update(ImpuestosTrasladados instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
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

            return resultado >= 1;
        }

        /// <summary>
        /// Removes only the rows of one invoice that came from one source, with the uuid passed
        /// unchanged; other sources of the same invoice are kept.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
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

            return resultado >= 1;
        }

        /// <summary>
        /// The standard dispose pattern: release the connection, then skip finalization for this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released; the null check and the reset to null make
        /// repeated calls do nothing after the first.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != _Connection)
                {
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }
        /// <summary>
        /// Deletes across all invoices for one source. Returns true when at least one row went;
        /// false when none matched or an error was logged.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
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

            return resultado >= 1;
        }
    }
}
