/*
 * Stores and reads Periodo rows through Dapper, holding a month range, year, UUID and Procedencia,
 * and uses SqlKata for one lookup by Procedencia. Every data method except delete opens its own
 * connection from DBConnection.GetConnection, using the stored configuration and the database type
 * parsed in the constructor. Many methods wrap their single statement in a transaction that is
 * committed right after it, so a failure before Commit leaves the work uncommitted when the
 * transaction is disposed. Each data method catches every exception, logs it and returns 0, false
 * or null, so callers must read those values as a possible failure and not only as an empty
 * result.
 */
#region

using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace AccesoDatos.src.Repositorios.Retencion
{
    public partial class PeriodoRepository : Contratos.Retencion.IPeriodoRepository
    {
        #region DECLARACIONES

        /// <summary>
        /// Table name and log label at once: it is spliced into every SQL string below, and those
        /// strings are built once per instance when the field initializers run.
        /// </summary>
        private static string OPERACION_ACTUAL = "Periodo";
        private string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT  *  FROM " + OPERACION_ACTUAL + "  WHERE Procedencia = @Procedencia";

        private string SQL_INSERT = "INSERT INTO " + OPERACION_ACTUAL + " (MesIni,MesFin,Ejercicio,UUID,Procedencia)" +
                               @"values(@MesIni,@MesFin,@Ejercicio,@UUID,@Procedencia); ";

        /// <summary>
        /// Every column except UUID is overwritten, and UUID only selects the row, so update can
        /// never change a row's key.
        /// </summary>
        private string SQL_UPDATE_SET_UUIDs = "UPDATE " + OPERACION_ACTUAL + " SET " +
                                       "MesIni= @MesIni, " +
                                       "MesFin = @MesFin, " +
                                       "Ejercicio = @Ejercicio, " +
                                       "Procedencia = @Procedencia " +
                                       "WHERE  UUID = @UUID";

        private string SQL_DELETE_WHERE = "DELETE FROM " + OPERACION_ACTUAL + " WHERE UUID = @UUID ";
        /// <summary>
        /// No WHERE clause, so deleteAll removes every row of the table.
        /// </summary>
        private string SQL_DELETE_All = "DELETE FROM " + OPERACION_ACTUAL + "";
        private string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM " + OPERACION_ACTUAL + " WHERE  Procedencia = @Procedencia ";
        private string SQL_SELECT_All = "Select * From " + OPERACION_ACTUAL;
        private string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM " + OPERACION_ACTUAL + " WHERE UUID = @UUID";

        /// <summary>
        /// Database kind parsed from configuracion.Server.GestorBd; it chooses both the connection
        /// that DBConnection.GetConnection builds and the SqlKata compiler in
        /// findAllProcedenciaFull.
        /// </summary>
        private TypeDB _TypeDB;

        /// <summary>
        /// Injected connection; delete is the only method that opens it and runs a statement on it.
        /// </summary>
        private readonly IDbConnection _Connection;
        private readonly Configuracion _configuracion;

        #endregion DECLARACIONES

        /// <param name="Connection">Connection</param>
        public PeriodoRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion fails instead with a
            // NullReferenceException when GestorBd is read below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row inside its own transaction and returns the affected row count, normally
        /// 1; on any error it logs and returns 0, and because Commit is not reached the insert is
        /// not kept.
        /// </summary>
        public int add(Periodo value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Async form of add with the same statement, transaction and result; opening and execution
        /// are awaited, while BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(Periodo value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await SqlMapper.ExecuteAsync(connection, SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
        /// Deletes by UUID on the injected connection with no transaction, and passes the UUID as
        /// the caller wrote it, not through ConvertToLower.UUID as findOne does.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int tupla = 0;
            try
            {
                _Connection.Open();
                tupla = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sq)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sq, OPERACION_ACTUAL));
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
            // Any positive count means success; zero rows and a logged error both give false.
            return tupla >= 1 ? true : false;
        }

        /// <summary>
        /// Removes every row in one committed transaction; an empty table also yields false, the
        /// same as a failure, because the result only reports whether at least one row went.
        /// </summary>
        public bool deleteAll()
        {
            int tupla = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        tupla = connection.Execute(SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            return tupla >= 1 ? true : false;
        }

        /// <summary>
        /// Removes all rows whose Procedencia equals the argument, in one committed transaction;
        /// true when at least one row was removed.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int tupla = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        tupla = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia },
                            transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sq)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sq, OPERACION_ACTUAL));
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
            return tupla >= 1 ? true : false;
        }

        /// <summary>
        /// Returns every row; an empty table gives an empty list, while an error gives null, so
        /// callers must check for null before enumerating.
        /// </summary>
        public IEnumerable<Periodo> findAll()
        {
            IEnumerable<Periodo> periodo = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // buffered plus ToList read all rows while the connection is still open
                        // inside the using blocks; a lazy sequence would be enumerated after
                        // disposal.
                        periodo = connection.Query<Periodo>(SQL_SELECT_All, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            return periodo;
        }

        /// <summary>
        /// Works like findAll but filters by Procedencia in SQL; an empty list when nothing
        /// matches, null on error.
        /// </summary>
        public IEnumerable<Periodo> findAllProcedencia(string procedencia)
        {
            IEnumerable<Periodo> periodos = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        periodos = connection.Query<Periodo>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia },
                            transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            return periodos;
        }

        /// <summary>
        /// Looks up one row by UUID after lowercasing the argument through ConvertToLower.UUID, so
        /// the match is against that lowercased form; null when no row matches or an error was
        /// logged.
        /// </summary>
        public Periodo findOne(string UUIDs)
        {
            Periodo periodo = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault keeps only the first row if the UUID appears more than
                        // once.
                        periodo = connection.Query<Periodo>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) },
                            transaction: transaction, buffered: true).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            return periodo;
        }

        /// <summary>
        /// Reads the rows of one Procedencia through SqlKata, with the SQL dialect taken from the
        /// compiler chosen for the configured database type.
        /// </summary>
        public IEnumerable<Periodo> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Periodo> periodo = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var compiler = KataCompilerFactory.selectDB(_TypeDB);
                    var db = new SqlKata.Execution.QueryFactory(connection, compiler);

                    // Default timeout for queries from this factory; the Get call below passes its
                    // own timeout argument for this query.
                    db.QueryTimeout = 30;
                    // Building the query needs no open connection; SqlKata compiles and runs it
                    // only when Get is called after Open below.
                    var result = db.Query("Periodo as Periodo")
                    .Where("Periodo.Procedencia", procedencia);

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction is never committed; for this read, disposing it at the
                        // end of the block changes no data.
                        periodo = result.Get<Periodo>(transaction: transaction, timeout: 100000000);

                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return periodo;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public Periodo findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            Periodo resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The database filters only on the lowercased UUID, and Procedencia is then
                    // compared in memory with ==; for example, two rows with the same UUID and
                    // Procedencia X and Y, asked for Y, return the second, and asked for Z return
                    // null.
                    resultado = connection.Query<Periodo>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) })
                        .FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Overwrites the row of the instance's UUID; true when a row changed, false when none did
        /// or an error was logged.
        /// </summary>
        public bool update(Periodo instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Binds every property of instance, including UUID exactly as set on it
                    // without lowercasing, and runs outside any transaction; an instance whose
                    // UUID matches no row gives 0 and so false.
                    resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Relies on the trailing space of SQL_DELETE_WHERE to separate @UUID from AND;
                    // the UUID is lowercased as in findOne, while Procedencia is passed as given,
                    // and no transaction is used.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
