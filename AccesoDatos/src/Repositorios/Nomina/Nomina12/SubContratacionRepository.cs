/*
 * Reads and writes subcontracting rows in V12SubContrataciones (RFCLaboral, PorcentajeTiempo,
 * Procedencia, IdGuidEmpleado, UUID) through Dapper, with each public method running one of the
 * static SQL strings below. The inserts and the full delete open their own connection from
 * DBConnection.GetConnection, built from the stored configuration and database type, and run
 * inside a transaction. The other methods run on the connection injected at construction. Every
 * method closes that injected connection in its finally block. Timeouts and SqlException are
 * logged and swallowed everywhere, and all methods but findAnyByUUIRelacionAndUUIDAndProcedencia
 * also swallow any other exception, so callers get 0, false or null instead.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Repository for one kind of payroll child row, keyed by UUID and grouped by Procedencia and
    /// IdGuidEmpleado. It keeps no state besides the injected connection, the configuration and the
    /// database type derived from it.
    /// </summary>
    public class SubContratacionRepository : ISubContratacionRepository,
        IFindListUUIDRelacionAndProcedencia<SubContratacion>,
        IAddAsync<SubContratacion>
    {
        #region "SQL Statements CRUD"
        /// <summary>
        /// Label passed to every Messages call so that log lines name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12SubContrataciones";

        private static string SQL_SELECT_All = "Select * From V12SubContrataciones";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12SubContrataciones WHERE UUID = @UUID";
        /// <summary>
        /// The relation identifier received by the finder is matched against IdGuidEmpleado, so all
        /// three columns must match for a row to be returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V12SubContrataciones " +
                                                              " WHERE IdGuidEmpleado = @IdGuidEmpleado " +
                                                              " and  UUID = @UUID " +
                                                              " and  Procedencia = @Procedencia";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12SubContrataciones WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_All = "DELETE FROM V12SubContrataciones";
        private static string SQL_DELETE_WHERE = "DELETE FROM V12SubContrataciones WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12SubContrataciones WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_INSERT = "INSERT INTO V12SubContrataciones (RFCLaboral,PorcentajeTiempo,Procedencia, IdGuidEmpleado, UUID)" +
                                                " VALUES (@RFCLaboral,@PorcentajeTiempo,@Procedencia, @IdGuidEmpleado,@UUID);";
        /// <summary>
        /// UUID only identifies the row and is never changed; the other four columns are all
        /// overwritten from the instance, including Procedencia and IdGuidEmpleado.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE V12SubContrataciones" +
                                                     " SET RFCLaboral = @RFCLaboral," +
                                                     " PorcentajeTiempo = @PorcentajeTiempo," +
                                                     " Procedencia = @Procedencia, " +
                                                     " IdGuidEmpleado = @IdGuidEmpleado " +
                                                     " WHERE " +
                                                     " UUID = @UUID";
        #endregion "SQL Statements CRUD"

        /// <summary>
        /// Connection shared by every call on this instance; the delete, find and update methods
        /// run on it, and every method closes it when done.
        /// </summary>
        private readonly IDbConnection _Connection;
        private readonly Configuracion _configuracion;

        /// <summary>
        /// The constructor always overwrites this initial value with the type parsed from the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Needs a non-null connection and a configuration whose Server.GestorBd can be read,
        /// because the database type is derived from it here.
        /// </summary>
        public SubContratacionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuration fails with
            // NullReferenceException when GestorBd is read below.
            if(Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            this._Connection = Connection;
            this._configuracion = configuracion;
            // The parsed type is later passed to DBConnection.GetConnection, so add, addAsync and
            // deleteAll connect to the engine named in the configuration.
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row on a fresh connection and returns Dapper's affected-row count: 1 after a
        /// successful insert, 0 when any exception was logged.
        /// </summary>
        public int add(SubContratacion value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the uncommitted
                    // transaction rolls it back, so no partial row is kept.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                // This closes the injected connection; the connection used for the insert was
                // already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Asynchronous twin of add: same statement and same error handling, with opening and
        /// executing awaited while BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(SubContratacion value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                Common.Loggin.LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Deletes by UUID on the injected connection and returns true when at least one row was
        /// removed. The UUID is sent as given, without the ConvertToLower.UUID step that the
        /// finders apply.
        /// </summary>
        public bool delete(string instance)
        {
            int result = 0;
            try
            {
                // Opened explicitly here; the finally block closes it again on success or failure.
                _Connection.Open();
                result = this._Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Execute returns the number of deleted rows, so 0 gives false and 1 or 3 gives true;
            // a logged error also leaves 0 and returns false.
            return result >= 1;
        }

        /// <summary>
        /// Removes every row in one committed transaction on a fresh connection; returns false both
        /// when the table was already empty and when an error was logged.
        /// </summary>
        public bool deleteAll()
        {
            int result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The statement has no parameters, so null is passed for the parameter
                        // object.
                        result = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return result >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Stays 0 unless Execute completes, which makes a logged error and a delete with no
            // matches both return false.
            int result = 0;
            try
            {
                // The connection is not opened here; Dapper opens a closed connection for the call
                // and closes it again afterwards.
                result = this._Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia });
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return result >= 1;
        }

        /// <summary>
        /// Removes only the rows that match both the receipt UUID and the data source. Any error is
        /// logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            // Holds the affected-row count; with one row matching both UUID and Procedencia it
            // becomes 1 and the method returns true.
            int result = 0;
            try
            {
                // Both values are passed as given, without the ConvertToLower.UUID step used by
                // the finders.
                result = this._Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia });
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return result >= 1;
        }

        /// <summary>
        /// Returns every row, an empty list when the table is empty, or null when an error was
        /// logged, so callers must handle null.
        /// </summary>
        public IEnumerable<SubContratacion> findAll()
        {
            IEnumerable<SubContratacion> resultados = null;
            try
            {
                // ToList reads all rows before the finally block closes the connection, so the
                // returned list does not depend on an open reader.
                resultados = this._Connection.Query<SubContratacion>(SQL_SELECT_All).ToList();
                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultados;
        }

        /// <summary>
        /// Returns the rows matching the relation identifier (stored in IdGuidEmpleado), the UUID
        /// and the source. Only timeouts and SqlException are caught; any other exception is
        /// rethrown to the caller after the connection is closed.
        /// </summary>
        public IEnumerable<SubContratacion> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<SubContratacion> resultados = null;
            try
            {
                // Both identifiers are passed through ConvertToLower.UUID before binding, while
                // Procedencia is sent unchanged. ToList reads the rows before the connection is
                // closed.
                resultados = this._Connection.Query<SubContratacion>(SQL_SELECT_WHERE_UUIDRelacion,
                        new
                        {
                            IdGuidEmpleado = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia = procedencia
                        }).ToList();
                Common.Loggin.LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultados;
        }

        /// <summary>
        /// Returns the first row whose UUID equals the value from ConvertToLower.UUID, or null when
        /// none matches or an error was logged.
        /// </summary>
        public SubContratacion findOne(string UUIDs)
        {
            SubContratacion resultados = null;
            try
            {
                _Connection.Open();
                // FirstOrDefault ignores duplicates: if two rows share the UUID, only the first
                // one the database returns is used.
                resultados = this._Connection.Query<SubContratacion>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
                Common.Loggin.LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultados;
        }

        /// <summary>
        /// Writes all four non-key columns of the row whose UUID matches the instance. Returns true
        /// when at least one row changed, and false when none matched or an error was logged.
        /// </summary>
        public bool update(SubContratacion instance)
        {
            int result = 0;

            try
            {
                // The UUID property is bound unchanged, so the stored UUID must match it exactly
                // for the row to be updated.
                result = this._Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                Common.Loggin.LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return result >= 1;
        }
    }
}
