/*
 * Stores and reads payroll perception totals in the V12Percepciones table through Dapper, using
 * one SQL string per operation that is built once from the table's column and parameter-name
 * constants. Most methods open a fresh connection from DBConnection.GetConnection with the stored
 * configuration and database type, run a single statement inside a transaction, and commit it.
 * delete, findOne and update instead use the connection passed to the constructor. Every data
 * method catches timeouts, SQL errors and any other exception, logs them, and returns 0, false or
 * null, so failures show up only in the log. findAllProcedenciaFull alone builds its query with
 * SqlKata so that it can join through JoinUtil.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD.Find;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using AccesoDatos.Repositorios.Base;
using System.Linq;
using Common.src.Enum;
using Common.src.Contractos.CRUD.Add;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Contratos.CRUD;
using Common.src.Model;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Utilerias.Consultas;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Implements IPercepcionesRepository. The SQL templates below are static and shared by all
    /// instances, while the connection, configuration and database type belong to each instance.
    /// </summary>
    public class PercepcionesRepository : IPercepcionesRepository
    {
        /// <summary>
        /// The table name also serves as the operation label passed to every log message, so log
        /// lines from this repository can be told apart from other tables.
        /// </summary>
        private static string OPERACION_ACTUAL = V12Percepciones.TABLE_NAME;

        private static string SQL_SELECT_All =
            $"Select * From { V12Percepciones.TABLE_NAME }";

        /// <summary>
        /// Dapper fills each placeholder constant, such as UUID_PARAM, from the parameter-object
        /// member with the same name. The anonymous members used below (UUID, Procedencia,
        /// IdGuidNomina) must therefore keep matching the names these constants hold.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs =
            $"SELECT * FROM { V12Percepciones.TABLE_NAME } WHERE { V12Percepciones.UUID } = { V12Percepciones.UUID_PARAM }";

        private static string SQL_SELECT_WHERE_PROCEDENCIA =
            $"SELECT * FROM { V12Percepciones.TABLE_NAME } WHERE { V12Percepciones.PROCEDENCIA } = { V12Percepciones.PROCEDENCIA_PARAM }";

        /// <summary>
        /// Filters on three columns at once. The nomina id placeholder reuses IDGUIDNOMINA_INSERT,
        /// which is bound by the IdGuidNomina member in findByUUIRelacionAndUUIDAndProcedencia.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion =
            $"SELECT * FROM { V12Percepciones.TABLE_NAME } " +
            $" WHERE { V12Percepciones.IDGUIDNOMINA } = { V12Percepciones.IDGUIDNOMINA_INSERT } " +
            $" and { V12Percepciones.UUID } = { V12Percepciones.UUID_PARAM } " +
            $" and { V12Percepciones.PROCEDENCIA } = { V12Percepciones.PROCEDENCIA_PARAM }";

        /// <summary>
        /// There is no WHERE clause, so this removes every row regardless of UUID or origin.
        /// </summary>
        private static string SQL_DELETE_All =
            $"DELETE FROM { V12Percepciones.TABLE_NAME }";

        private static string SQL_DELETE_WHERE =
            $"DELETE FROM { V12Percepciones.TABLE_NAME } " +
            $"WHERE { V12Percepciones.UUID } = { V12Percepciones.UUID_PARAM } ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            $"DELETE FROM { V12Percepciones.TABLE_NAME } " +
            $"WHERE  { V12Percepciones.PROCEDENCIA } = { V12Percepciones.PROCEDENCIA_PARAM } ";

        /// <summary>
        /// Both conditions must hold, so a row with the right UUID but a different origin is kept.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID =
            $"DELETE FROM { V12Percepciones.TABLE_NAME } " +
            $"WHERE { V12Percepciones.UUID } = { V12Percepciones.UUID_PARAM } " +
            $"AND { V12Percepciones.PROCEDENCIA } = { V12Percepciones.PROCEDENCIA_PARAM } ";

        /// <summary>
        /// The column list and the VALUES list are positional, so a column added to one must be
        /// added at the same position in the other. The *_INSERT placeholders are filled directly
        /// from the properties of the entity handed to Dapper.
        /// </summary>
        private static string SQL_INSERT =
            $"INSERT INTO { V12Percepciones.TABLE_NAME } " +
            $"({ V12Percepciones.TOTALSUELDOS},{ V12Percepciones.TOTALSEPARACIONINDEMIZACION},{ V12Percepciones.TOTALJUBILACIONPENSIONRETIRO},{ V12Percepciones.TOTALGRAVADO},{ V12Percepciones.TOTALEXENTO},{ V12Percepciones.PROCEDENCIA}, { V12Percepciones.IDGUIDPERCEPCIONES},{ V12Percepciones.IDGUIDNOMINA},{ V12Percepciones.UUID}) " +
            $"VALUES ({ V12Percepciones.TOTALSUELDOS_INSERT},{ V12Percepciones.TOTALSEPARACIONINDEMIZACION_INSERT},{ V12Percepciones.TOTALJUBILACIONPENSIONRETIRO_INSERT},{ V12Percepciones.TOTALGRAVADO_INSERT},{ V12Percepciones.TOTALEXENTO_INSERT},{ V12Percepciones.PROCEDENCIA_INSERT}, { V12Percepciones.IDGUIDPERCEPCIONES_INSERT},{ V12Percepciones.IDGUIDNOMINA_INSERT},{ V12Percepciones.UUID_INSERT});";

        /// <summary>
        /// Overwrites every column except UUID, which only selects the rows to change. If several
        /// rows share a UUID, all of them receive the same values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            $"UPDATE { V12Percepciones.TABLE_NAME } " +
            $"SET " +
            $"{ V12Percepciones.TOTALSUELDOS} = { V12Percepciones.TOTALSUELDOS_INSERT}, " +
            $"{ V12Percepciones.TOTALSEPARACIONINDEMIZACION} = { V12Percepciones.TOTALSEPARACIONINDEMIZACION_INSERT}, " +
            $" { V12Percepciones.TOTALJUBILACIONPENSIONRETIRO} = { V12Percepciones.TOTALJUBILACIONPENSIONRETIRO_INSERT}, " +
            $" { V12Percepciones.TOTALGRAVADO} = { V12Percepciones.TOTALGRAVADO_INSERT}, " +
            $" { V12Percepciones.TOTALEXENTO} = { V12Percepciones.TOTALEXENTO_INSERT}, " +
            $" { V12Percepciones.PROCEDENCIA} = { V12Percepciones.PROCEDENCIA_INSERT}, " +
            $" { V12Percepciones.IDGUIDPERCEPCIONES} = { V12Percepciones.IDGUIDPERCEPCIONES_INSERT}, " +
            $"{ V12Percepciones.IDGUIDNOMINA} = { V12Percepciones.IDGUIDNOMINA_INSERT} " +
            $" WHERE " +
            $" { V12Percepciones.UUID} = { V12Percepciones.UUID_INSERT}";

        /// <summary>
        /// The injected connection is used directly only by delete, findOne and update. The finally
        /// block of every method except findAllProcedenciaFull still closes it.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// The initial Sqlite value is replaced in the constructor by the type parsed from the
        /// configuration. That type selects both the connection DBConnection builds and the SqlKata
        /// compiler.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;
        /// <summary>
        /// Kept so that each method can ask DBConnection.GetConnection for its own new connection
        /// instead of sharing _Connection.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Connection must be non-null or an ArgumentNullException is thrown. configuracion and its
        /// Server must also be non-null, because GestorBd is read here.
        /// </summary>
        public PercepcionesRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            this._Connection = Connection;
            _configuracion = configuracion;
            // GestorBd is a text name converted to a TypeDB. Every later connection and query
            // compiler choice depends on this value.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Returns the affected-row count Dapper reports: 1 when the entity is inserted, and 0 when
        /// any exception is caught.
        /// </summary>
        public int add(Entities.Nomina.Nomina12.Percepciones value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Commit runs only if Execute returned normally. A throw skips it, and
                    // disposing the uncommitted transaction leaves the insert undone.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Logged only after the using block has disposed the local connection, so it marks
                // a completed and committed insert.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                // This closes the injected connection, not the local one. The local connection was
                // already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Follows the same flow as add, but the open and the insert are awaited. BeginTransaction
        /// and Commit still run synchronously. The result is 1 on success and 0 after a caught
        /// exception.
        /// </summary>
        public async System.Threading.Tasks.Task<int> addAsync(Entities.Nomina.Nomina12.Percepciones value)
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
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Runs on the injected connection without an explicit transaction. The UUID is bound
        /// exactly as given and is not passed through ConvertToLower.UUID as in findOne, so it must
        /// match the stored form.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                // The connection is opened here and closed in finally, so a connection that is
                // already open when this runs is not expected.
                _Connection.Open();
                resultado = _Connection.Execute(
                    SQL_DELETE_WHERE,
                    new
                    {
                        UUID = instance
                    }
                );
            }
            catch (TimeoutException)
            {
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // True when at least one row was removed. For example, a UUID matching 2 rows makes
            // Execute return 2, giving true. No match, or a caught exception, leaves 0 and gives
            // false.
            return resultado >= 1;
        }

        /// <summary>
        /// An empty table also yields false, because Execute then reports 0 rows even though
        /// nothing failed.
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
                        // The parameters are null because the statement has no placeholders.
                        resultado = connection.Execute(
                            SQL_DELETE_All,
                            null,
                            transaction
                        );
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Removes all rows for one origin. Timeouts, SQL errors and any other exception are logged,
        /// and the method returns false.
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
                        // Dapper binds the member name Procedencia to PROCEDENCIA_PARAM, so
                        // renaming it breaks the binding. The value is bound unchanged.
                        resultado = connection.Execute(
                            SQL_DELETE_WHERE_PROCEDENCIA,
                            new
                            {
                                Procedencia = procedencia
                            },
                            transaction
                        );
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // Deleting from an origin with no rows also gives false: Execute reports 0, so callers
            // can't tell that case apart from a logged error.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes rows matching both receipt id and origin. Any error is logged, and the method
        /// returns false.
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
                        // Both values are bound unchanged, unlike the find methods, which pass ids
                        // through ConvertToLower.UUID. The stored UUID must therefore match
                        // instance exactly.
                        resultado = connection.Execute(
                             SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                             new
                             {
                                 UUID = instance,
                                 Procedencia = procedencia
                             },
                             transaction
                         );
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Returns a materialised list that is empty when the table has no rows, or null when an
        /// exception was caught.
        /// </summary>
        public IEnumerable<Entities.Nomina.Nomina12.Percepciones> findAll()
        {
            IEnumerable<Entities.Nomina.Nomina12.Percepciones> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList turns the result into a concrete list read in full before the
                        // transaction commits and the connection is disposed.
                        resultado = connection.Query<Entities.Nomina.Nomina12.Percepciones>(
                            SQL_SELECT_All,
                            null,
                            transaction
                        ).ToList();
                        // Committing here changes no data. It only ends the read transaction
                        // before disposal.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Works like findAll but is restricted to one origin. It returns an empty list when the
        /// origin has no rows and null after a caught exception.
        /// </summary>
        public IEnumerable<Entities.Nomina.Nomina12.Percepciones> findAllProcedencia(string procedencia)
        {
            IEnumerable<Entities.Nomina.Nomina12.Percepciones> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Entities.Nomina.Nomina12.Percepciones>(
                            SQL_SELECT_WHERE_PROCEDENCIA,
                            new
                            {
                                Procedencia = procedencia
                            },
                            transaction
                        ).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Builds the query with SqlKata rather than a fixed SQL string, so the join added by
        /// JoinUtil.joinUUIDCFDISATOrCFDILocal can depend on parametrosBusquedaSQL and procedencia.
        /// </summary>
        public IEnumerable<Entities.Nomina.Nomina12.Percepciones> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Entities.Nomina.Nomina12.Percepciones> resultado = null;
            try
            {
                using (IDbConnection connect = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler is chosen from _TypeDB so that the generated SQL fits the
                    // configured database manager.
                    QueryFactory db = new QueryFactory(connect, KataCompilerFactory.selectDB(_TypeDB));
                    // Aliasing the table to its own name keeps the qualified column name in the
                    // Where below valid after the join brings in other tables.
                    var TableQuery = db.Query($"{V12Percepciones.TABLE_NAME} as {V12Percepciones.TABLE_NAME}");

                    TableQuery = JoinUtil.joinUUIDCFDISATOrCFDILocal(TableQuery, parametrosBusquedaSQL, procedencia, V12Percepciones.TABLE_NAME);

                    // The column is qualified with the table name so it stays unambiguous once
                    // other tables are joined. The value is passed to SqlKata as a bound
                    // parameter.
                    TableQuery = TableQuery.Where(
                       $"{ V12Percepciones.TABLE_NAME}.{V12Percepciones.PROCEDENCIA}", 
                       procedencia
                   );

                    // Everything above only builds the query. Nothing reaches the database until
                    // Get runs on this opened connection.
                    connect.Open();
                    using (var transaction = connect.BeginTransaction())
                    {
                        // This transaction is never committed. Disposing it ends the read, and
                        // because it only selects, no data changes either way.
                        resultado = TableQuery.Get<Entities.Nomina.Nomina12.Percepciones>(transaction);
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                // Unlike the other methods, this finally block does not close the injected
                // connection; it only logs. The local connection was disposed by its using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Looks up one row by the parent nomina id, its own UUID and its origin. It returns null
        /// when nothing matches or after a caught exception, and the first row when several match.
        /// </summary>
        public Entities.Nomina.Nomina12.Percepciones findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            Entities.Nomina.Nomina12.Percepciones resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Entities.Nomina.Nomina12.Percepciones>(
                           SQL_SELECT_WHERE_UUIDRelacion,
                           new
                           {
                               IdGuidNomina = ConvertToLower.UUID(UUIDRelacion),
                               UUID = ConvertToLower.UUID(UUID),
                               Procedencia = procedencia
                           },
                           transaction
                       ).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                // This close message, like the ones in findOne and update, is built with the
                // operation label, unlike the earlier methods.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Queries on the injected connection, which is opened here and closed in finally. It
        /// returns the first row with the given UUID, or null when there is none or an exception
        /// was caught.
        /// </summary>
        public Entities.Nomina.Nomina12.Percepciones findOne(string UUIDs)
        {
            Entities.Nomina.Nomina12.Percepciones resultado = null;
            try
            {
                _Connection.Open();
                resultado = _Connection.Query<Entities.Nomina.Nomina12.Percepciones>(
                    SQL_SELECT_WHERE_UUIDs,
                    new
                    {
                        UUID = ConvertToLower.UUID(UUIDs)
                    }
                ).FirstOrDefault();

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);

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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Uses the injected connection with no transaction. The entity's properties fill every
        /// placeholder, including UUID, which selects the rows to overwrite.
        /// </summary>
        public bool update(Entities.Nomina.Nomina12.Percepciones instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(
                         SQL_UPDATE_SET_UUIDs,
                         instance
                     );

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            // True when at least one row had the entity's UUID. An unknown UUID updates 0 rows and
            // gives false, the same result as a caught exception.
            return resultado >= 1;
        }
    }
}
