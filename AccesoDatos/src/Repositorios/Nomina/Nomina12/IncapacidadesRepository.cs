/*
 * Reads and writes rows of the V12Incapacidades table, mostly through Dapper with fixed SQL
 * strings and, for the two filtered listings, through SqlKata queries that JoinUtil extends with a
 * join and ordering. Most methods open a fresh connection from DBConnection.GetConnection using
 * the stored configuration and database type, run their statement inside a transaction, and commit
 * it. delete, update and findOne instead work on the connection injected in the constructor.
 * Errors are logged rather than thrown, so callers see 0, false or null;
 * findAnyByUUIRelacionAndUUIDAndProcedencia is the exception and lets errors other than timeout
 * and SQL errors propagate. Each finally block logs a connection-close message, and all methods
 * except the two Full listings also close the injected connection there.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Servicio.Contratos.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Common.src.Contractos.CRUD.Add;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Implements IIncapacidadesRepository. It holds one injected connection plus the configuration
    /// used to open a new connection for each call.
    /// </summary>
    public class IncapacidadesRepository : IIncapacidadesRepository
    {
        /// <summary>
        /// Injected connection. delete, update and findOne run their statements on it directly, and
        /// most methods close it in their finally block, including methods that did their work on a
        /// connection of their own.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SQL Server but is overwritten in the constructor from
        /// configuracion.Server.GestorBd. It chooses both the kind of connection DBConnection opens
        /// and the SqlKata compiler used by the Full listings.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        public IncapacidadesRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here. A null configuracion fails on the GestorBd read
            // below with a NullReferenceException, not an ArgumentNullException.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);

        }

        /// <summary>
        /// Table name passed to every log message, so log entries can be tied to this table.
        /// </summary>
        private static string OPERACION_ACTUAL = TabID.V12Incapacidades.ToString();


        /// <summary>
        /// The table name is interpolated once, when the class loads. Every @ placeholder in these
        /// statements is bound by Dapper, by name, from the object passed with the call, so
        /// property names must match the placeholders.
        /// </summary>
        private static string SQL_SELECT_All = $"SELECT * "
                                                + $"FROM {TabID.V12Incapacidades}";


        private static string SQL_SELECT_WHERE_UUIDs = $"SELECT * "
                                                + $"FROM {TabID.V12Incapacidades}"
                                                + $" WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = $"SELECT * "
                                               + $"FROM {TabID.V12Incapacidades}"
                                               + $" WHERE Procedencia = @Procedencia";

        /// <summary>
        /// IdGuidNomina is compared with the UUIDRelacion argument of
        /// findAnyByUUIRelacionAndUUIDAndProcedencia, and a row must satisfy all three conditions.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = $"SELECT * FROM {TabID.V12Incapacidades} "
                                    + $" WHERE IdGuidNomina = @IdGuidNomina "
                                    + $" and  UUID = @UUID "
        + $" and  Procedencia = @Procedencia";

        /// <summary>
        /// Has no WHERE clause and removes every row of the table; only deleteAll runs it.
        /// </summary>
        private static string SQL_DELETE_All = $"DELETE FROM {TabID.V12Incapacidades}";
        private static string SQL_DELETE_WHERE = $"DELETE FROM {TabID.V12Incapacidades} WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = $"DELETE FROM {TabID.V12Incapacidades} WHERE UUID = @UUID " +
            $"AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = $"DELETE FROM {TabID.V12Incapacidades} WHERE  Procedencia = @Procedencia ";
        /// <summary>
        /// Dapper takes these values from the Incapacidad properties of the same names. A property
        /// the entity lacks leaves its placeholder unbound, and the insert then fails and is
        /// logged.
        /// </summary>
        private static string SQL_INSERT = $"INSERT INTO {TabID.V12Incapacidades} (DiasIncapacidad,TipoIncapacidad,ImporteMonetario,Procedencia, IdGuidNomina,UUID) VALUES (@DiasIncapacidad,@TipoIncapacidad,@ImporteMonetario,@Procedencia, @IdGuidNomina,@UUID); ";
        /// <summary>
        /// UUID selects the row and is not itself changed. Every other listed column is
        /// overwritten, so a property that is null on the instance is written as NULL.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = $"UPDATE {TabID.V12Incapacidades}" +
                                              $" SET DiasIncapacidad = @DiasIncapacidad," +
                                              $" TipoIncapacidad = @TipoIncapacidad, " +
                                              $" ImporteMonetario = @ImporteMonetario, " +
                                              $" Procedencia = @Procedencia, " +
                                              $" IdGuidNomina = @IdGuidNomina " +

                                              $" WHERE  UUID = @UUID";

        /// <summary>
        /// Returns the number of rows inserted, which is 1 on success, or 0 when an exception was
        /// caught and logged. Each call opens its own connection and commits the insert in its own
        /// transaction.
        /// </summary>
        public int add(Incapacidad value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // If Execute throws, Commit is never reached, and disposing the
                        // transaction rolls the insert back.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Runs only after both using blocks have disposed the transaction and the
                // connection.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected connection. The connection that did the insert has already
                // been disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return resultado;
        }
        /// <summary>
        /// Async counterpart of add, with the same return values. Opening the connection and
        /// running the insert are awaited, while BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(Incapacidad value)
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
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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

            return resultado;
        }
        /// <summary>
        /// Deletes by UUID on the injected connection, with no explicit transaction. Dapper opens a
        /// closed connection for the call and closes it again afterwards.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new
                {
                    UUID = instance
                });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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
            // Two rows sharing the UUID give resultado 2 and true. No matching row and a caught
            // exception both leave 0 and give false, so false alone does not tell the two cases
            // apart.
            return resultado >= 1;
        }
        /// <summary>
        /// Empties the table inside one committed transaction. An already empty table gives false,
        /// the same as an error.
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
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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
        /// Timeout, SQL and any other errors are logged, and the method returns false.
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
                        // Removes every row whose Procedencia equals the argument. A null
                        // procedencia is bound as NULL, and because = NULL matches nothing in SQL,
                        // no row is deleted and the method returns false.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia
                        }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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
        /// TimeoutException, SqlException and any other exception are logged and swallowed.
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
                        // Both conditions must match, so a row with this UUID but a different
                        // Procedencia is kept.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                            new
                            {
                                UUID = instance,
                                Procedencia = procedencia
                            }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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
        /// Builds the listing with SqlKata instead of fixed SQL. The table is aliased to its own
        /// name, JoinUtil adds the join and the ordering chosen from parametrosBusquedaSQL,
        /// procedencia and orderBy, and a Procedencia filter is applied last. Returns null when an
        /// error was logged.
        /// </summary>
        public IEnumerable<Incapacidad> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Incapacidad> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    // SqlKata command timeout in seconds. A query that runs longer ends in an
                    // exception, which the catch blocks below log.
                    db.QueryTimeout = 30;
                    Query query = db.Query(TabID.V12Incapacidades.ToString() + " as " + TabID.V12Incapacidades);

                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query,
                    parametrosBusquedaSQL, procedencia, TabID.V12Incapacidades.ToString(), orderBy);

                    // The column is qualified with the alias so that it stays unambiguous once
                    // JoinUtil has joined another table.
                    query = query.Where($"{TabID.V12Incapacidades}.Procedencia", procedencia);

                    // The connection is opened only after the query has been composed, because
                    // composing it does not touch the database.
                    connection.Open();
                    // This transaction only carries the read. It is never committed, and disposing
                    // it rolls it back.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = query.Get<Incapacidad>(transaction);
                    }

                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // Unlike most methods, this one does not close the injected connection. The
                // query's own connection is released by its using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado;

        }
        /// <summary>
        /// Runs the same joined and filtered query as findAllProcedenciaFull, then reduces the
        /// result to one trimmed Incapacidad for each TipoIncapacidad.
        /// </summary>
        public IEnumerable<Incapacidad> findAllProcedenciaClaveFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC", bool isClaveSAT = true)
        {
            IEnumerable<Incapacidad> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    db.QueryTimeout = 30;
                    Query query = db.Query(TabID.V12Incapacidades.ToString() + " as " + TabID.V12Incapacidades);

                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query,
                    parametrosBusquedaSQL, procedencia, TabID.V12Incapacidades.ToString(), orderBy);

                    query = query.Where($"{TabID.V12Incapacidades}.Procedencia", procedencia);

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = query.Get<Incapacidad>(transaction);
                    }

                    if (resultado != null)
                    {
                        // Applies Distinct, groups the rows by TipoIncapacidad and keeps the first
                        // row of each group. Because AsParallel is used without AsOrdered, neither
                        // the order of the groups nor which row counts as first follows the
                        // query's orderBy.
                        var valoresRepetidos = resultado.AsParallel()
                                                 .Distinct()
                                                 .GroupBy(x => x.TipoIncapacidad)
                                                 .Select(y => new { Concepto = y.First(), Valores = y.First() });
                        var result = new List<Incapacidad>();
                        foreach (var item in valoresRepetidos)
                        {
                            // Copies only TipoIncapacidad and Procedencia, and every other field
                            // keeps its default. Example: rows of types A, A and B, all with
                            // Procedencia P, yield two items, (A, P) and (B, P).
                            Incapacidad nodeResult = new Incapacidad();
                            nodeResult.TipoIncapacidad = item.Concepto.TipoIncapacidad;
                            nodeResult.Procedencia = item.Concepto.Procedencia;
                            result.Add(nodeResult);
                        }
                        resultado = result;
                        result = null;
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado;
        }
        /// <summary>
        /// Reads the whole table inside a committed transaction. Returns an empty list for an empty
        /// table and null when an error was logged.
        /// </summary>
        public IEnumerable<Incapacidad> findAll()
        {
            IEnumerable<Incapacidad> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The true argument asks Dapper for a buffered read, and ToList
                        // materialises the rows before the connection is disposed, so the returned
                        // list stays usable afterwards.
                        resultado = connection.Query<Incapacidad>(SQL_SELECT_All, null, transaction, true)
                            .ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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
            return resultado;
        }
        public IEnumerable<Incapacidad> findAllProcedencia(string procedencia)
        {
            IEnumerable<Incapacidad> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Returns every row with the given Procedencia as a fully buffered list.
                        // An empty list means no match, and null means a logged error.
                        resultado = connection.Query<Incapacidad>(SQL_SELECT_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia
                        }, transaction, true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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
            return resultado;
        }
        /// <summary>
        /// Catches only TimeoutException and SqlException. Any other exception reaches the caller
        /// once the finally block has run.
        /// </summary>
        public IEnumerable<Incapacidad> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<Incapacidad> resultado = null;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both identifiers go through ConvertToLower.UUID before they are bound,
                        // while Procedencia is bound exactly as given.
                        resultado = connection.Query<Incapacidad>(SQL_SELECT_WHERE_UUIDRelacion, new
                        {
                            IdGuidNomina = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia = procedencia
                        }, transaction, true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado;
        }
        /// <summary>
        /// Looks up a row by UUID on the injected connection, which is opened explicitly here and
        /// closed in finally. Returns the first match, or null when nothing matches or an error was
        /// logged.
        /// </summary>
        public Incapacidad findOne(string UUIDs)
        {
            Incapacidad resultado = null;
            try
            {
                // An exception thrown by Open is logged like any other and leaves the result null.
                _Connection.Open();
                // The UUID argument goes through ConvertToLower.UUID before it is bound.
                resultado = _Connection.Query<Incapacidad>(SQL_SELECT_WHERE_UUIDs, new
                {
                    UUID = ConvertToLower.UUID(UUIDs)
                })
                .FirstOrDefault();
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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

            return resultado;
        }

        /// <summary>
        /// Overwrites the row whose UUID matches instance.UUID, using the injected connection with
        /// no transaction. Returns true when at least one row changed, and false when no row
        /// matched or an error was logged.
        /// </summary>
        public bool update(Incapacidad instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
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
            return resultado >= 1;
        }

    }
}
