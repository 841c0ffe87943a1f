/*
 * Reads and writes rows of the V11Deduccion table with Dapper, which maps each row to a Deduccion
 * by column name. Most methods open their own connection from DBConnection.GetConnection, using
 * the configuration and database type set in the constructor, then run one statement inside a
 * transaction and commit it. The methods delete, findOne and update instead run on the connection
 * passed to the constructor, with no transaction. Every method catches any exception, logs it
 * under OPERACION_ACTUAL and falls back to 0, false or null, so to the caller a failure looks the
 * same as finding or changing nothing. Every method's finally block closes the injected
 * connection, whichever connection did the work.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina11
{
    /// <summary>
    /// Instance state is only the injected connection, the configuration and the database type
    /// derived from it. The SQL text is shared static data, and rows are picked by UUID,
    /// Procedencia, IdGuidDeducciones, TipoDeduccion and Clave.
    /// </summary>
    public class DeduccionRepository : IDeduccionRepository
    {
        //--------------------- Dapper ---------------------------------------
        private static string OPERACION_ACTUAL = "V11Deduccion";

        /// <summary>
        /// Connection from the constructor; only delete, findOne and update run statements on it,
        /// yet every method closes it in its finally block, so after any call it is left closed and
        /// Dapper opens it again when one of those three needs it.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Source of the connection settings handed to DBConnection.GetConnection on each call; its
        /// Server.GestorBd value also decides _TypeDB.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer but is reassigned in the constructor from the configuration, and
        /// travels with _configuracion into every DBConnection.GetConnection call.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        //--------------------- Queries ---------------------------------------
        private static string SQL_SELECT_All = "SELECT * From V11Deduccion";
        /// <summary>
        /// Filters on UUID only, so several deductions of one receipt can match; findOne keeps just
        /// the first row returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V11Deduccion WHERE UUID = @UUID";
        /// <summary>
        /// Returns every deduction with the given Procedencia value, across all UUIDs; used by
        /// findAllProcedencia.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM V11Deduccion WHERE Procedencia = @Procedencia";
        /// <summary>
        /// All three conditions must hold, which narrows the result to the deductions of one
        /// IdGuidDeducciones group in one UUID and one Procedencia. More than one row can still
        /// come back, for example two deductions with different Clave values under the same group.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V11Deduccion " +
                                                    " WHERE IdGuidDeducciones = @IdGuidDeducciones " +
                                                    " and  UUID = @UUID " +
                                                    " and  Procedencia = @Procedencia";

        /// <summary>
        /// No WHERE clause: deleteAll empties the whole table across every UUID and Procedencia.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM V11Deduccion";
        /// <summary>
        /// Removes every deduction row of the UUID whatever its Procedencia, unlike
        /// SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, which keeps the rows from other sources.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM V11Deduccion WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V11Deduccion WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V11Deduccion WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        private static string SQL_INSERT = ("INSERT INTO V11Deduccion " +
                                                           "(TipoDeduccion,Clave,Concepto,ImporteGravado,ImporteExento,IdGuidDeducciones,Procedencia,UUID) " +
                                    "VALUES (@TipoDeduccion,@Clave,@Concepto,@ImporteGravado,@ImporteExento,@IdGuidDeducciones,@Procedencia,@UUID); " +
                                    " ");

        /// <summary>
        /// The row is located by UUID, IdGuidDeducciones, TipoDeduccion and Clave, so this statement
        /// can never change a UUID, and only the matching deduction of that receipt gets the values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = ("UPDATE V11Deduccion SET " +
                                                    "TipoDeduccion = @TipoDeduccion, " +
                                                    "Clave = @Clave, " +
                                                    " Concepto = @Concepto, " +
                                                    " ImporteGravado = @ImporteGravado, " +
                                                    " ImporteExento = @ImporteExento, " +
                                                    " IdGuidDeducciones = @IdGuidDeducciones, " +
                                                    " Procedencia = @Procedencia " +
                                                    "WHERE " +
                                                    " UUID = @UUID" +
                                                    " AND IdGuidDeducciones = @IdGuidDeducciones" +
                                                    " AND TipoDeduccion = @TipoDeduccion" +
                                                    " AND Clave = @Clave");

        //--------------------- IMPLENTACION CONSTRUCTOR ---------------------------------------
        public DeduccionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion passes this line and then
            // fails with a NullReferenceException when GestorBd is read below.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed database type is stored once and reused by every later GetConnection
            // call, so changing the configuration object afterwards does not change it.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        //--------------------- IMPLENTACION METODOS ---------------------------------------
        public int add(Deduccion value)
        {
            // Stays 0 if any step throws, so a failed insert gives the caller 0 instead of an
            // exception.
            int resultado = 0;

            try
            {
                // A fresh connection is created for this insert and disposed at the end of the
                // using block, separate from _Connection.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The transaction wraps a single INSERT; if Execute throws, Commit is skipped
                    // and disposing the uncommitted transaction rolls it back, so no row is left
                    // behind.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(sql: SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Reached only when the insert has committed without an exception.
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected connection, not the one created above, which its using block
                // has already disposed by this point.
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), tipoLog: TipoLog.LOG_INFO);
            }
            // Example: one row inserted gives 1; a constraint violation is caught above and gives
            // 0.
            return resultado;
        }

        /// <summary>
        /// Same steps as add, but the open and the insert are awaited; BeginTransaction and Commit
        /// still run synchronously.
        /// </summary>
        public async Task<int> addAsync(Deduccion value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(sql: SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), tipoLog: TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Removes every deduction of one UUID regardless of Procedencia and reports whether any
        /// row went.
        /// </summary>
        public bool delete(string instance)
        {
            int Resutado = 0;
            try
            {
                // Runs on the injected connection without a transaction, and the UUID is bound
                // exactly as given, whereas findOne passes it through ConvertToLower.UUID first.
                Resutado = this._Connection.Execute(sql: SQL_DELETE_WHERE, new { UUID = instance });
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), tipoLog: TipoLog.LOG_INFO);
            }
            // Example: a UUID with three deductions gives 3 and true; an unknown UUID or a caught
            // exception leaves 0 and gives false.
            return Resutado >= 1;
        }

        /// <summary>
        /// Empties the table in its own transaction; the result is false both when the table was
        /// already empty and when the delete failed.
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
                        resultado = connection.Execute(sql: SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), tipoLog: TipoLog.LOG_INFO);
            }
            // Execute returns the number of rows removed, so any count of one or more means the
            // table had rows.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes the deductions of one source across all UUIDs and commits in its own
        /// transaction.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Procedencia is bound as given; a value matching no rows deletes nothing
                        // and gives false.
                        Resultado = connection.Execute(sql: SQL_DELETE_WHERE_PROCEDENCIA,new { Procedencia = procedencia }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), tipoLog: TipoLog.LOG_INFO);
            }
            return Resultado >= 1;
        }

        /// <summary>
        /// Narrower than delete, and neither value passes through ConvertToLower.UUID before
        /// binding.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both conditions must match, so deleting UUID A with source X leaves A's
                        // rows from source Y untouched.
                        Resultado = connection.Execute(sql: SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, 
                                                        new { 
                                                                UUID = instance, 
                                                                Procedencia = procedencia 
                                                        }, 
                                                        transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), tipoLog: TipoLog.LOG_INFO);
            }
            return Resultado >= 1;
        }

        /// <summary>
        /// Loads the whole table into memory. The result is null when an exception was caught and
        /// an empty list when the table is empty.
        /// </summary>
        public IEnumerable<Deduccion> findAll()
        {
            IEnumerable<Deduccion> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // buffered together with ToList reads every row before Commit and before
                        // the connection is disposed, so the returned list stays usable
                        // afterwards.
                        resultado = connection.Query<Deduccion>(sql: SQL_SELECT_All, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), tipoLog: TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Same as findAll but limited to one Procedencia; null means the query failed, while an
        /// empty list means no rows matched.
        /// </summary>
        public IEnumerable<Deduccion> findAllProcedencia(string procedencia)
        {
            IEnumerable<Deduccion> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Deduccion>(sql: SQL_SELECT_WHERE_PROCEDENCIA,new { Procedencia = procedencia}, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(), tipoLog: TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Finds the deductions of one IdGuidDeducciones group inside one UUID and one source. Both
        /// identifiers pass through ConvertToLower.UUID before binding, while procedencia is bound
        /// as given.
        /// </summary>
        public IEnumerable<Deduccion> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<Deduccion> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {

                        // No Commit follows: disposing the transaction rolls it back, which
                        // changes nothing for this SELECT, and ToList has already materialised the
                        // rows by then.
                        resultado = connection.Query<Deduccion>(sql: SQL_SELECT_WHERE_UUIDRelacion,
                                                                new {
                                                                    IdGuidDeducciones = ConvertToLower.UUID(UUIDRelacion),
                                                                    UUID = ConvertToLower.UUID(UUID),
                                                                    Procedencia = procedencia
                                                                    },
                                                                transaction: transaction,
                                                                buffered: true).ToList();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            // Null after a caught exception, otherwise a list that may be empty.
            return resultado;
        }

        /// <summary>
        /// Returns one deduction of the UUID, or null both when none matches and when the query
        /// failed.
        /// </summary>
        public Deduccion findOne(string UUIDs)
        {
            Deduccion resultado = null;
            try
            {
                // Runs on the injected connection without a transaction. FirstOrDefault takes the
                // first row in whatever order the database returns, so when a UUID has several
                // deductions this query does not fix which one is chosen.
                resultado = this._Connection.Query<Deduccion>(sql: SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, buffered: true).FirstOrDefault();
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Overwrites Concepto, ImporteGravado, ImporteExento and Procedencia of one deduction. The
        /// key columns appear in the SET list but are bound to the same values they are matched on,
        /// so they keep their values.
        /// </summary>
        public bool update(Deduccion instance)
        {
            int Resutado = 0;
            try
            {
                // Runs on the injected connection without a transaction. The instance's UUID,
                // IdGuidDeducciones, TipoDeduccion and Clave select the row to change, so a
                // deduction that does not exist updates nothing.
                Resutado = this._Connection.Execute(sql: SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL), tipoLog: TipoLog.LOG_INFO);
            }
            // true when at least one row was updated. If several deductions of the receipt share
            // the type and key, all of them are overwritten with the same values.
            return Resutado >= 1;
        }
    }
}
