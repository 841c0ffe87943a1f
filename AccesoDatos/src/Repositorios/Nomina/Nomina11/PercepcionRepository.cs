/*
 * Stores and reads V11Percepcion rows (perception type, key, concept, taxed and exempt amounts, a
 * group GUID, an origin and a UUID) through Dapper with fixed SQL strings. The constructor keeps
 * an injected connection and works out the database kind from the configuration. Most methods
 * ignore that injected connection: they open their own through DBConnection.GetConnection and run
 * one statement inside a transaction that commits on success. delete, findOne and update instead
 * run directly on the injected connection with no transaction. Every method catches and logs its
 * exceptions and returns 0, false or null instead of throwing, and every finally block closes the
 * injected connection and logs that.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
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
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina11
{
    public class PercepcionRepository : IPercepcionRespository
    {
        /// <summary>
        /// Passed to every Messages call so that each log line names the operation it came from.
        /// </summary>
        private static String OPERACION_ACTUAL = "V11Percepcion";
        private static String SQL_SELECT_All = @"SELECT * FROM V11Percepcion";
        private static String SQL_SELECT_WHERE_UUIDs = @"SELECT * FROM V11Percepcion WHERE UUID = @UUID";
        private static String SQL_SELECT_WHERE_PROCEDENCIA = @"SELECT * FROM V11Percepcion WHERE Procedencia = @Procedencia";
        /// <summary>
        /// All three conditions must hold, so a row is returned only when its group GUID, UUID and
        /// origin all match the arguments.
        /// </summary>
        private static String SQL_SELECT_WHERE_UUIDRelacion = @"SELECT * FROM V11Percepcion  WHERE IdGuidPercepciones = @IdGuidPercepciones  and  UUID = @UUID  and  Procedencia = @Procedencia";
        private static String SQL_DELETE_All = @"DELETE FROM V11Percepcion";
        /// <summary>
        /// Filters on UUID alone, so it removes every row with that UUID whatever its Procedencia.
        /// </summary>
        private static String SQL_DELETE_WHERE = @"DELETE FROM V11Percepcion WHERE UUID = @UUID ";
        private static String SQL_DELETE_WHERE_PROCEDENCIA = @"DELETE FROM V11Percepcion WHERE  Procedencia = @Procedencia ";
        private static String SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = @"DELETE FROM V11Percepcion WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static String SQL_INSERT = @"INSERT INTO V11Percepcion (TipoPercepcion,Clave,Concepto,ImporteGravado,ImporteExento,IdGuidPercepciones,Procedencia,UUID) VALUES (@TipoPercepcion,@Clave,@Concepto,@ImporteGravado,@ImporteExento,@IdGuidPercepciones,@Procedencia,@UUID); ";
        private static String SQL_UPDATE_SET_UUIDs = @"UPDATE V11Percepcion SET TipoPercepcion = @TipoPercepcion, Clave = @Clave,  Concepto = @Concepto,  ImporteGravado = @ImporteGravado,  ImporteExento = @ImporteExento,  IdGuidPercepciones = @IdGuidPercepciones,  Procedencia = @Procedencia  WHERE  UUID = @UUID";

        /// <summary>
        /// The injected connection, used directly by delete, findOne and update and closed in every
        /// method's finally block.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Kept so that each call can build a fresh connection through DBConnection.GetConnection
        /// together with _TypeDB.
        /// </summary>
        private Configuracion _configuracion;
        private TypeDB _TypeDB;

        public PercepcionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            _TypeDB = TypeDB.Sqlite;
            // Only the connection is checked here. A null configuracion fails below with a
            // NullReferenceException, after _Connection has already been assigned.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // The database kind comes from the GestorBd string in the server settings, and
            // GetConnection uses it to choose the provider.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        public int add(Percepcion value)
        {
            int resultado = 0;
            try
            {
                // Each call opens and disposes its own connection, so calls do not share state
                // through it.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, the transaction is disposed without Commit and rolls
                    // back, and control then passes to the catch blocks.
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Execute returns the affected row count, which is 1 for a successful
                        // single-row insert.
                        resultado = connection.Execute(SQL_INSERT, value,transaction);
                        transaction.Commit();
                    }
                }
                // Reached only when the insert and commit both succeed.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                // The specific handlers must come before the general Exception one. Provider
                // errors that are not SqlException, such as those from SQLite, land in the general
                // handler. In every failure case resultado stays 0.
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
                // Runs on both success and failure. It closes the injected connection, while the
                // one used above has already been disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            // Returns 1 after a successful insert and 0 after any logged failure, so callers must
            // check the value and not wait for an exception.
            return resultado;
        }

        public async Task<int> addAsync(Percepcion value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Opening and executing are awaited, but BeginTransaction and Commit below
                    // still run synchronously.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value,transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            // Same contract as add: 1 on success, 0 after a logged failure.
            return resultado;
        }
        
        public bool delete(string instance)
        {
            int result = 0;
            try
            {
                // Runs on the injected connection with no transaction, so the delete commits on
                // its own. Dapper opens the connection if it is closed and closes it again
                // afterwards.
                result = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            // Any positive count gives true: a UUID shared by three rows deletes 3 and returns
            // true, and no match or an exception both give 0 and false.
            return result >= 1;
        }

        public bool deleteAll()
        {
            int result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Has no filter and no parameters, so it clears every row for every UUID
                        // and origin.
                        result = connection.Execute(SQL_DELETE_All, null, transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            // An already empty table returns false, the same value a failed delete returns.
            return result >= 1;
        }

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
                        // Removes every row of the given origin across all UUIDs.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new {Procedencia= procedencia },transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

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
                        // Both values must match, so rows with the same UUID but another origin
                        // are kept.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new {
                            UUID = instance,Procedencia=procedencia },transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        public IEnumerable<Percepcion> findAll()
        {
            IEnumerable<Percepcion> result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads every row before the transaction commits and the connection
                        // is disposed, so the result no longer depends on the connection.
                        result = connection.Query<Percepcion>(SQL_SELECT_All, null, transaction).ToList();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            // Returns null after a logged failure and an empty list when no rows match, so callers
            // must check for both.
            return result;
        }

        public IEnumerable<Percepcion> findAllProcedencia(string procedencia)
        {
            IEnumerable<Percepcion> result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The origin is bound as given, with no conversion applied.
                        result = connection.Query<Percepcion>(SQL_SELECT_WHERE_PROCEDENCIA,
                            new { Procedencia = procedencia },transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logs the same SELECT_ALL message as findAll, so the two queries cannot be told
                // apart in the log.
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            return result;
        }

        public IEnumerable<Percepcion> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<Percepcion> result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both identifiers pass through ConvertToLower.UUID before binding, while
                        // procedencia is bound as given. The stored values must therefore match
                        // whatever that conversion produces.
                        result = connection.Query<Percepcion>(SQL_SELECT_WHERE_UUIDRelacion,
                            new { IdGuidPercepciones = ConvertToLower.UUID(UUIDRelacion),  
                                UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia },transaction).ToList();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            // A list that may hold several rows, empty when nothing matches, or null after a
            // logged failure.
            return result;
        }

        public Percepcion findOne(string UUIDs)
        {
            Percepcion result = null;
            try
            {
                // Uses the injected connection with no transaction. FirstOrDefault returns null
                // when no row matches. When several rows share the UUID it keeps the first one
                // read, and since the query has no ORDER BY that row is not fixed.
                result = _Connection.Query<Percepcion>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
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
            // Null means either that nothing was found or that the query failed; only the log
            // shows which.
            return result;
        }

        public bool update(Percepcion instance)
        {
            int result = 0;
            try
            {
                // Matches on UUID alone, so every line sharing that receipt UUID gets the same
                // values. Concepto is in the SET list, so an update changes it too.
                result = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
            // True when at least one row changed. An update that hits two rows sharing the UUID
            // returns true, and no match or a logged failure returns false.
            return result >= 1;
        }
    }
}
