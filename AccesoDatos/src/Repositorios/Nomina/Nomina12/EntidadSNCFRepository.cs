/*
 * Reads and writes rows of V12EntidadSNCF through Dapper, with one SQL string and one public
 * method per operation. Two connection paths exist. add, addAsync, deleteAll,
 * deleteWhereProcedencia, deleteWhereUUIDAndProcedencia, findAll and
 * findByUUIRelacionAndUUIDAndProcedencia each build a fresh connection from
 * DBConnection.GetConnection, using the stored configuration and database type, and run inside a
 * committed transaction. delete, findOne and update run directly on the injected connection. Every
 * method closes the injected connection in its finally block whichever path it used, and
 * exceptions are logged rather than rethrown, so callers receive 0, false or null instead.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    public class EntidadSNCFRepository : IEntidadSNCFRepository
    {

        #region Miembros

        /// <summary>
        /// Label passed to every Messages call so log lines name this operation; it is not used in
        /// any SQL string.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12EntidadSNCF";

        /* QUERYS SELECT */

        private static string SQL_SELECT_All = @"SELECT * FROM V12EntidadSNCF";
        /// <summary>
        /// Matches on UUID alone, so findOne gets only the first of any rows that share a UUID
        /// under different Procedencia values.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs =

            @"SELECT * FROM V12EntidadSNCF" +
            " WHERE UUID = @UUID";

        /// <summary>
        /// Parameter names must match the anonymous object built in
        /// findByUUIRelacionAndUUIDAndProcedencia, because Dapper binds parameters by name.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion =

           "SELECT * FROM V12EntidadSNCF " +
           " WHERE IdGuidPatron = @IdGuidPatron " +
           " and " +
           " UUID = @UUID " +
           " and " +
           " Procedencia = @Procedencia";

        /* QUERYS DELETE */

        private static string SQL_DELETE_All = @"DELETE FROM V12EntidadSNCF";
        /// <summary>
        /// Keyed on UUID only, so delete removes the rows of that UUID under every Procedencia;
        /// SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID is the narrower form.
        /// </summary>
        private static string SQL_DELETE_WHERE =

            "DELETE FROM V12EntidadSNCF" +
            " WHERE UUID = @UUID ";

        /// <summary>
        /// No UUID condition, so one call can remove many receipts at once.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE FROM V12EntidadSNCF" +
            " WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID =
            "DELETE FROM V12EntidadSNCF" +
            " WHERE UUID = @UUID" +
            " AND " +
            " Procedencia = @Procedencia ";

        /* QUERY INSERT */

        private static string SQL_INSERT =
            "INSERT INTO V12EntidadSNCF (OrigenRecurso,MontoRecursoPropio,Procedencia,IdGuidPatron,UUID) " +
            "VALUES (@OrigenRecurso,@MontoRecursoPropio,@Procedencia,@IdGuidPatron,@UUID); ";

        /* QUERY UPDATES */

        private static string SQL_UPDATE_SET_UUIDs =

          "UPDATE V12EntidadSNCF " +
          "SET OrigenRecurso = @OrigenRecurso, MontoRecursoPropio = @MontoRecursoPropio, " +
          " Procedencia = @Procedencia, IdGuidPatron = @IdGuidPatron " +
          " WHERE " +
          " UUID = @UUID";

        #endregion

        #region Parametros Constructor

        /// <summary>
        /// Injected connection; only delete, findOne and update run commands on it, yet every
        /// method closes it in finally, so a call on the other path also closes it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// SqlServer is only the initial value; the constructor always overwrites it from the
        /// configured database manager.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Both arguments are required: a null Connection or configuracion throws
        /// ArgumentNullException, and the null check on configuracion runs before its
        /// Server.GestorBd is read.
        /// </summary>
        public EntidadSNCFRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion ?? throw new ArgumentNullException(nameof(configuracion));
            // Selects the provider that DBConnection.GetConnection builds connections for in the
            // transactional methods.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);

        }
        #endregion
        public int add(EntidadSNCF value)
        {
            // Stays 0 when any exception is caught, so 0 means failure and a successful single-row
            // insert returns 1.
            int resultado = 0;
            try
            {
                // A new connection per call, disposed when the using block ends, so the insert
                // does not depend on the state of the injected connection.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper reads OrigenRecurso, MontoRecursoPropio, Procedencia,
                        // IdGuidPatron and UUID from the entity by property name; the UUID is
                        // bound as given, not passed through ConvertToLower.UUID as the lookups
                        // do.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);

                        // Without this commit the insert is rolled back when the transaction is
                        // disposed.
                        transaction.Commit();
                    }
                }
                // Placed after the using block so it logs only when the commit completed.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                // The specific catches must stay ahead of the catch for Exception; C# rejects a
                // general catch placed before them.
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
                // Closes the injected connection, not the one used for the insert, which the using
                // block already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Same flow as add, but opening the connection and running the insert are awaited, while
        /// BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(EntidadSNCF value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Rows affected, 1 for a single inserted row; it remains 0 if this line
                        // throws.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Runs on the injected connection with no transaction and no explicit Open; Dapper opens a
        /// closed connection for the command and closes it again.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                // The UUID is matched exactly as passed, with no ConvertToLower.UUID step.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // True when at least one row was removed; a UUID with no rows and a caught error both
            // give false.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row of the table in one committed transaction on a fresh connection.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // No parameters are needed, so null is passed as the parameter object.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // An already empty table yields 0 rows affected and therefore false, the same result
            // as a failure.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes all rows of one source across every receipt. Timeouts, SQL errors and any other
        /// exception are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Left at 0 when an error is caught, which the final comparison turns into false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Only Procedencia is bound; every receipt stored under that source is
                        // deleted.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction)
                            ;
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Narrows the delete to one receipt within one source, so rows of the same UUID stored
        /// under other sources survive. Any error is logged, and the method returns false. The UUID
        /// is used as given.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both values bind by name to SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID; a row
                        // must match both to be removed.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                            new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        public IEnumerable<EntidadSNCF> findAll()
        {
            // Stays null when an exception is caught, so a caller can tell a failure (null) from a
            // table with no rows (empty list).
            IEnumerable<EntidadSNCF> listaSNCF = null;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList yields a List that remains readable after the connection is
                        // disposed at the end of the using block.
                        listaSNCF = connection.Query<EntidadSNCF>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return listaSNCF;
        }

        /// <summary>
        /// Both identifiers pass through ConvertToLower.UUID before binding, while procedencia is
        /// bound unchanged.
        /// </summary>
        public EntidadSNCF findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            EntidadSNCF EntidadSNCF = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault gives null when no row matches and the first returned row
                        // when several match.
                        EntidadSNCF = connection.Query<EntidadSNCF>(SQL_SELECT_WHERE_UUIDRelacion,
                            new
                            {
                                IdGuidPatron = ConvertToLower.UUID(UUIDRelacion),
                                UUID = ConvertToLower.UUID(UUID),
                                Procedencia = procedencia
                            }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                // This CONEXION_CLOSE call takes the operation label, unlike the calls in the add
                // and delete methods.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return EntidadSNCF;
        }

        /// <summary>
        /// Uses the injected connection, opening it explicitly and closing it in finally; unlike
        /// the other lookups it logs no success message.
        /// </summary>
        public EntidadSNCF findOne(string UUIDs)
        {
            EntidadSNCF EntidadSNCF = null;
            try
            {
                _Connection.Open();
                // The UUID passes through ConvertToLower.UUID before binding, as in
                // findByUUIRelacionAndUUIDAndProcedencia, whereas the write methods bind it as
                // given.
                EntidadSNCF = _Connection.Query<EntidadSNCF>(SQL_SELECT_WHERE_UUIDs,
                    new
                    { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // Null both when no row matches and when an error was caught; the caller cannot tell
            // the two cases apart.
            return EntidadSNCF;
        }

        /// <summary>
        /// Updates every row whose UUID matches, across all Procedencia values, and also overwrites
        /// Procedencia and IdGuidPatron; runs on the injected connection without a transaction.
        /// </summary>
        public bool update(EntidadSNCF instance)
        {
            int resultado = 0;
            try
            {
                // Dapper binds the five named parameters from the entity's properties, with UUID
                // taken as given.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }


            // True when at least one row changed; a UUID with no rows returns false, and no row is
            // inserted in that case.
            return resultado >= 1;
        }
    }
}
