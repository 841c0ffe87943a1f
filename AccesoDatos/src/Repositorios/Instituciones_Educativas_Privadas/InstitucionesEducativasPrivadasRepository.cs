/*
 * Stores, reads, updates and deletes InstitucionesEducativasPrivadas rows through Dapper using
 * fixed SQL strings. add, addAsync, deleteAll, findAllProcedencia and findAnByUUIDAndProcedencia
 * each open their own connection from DBConnection.GetConnection, while the remaining methods run
 * on the IDbConnection given to the constructor. Every method except findAnByUUIDAndProcedencia
 * closes that injected connection in its finally block and writes a debug line. Caught exceptions
 * are logged and never rethrown, so callers see 0, false or null instead of an error.
 */
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Loggin;
using Common.src.Entidades.Instituciones_Educativas_Privadas;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AccesoDatos.src.Repositorios.Instituciones_Educativas_Privadas
{
    /// <summary>
    /// Each public method turns errors into a default result, so a false or null can mean either no
    /// matching row or a logged failure.
    /// </summary>
    public class InstitucionesEducativasPrivadasRepository : Contratos.IInstitucionesEducativasPrivadasRepository
    {
        /// <summary>
        /// Label passed to every Messages call so that log lines name this table's operations.
        /// </summary>
        string OPERACION_ACTUAL = "InstitucionesEducativasPrivadas";


        /// <summary>
        /// Every statement is parameterised, and Dapper fills the @ names from the matching
        /// properties of the object passed with it.
        /// </summary>
        static string SQL_SELECT_All = "SELECT * From InstitucionesEducativasPrivadas";
        static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM InstitucionesEducativasPrivadas WHERE UUID = @UUID";
        /// <summary>
        /// Matches only rows where all three of IdGuidConcepto, UUID and Procedencia are equal to
        /// the arguments.
        /// </summary>
        static string SQL_SELECT_WHERE_UUID_RELACION = "SELECT * FROM InstitucionesEducativasPrivadas " +
            " WHERE IdGuidConcepto = @IdGuidConcepto " +
            " and  UUID = @UUID " +
        " and  Procedencia = @Procedencia";
        static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM InstitucionesEducativasPrivadas " +
            " WHERE Procedencia = @Procedencia";

        static string SQL_DELETE_All = "DELETE FROM InstitucionesEducativasPrivadas";
        static string SQL_DELETE_WHERE = "DELETE FROM InstitucionesEducativasPrivadas WHERE UUID = @UUID ";

        static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM InstitucionesEducativasPrivadas WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM InstitucionesEducativasPrivadas WHERE  Procedencia = @Procedencia ";


        /// <summary>
        /// Dapper takes the nine parameters from the same-named properties of the entity, so a
        /// renamed property breaks this statement.
        /// </summary>
        static string SQL_INSERT = "INSERT INTO InstitucionesEducativasPrivadas (Version,CURP,NombreAlumno,NivelEducativo,RfcPago,AutRVOE,Procedencia,IdGuidConcepto,UUID)VALUES(@Version, " +
                                                                                    "@CURP," +
                                                                                    "@NombreAlumno,@NivelEducativo,@RfcPago,@AutRVOE,@Procedencia,@IdGuidConcepto,@UUID);  ";


        /// <summary>
        /// Filters on UUID alone but also overwrites Procedencia and IdGuidConcepto, so every row
        /// sharing the UUID receives the same values; UUID itself is never changed.
        /// </summary>
        static string SQL_UPDATE_SET_UUIDs =  "UPDATE InstitucionesEducativasPrivadas" +
          " SET " +
                                              "Version = @Version, " +
                                              " NombreAlumno = @NombreAlumno, " +
          "NivelEducativo = @NivelEducativo, " +
                                              " CURP = @CURP, " +
                                              " AutRVOE = @AutRVOE, " +
                                              " RfcPago = @RfcPago, " +
                                              " Procedencia = @Procedencia, " +
                                              "IdGuidConcepto = @IdGuidConcepto " +
                                              "WHERE " +
                                              " UUID= @UUID";

        /// <summary>
        /// Injected connection, used by the methods that do not call GetConnection; it is closed in
        /// every finally block and released by Dispose.
        /// </summary>
        IDbConnection _Connection;
        Configuracion _configuracion;
        /// <summary>
        /// SqlServer is only the field initializer; the constructor always replaces it with the
        /// parsed GestorBd setting.
        /// </summary>
        Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.SqlServer;

        /// <summary>
        /// The connection is checked for null, but configuracion is not; a null configuracion fails
        /// on the Server access below.
        /// </summary>
        public InstitucionesEducativasPrivadasRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed value selects which database provider DBConnection.GetConnection builds
            // in the methods that open their own connection.
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Returns the row count reported by Execute, normally 1, or 0 when an exception was caught
        /// and logged.
        /// </summary>
        public int add(InstitucionesEducativasPrivadas value)
        {
            int resultado = default(int);
            try
            {
                // A new connection is created for each call, and the using block disposes it
                // whether or not the insert succeeds.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the uncommitted
                    // transaction rolls the insert back.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // The success debug message after this block is written only when the
                        // commit completed without an exception.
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

                // Closes the injected connection, not the one from GetConnection, which the using
                // block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Stays 0 after any caught exception because the assignment inside the try never ran.
            return resultado;
        }
        /// <summary>
        /// Same flow as add, but the open and the insert are awaited; beginning and committing the
        /// transaction still run synchronously.
        /// </summary>
        public async System.Threading.Tasks.Task<int> addAsync(InstitucionesEducativasPrivadas value)
        {
            int resultado = default(int);
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // OpenAsync belongs to DbConnection, so GetConnection must return a
                    // DbConnection here rather than a bare IDbConnection.
                    await connection.OpenAsync();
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

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        /// <summary>
        /// Deletes every row in one transaction; on an already empty table it returns false even
        /// though nothing failed.
        /// </summary>
        public bool deleteAll()
        {
            int filasAfectadas = default(int);
            try
            {
               
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Passing null supplies no parameters, because the statement has no WHERE
                        // clause.
                        filasAfectadas = connection.Execute(SQL_DELETE_All, null, transaction);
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

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // A true result only means at least one row was removed; for example, a table of 3
            // rows gives filasAfectadas = 3 and returns true.
            return filasAfectadas >= 1;
        }
        /// <summary>
        /// Runs on the injected connection with no transaction; the UUID is passed exactly as
        /// given, without ConvertToLower.UUID.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int filasAfectadas = default(int);
            try
            {
                // Dapper opens the injected connection if it is closed, which is why the finally
                // blocks can close it after each call.
                filasAfectadas = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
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

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return filasAfectadas >= 1;
        }
        /// <summary>
        /// Returns a list of all rows, an empty list when the table has none, or null after a
        /// logged exception.
        /// </summary>
        public IEnumerable<InstitucionesEducativasPrivadas> findAll()
        {

            IEnumerable<InstitucionesEducativasPrivadas> resultado = null;

            try
            {
                // ToList reads every row into memory before the finally block closes the
                // connection.
                resultado = _Connection.Query<InstitucionesEducativasPrivadas>(SQL_SELECT_All).ToList();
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

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        /// <summary>
        /// The UUID goes through ConvertToLower.UUID before the query, so lookups use that helper's
        /// form of the value.
        /// </summary>
        public InstitucionesEducativasPrivadas findOne(string UUIDs)
        {
            InstitucionesEducativasPrivadas resultado = null;
            try
            {
                // When several rows share the UUID, FirstOrDefault returns whichever row the
                // database sends first, and null when none match.
                resultado = _Connection.Query<InstitucionesEducativasPrivadas>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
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

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }
        /// <summary>
        /// Both identifiers pass through ConvertToLower.UUID, while procedencia is compared exactly
        /// as given.
        /// </summary>
        public IEnumerable<InstitucionesEducativasPrivadas> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<InstitucionesEducativasPrivadas> resultados = null;
            try
            {
                // Exceptions other than TimeoutException and SqlException are not caught here, so
                // they reach the caller after the finally block runs.
                resultados = _Connection.Query<InstitucionesEducativasPrivadas>(SQL_SELECT_WHERE_UUID_RELACION, new
                {
                    IdGuidConcepto = ConvertToLower.UUID(UUIDRelacion),
                    UUID = ConvertToLower.UUID(UUID),
                    Procedencia = procedencia
                }).ToList();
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
            finally
            {

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultados;
        }
        /// <summary>
        /// Returns true when at least one row with the instance's UUID was updated; an unknown UUID
        /// gives 0 rows and false.
        /// </summary>
        public bool update(InstitucionesEducativasPrivadas instance)
        {
            int filasAfectadas = default(int);
            try
            {
                // The instance supplies every SET value, so any property left null writes NULL to
                // its column.
                filasAfectadas = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);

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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return filasAfectadas >= 1;
        }
        /// <summary>
        /// Removes only the rows matching both the UUID and the procedencia; rows with the same
        /// UUID but another procedencia remain.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int filasAfectadas = default(int);
            try
            {
                // The UUID is passed unchanged, so it must already be in the same form as the
                // stored value for a match.
                filasAfectadas = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia });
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

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return filasAfectadas >= 1;
        }

        /// <summary>
        /// Only the managed path does work; a finalizer call with disposing false releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    // Setting the field to null makes repeated Dispose calls harmless, but no
                    // other member may be used afterwards because each one dereferences
                    // _Connection.
                    _Connection = null;
                }
            }
        }
        /// <summary>
        /// SuppressFinalize is called even though this class declares no finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Deletes every row with this procedencia regardless of UUID and returns true when at
        /// least one was removed.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int filasAfectadas = default(int);
            try
            {
                // Runs on the injected connection without a transaction, as delete and update do.
                filasAfectadas = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia });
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

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return filasAfectadas >= 1;
        }

        /// <summary>
        /// Returns the rows whose Procedencia equals the argument, an empty list when none match,
        /// or null after a logged TimeoutException or SqlException.
        /// </summary>
        public IEnumerable<InstitucionesEducativasPrivadas> findAllProcedencia(string procedencia)
        {
            IEnumerable<InstitucionesEducativasPrivadas> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The select runs inside a transaction that is committed at once, so the
                        // query runs in the same way as the writes above it.
                        resultado = connection.Query<InstitucionesEducativasPrivadas>(SQL_SELECT_WHERE_PROCEDENCIA,
                                        new { Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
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
            finally
            {

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public InstitucionesEducativasPrivadas findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            // Unlike the other methods, this one neither closes the injected connection nor writes
            // a debug line, because it only uses its own connection.
            InstitucionesEducativasPrivadas resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL filters only on UUID; the Procedencia match is done in memory, with
                    // ordinal string equality, over the rows that come back.
                    resultado = connection.Query<InstitucionesEducativasPrivadas>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }).FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                // One catch covers every exception type, so timeouts and SQL errors are logged
                // with the general message as well.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }
    }
}
