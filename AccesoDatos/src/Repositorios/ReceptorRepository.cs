/*
 * Reads and writes rows of the Receptores table and maps them to Receptores objects with Dapper;
 * one search builds its SQL with SqlKata. Most methods create their own connection from
 * DBConnection.GetConnection, using the stored configuration and database type. Each of these runs
 * one statement inside a transaction, commits, and lets the using block dispose the connection.
 * The methods delete, findOne and update instead run on the injected connection kept in
 * _Connection, which Dispose releases. Failures are caught and logged through LoggerService, so
 * callers get 0, false or null instead of an exception; add is the one method that rethrows.
 */
using AccesoDatos.Utilerias;
using Common.Contratos;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata;
using SqlKata.Compilers;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios
{
    /// <summary>
    /// Keeps two routes to the database: the injected connection, used by a few methods, and the
    /// configuration plus database type, from which the remaining methods create a new connection
    /// on each call.
    /// </summary>
    public class ReceptorRepository : IReceptorRepository, IFindFirstUUIDAndProcedencia<Receptores>, IFindListProcedencia<Receptores>
    {
        /// <summary>
        /// Passed to every Messages helper so each log line names the entity being handled.
        /// </summary>
        private static string OPERACION_ACTUAL = "Receptor";
        private static string SQL_SELECT_All = "Select * From Receptores";
        /// <summary>
        /// Used by findOne, which returns the whole row for a UUID.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Receptores WHERE UUID = @UUID";
        /// <summary>
        /// Selects only the UUID column, so findOneUUID gets back an object whose other properties
        /// keep their default values; it serves as an existence check.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs_IsExiste = "SELECT UUID FROM Receptores WHERE UUID = @UUID";
        /// <summary>
        /// Used by findAnByUUIDAndProcedencia, which needs both keys to match.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM Receptores " +
            " WHERE UUID = @UUID AND Procedencia = @Procedencia";
        private static string SQL_DELETE_All = "DELETE FROM Receptores";
        private static string SQL_DELETE_WHERE = "DELETE FROM Receptores WHERE UUID = @UUID ";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM Receptores WHERE Procedencia = @Procedencia";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE" +
            " FROM Receptores WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE" +
           " FROM Receptores WHERE  Procedencia = @Procedencia ";
        private static string SQL_INSERT = "INSERT INTO Receptores" +
            " (RFC,Nombre,ResidenciaFiscal,NumeroRegistroTributario,UsoCFDI," +
            "DomicilioFiscalReceptor,RegimenFiscalReceptor,NacionalidadR,CurpR,IdGuidComprobante,Procedencia,UUID)" +
            " VALUES (@RFC,@Nombre,@ResidenciaFiscal,@NumeroRegistroTributario,@UsoCFDI," +
            "@DomicilioFiscalReceptor," +
            "@RegimenFiscalReceptor,@NacionalidadR,@CurpR,@IdGuidComprobante,@Procedencia,@UUID);";
        /// <summary>
        /// The SET list leaves out NacionalidadR and CurpR, so update keeps their stored values;
        /// UUID is only the match key and is never changed.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE Receptores " +
            "SET RFC = @RFC," +
            " Nombre = @Nombre, " +
            " ResidenciaFiscal = @ResidenciaFiscal, " +
            " NumeroRegistroTributario = @NumeroRegistroTributario, " +
            " UsoCFDI = @UsoCFDI, " +
            " DomicilioFiscalReceptor = @DomicilioFiscalReceptor, " +
            " RegimenFiscalReceptor = @RegimenFiscalReceptor, " +
            " IdGuidComprobante = @IdGuidComprobante, " +
            " Procedencia = @Procedencia" +
            " WHERE  UUID = @UUID";

        /// <summary>
        /// Injected connection, used directly by delete, findOne and update and closed in several
        /// finally blocks; Dispose releases it and sets it to null.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer and is replaced in the constructor by the value parsed from the
        /// configuration; it picks both the connection kind and the SqlKata compiler.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// configuracion must not be null, because its Server.GestorBd is read at once to set
        /// _TypeDB.
        /// </summary>
        public ReceptorRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one receptor in its own transaction and returns the affected row count, 1 for a
        /// successful insert. Unlike the other methods it rethrows. A timeout comes back as a new
        /// TimeoutException with the same message, and any other failure as a plain Exception whose
        /// message has the UUID appended; the original exception type and stack trace are not kept.
        /// </summary>
        public int add(Receptores value)
        {
            int resultado = 0;
            try
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Commit runs only after Execute succeeds; if Execute throws, the transaction
                    // is disposed without a commit and the insert is rolled back.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                throw new System.TimeoutException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + value.UUID);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Async form of add with the same insert and transaction. Every failure is logged rather
        /// than thrown, so a result of 0 is all the caller sees of an error.
        /// </summary>
        public async Task<int> addAsync(Receptores value)
        {
            var resultado = 0;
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
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Deletes by UUID on the injected connection, with no transaction and without lower-casing
        /// the UUID as the find methods do. The finally block closes the connection, so each call
        /// opens it again.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                _Connection.Open();
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
            }
            catch (System.TimeoutException)
            {
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // Example: no matching row gives 0 and false; two rows sharing the UUID give 2 and
            // still true.
            return (resultado >= 1);
        }

        /// <summary>
        /// Deletes every row in one transaction. It returns true only when the table held at least
        /// one row, so an empty table gives false, the same as a logged error.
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
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return (resultado >= 1);
        }

        /// <summary>
        /// Loads the whole table. The buffered query plus ToList puts every row in memory before
        /// the connection is disposed. An empty table gives an empty list and an error gives null.
        /// </summary>
        public IEnumerable<Receptores> findAll()
        {
            IEnumerable<Receptores> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The trailing true asks Dapper for a buffered read, so no open reader
                        // outlives the transaction commit.
                        resultado = connection.Query<Receptores>(SQL_SELECT_All, null, transaction, true).ToList(); ;
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Looks up one receptor by the lower-cased UUID together with procedencia, which is passed
        /// unchanged. It returns null when nothing matches or when an error was logged. If several
        /// rows match, the first one the database returns is used, because the SQL sets no order.
        /// </summary>
        public Receptores findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            var resultado = default(Receptores);
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Lower-casing the UUID means a mixed-case argument still matches rows
                        // stored in lower case, for example "ABC-1" is looked up as "abc-1".
                        resultado = connection.Query<Receptores>(SQL_SELECT_WHERE_UUIDAndProcedencia,
                            new { UUID = ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction, true).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Reads the full row for a lower-cased UUID on the injected connection. The connection is
        /// not opened here because Dapper opens a closed connection itself for the query; the
        /// finally block closes it. It returns null when the UUID is not found or an error was
        /// logged.
        /// </summary>
        public Receptores findOne(string UUIDs)
        {
            var resultado = default(Receptores);
            try
            {
                resultado = _Connection.Query<Receptores>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Existence check by lower-cased UUID: a non-null result means a row exists, but only its
        /// UUID property is filled in.
        /// </summary>
        public Receptores findOneUUID(string uuid)
        {
            var resultado = default(Receptores);
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Receptores>(SQL_SELECT_WHERE_UUIDs_IsExiste, new { UUID = ConvertToLower.UUID(uuid) }, transaction, true).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }

            return resultado;
        }

        /// <summary>
        /// Builds a filtered search with SqlKata over the alias receptores. JoinUtil adds the
        /// joins, the filters taken from parametrosBusquedaSQL and the ordering given by orderBy,
        /// and then the results are limited to the given procedencia. It returns null on a logged
        /// error.
        /// </summary>
        public IEnumerable<Receptores> findAllProcedenciaFull(string procedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Receptores> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler follows _TypeDB so the generated SQL uses the dialect of the
                    // configured database.
                    Compiler compiler = KataCompilerFactory.selectDB(_TypeDB);
                    // The third argument is the factory's command timeout in seconds. The factory
                    // only holds the connection, so it can be created before the connection is
                    // opened.
                    var db = new QueryFactory(connection, compiler, 30);
                    var query = db.Query("Receptores as receptores");
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL,
                        procedencia, "receptores", orderBy);

                    // Added after the join helper so the procedencia condition always applies to
                    // the receptores table alias, whatever the helper joined.
                    query = query.Where("receptores.Procedencia", procedencia);

                    // The connection is opened only after the query is fully built; building it
                    // touches no database.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction is disposed without a commit; the statement only reads,
                        // so the rollback changes no data.
                        resultado = query.Get<Receptores>(transaction, 100000000);
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Async form of findAll. Dapper's QueryAsync buffers by default, so the rows are read
        /// before the connection is disposed. It returns null on a logged error.
        /// </summary>
        public async Task<IEnumerable<Receptores>> findAllAsync()
        {
            IEnumerable<Receptores> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        lista = await connection.QueryAsync<Receptores>(SQL_SELECT_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// Updates the row whose UUID equals instance.UUID as given, on the injected connection
        /// with no transaction. Dapper opens the connection if it is closed, and the finally block
        /// closes it. It returns true when at least one row changed, so an unknown UUID gives
        /// false.
        /// </summary>
        public bool update(Receptores instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return (resultado >= 1);
        }

        /// <summary>
        /// Deletes the rows that match both UUID and origin in one transaction, and returns true
        /// when at least one was removed.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            var resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Neither argument is normalised. This method logs timeouts, SQL errors and any other
                        // exception, and then returns false.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return (resultado >= 1);
        }

        #region IDisposable Configuraciones
        /// <summary>
        /// Releases the injected connection and suppresses finalization. The per-call connections
        /// are already disposed by their own using blocks.
        /// </summary>
        public void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Setting _Connection to null after disposal makes a second Dispose call do nothing.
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
        /// Deletes by origin in a single transaction, so a failure during the statement leaves no
        /// partial delete committed. procedencia is used as given, with no normalisation.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            var resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every receptor with this origin. Returns false when none
                        // existed or when an error was logged.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return (resultado >= 1);
        }

        /// <summary>
        /// Returns every receptor for an origin, read buffered and copied into a list. It gives an
        /// empty list when none exist and null when an error was logged.
        /// </summary>
        public IEnumerable<Receptores> findAllProcedencia(string procedencia)
        {
            IEnumerable<Receptores> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // procedencia is not normalised here, unlike the UUID in the single-row
                        // finds, so it must match the stored value exactly.
                        resultado = connection.Query<Receptores>(SQL_SELECT_WHERE_PROCEDENCIA
                            , new { Procedencia = procedencia }, transaction, true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }
    }
}
