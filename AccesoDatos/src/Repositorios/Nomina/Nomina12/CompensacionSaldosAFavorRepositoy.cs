/*
 * Reads and writes rows of the V12CompensacionSaldosFavor table through Dapper, plus one SqlKata
 * query that JoinUtil extends with a join. Most methods open their own connection from
 * DBConnection.GetConnection, using the stored configuration and database type, run one statement
 * inside a transaction and commit it. The delete, findOne and update methods instead run on the
 * IDbConnection passed to the constructor. Every method catches timeout, SQL and other exceptions,
 * logs them and returns a default result (0, false or null), so callers cannot tell a failure from
 * no matching rows.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using SqlKata;
using Dapper;
using SqlKata.Execution;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Each public method covers one create, read, update or delete step for the
    /// balance-compensation rows, keyed by UUID, by origin (Procedencia) or by both.
    /// </summary>
    public class CompensacionSaldosAFavorRepositoy : ICompensacionSaldosAFavorRepository
    {
        /// <summary>
        /// Serves as the operation tag in every log message. In findAllProcedenciaFull it is also
        /// the SqlKata table name and alias, so changing it changes the queried table there.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12CompensacionSaldosFavor";

        private static string SQL_SELECT_All = "SELECT * FROM V12CompensacionSaldosFavor";

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12CompensacionSaldosFavor WHERE UUID = @UUID";

        /// <summary>
        /// Matches rows on three columns at once. findByUUIRelacionAndUUIDAndProcedencia supplies
        /// all three, passing the two identifiers through ConvertToLower.UUID.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V12CompensacionSaldosFavor "
                                                            +" WHERE IdGuidOtroPago = @IdGuidOtroPago "
                                                            +" and  UUID = @UUID "
                                                            +" and  Procedencia = @Procedencia";

        /// <summary>
        /// Has no WHERE clause, so deleteAll removes every row of the table, whatever its origin.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM V12CompensacionSaldosFavor";

        /// <summary>
        /// Removes every row with that UUID across all origins, unlike
        /// SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM V12CompensacionSaldosFavor WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12CompensacionSaldosFavor WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12CompensacionSaldosFavor WHERE UUID = @UUID "
                                             + "AND Procedencia = @Procedencia ";

        /// <summary>
        /// The parameter names must match the CompensacionSaldosFavor properties, because Dapper
        /// reads them from the object passed to add and addAsync.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO V12CompensacionSaldosFavor "
                                           + "(SaldoFavor,Ano,RemanenteSaldoFavor,Procedencia,IdGuidOtroPago,UUID) "
                                         + "VALUES (@SaldoFavor,@Ano,@RemanenteSaldoFavor,@Procedencia,@IdGuidOtroPago,@UUID); ";

        /// <summary>
        /// Rewrites every column except UUID and is keyed only on UUID. It changes all rows sharing
        /// that UUID, including rows from other origins, and overwrites Procedencia with the
        /// instance's value.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE V12CompensacionSaldosFavor SET SaldoFavor = @SaldoFavor, "
                                                   + "Ano = @Ano, "
                                                   + " RemanenteSaldoFavor = @RemanenteSaldoFavor, "
                                                   + "Procedencia = @Procedencia, "
                                                   + "IdGuidOtroPago = @IdGuidOtroPago "
                                                   + " WHERE "
                                                   + " UUID = @UUID";

        /// <summary>
        /// This is the caller's connection. delete, findOne and update run on it, and the finally
        /// blocks of all methods but findAllProcedenciaFull close it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer, but the constructor always overwrites it with the parsed GestorBd
        /// setting. It picks both the connection kind and the SqlKata compiler.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Only the connection is null-checked. configuracion is dereferenced straight away to read
        /// Server.GestorBd.
        /// </summary>
        public CompensacionSaldosAFavorRepositoy(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new System.ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
             _configuracion = configuracion;
            // Maps the GestorBd text to a TypeDB value, which every later GetConnection call and
            // the SqlKata compiler depend on.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row and returns the affected count, which is 1 on success. A result of 0
        /// means an exception was logged.
        /// </summary>
        public int add(CompensacionSaldosFavor value)
        {
            int resultado = 0;
            try
            {
                // Each call gets its own connection, which the using block disposes, rather than
                // the injected one.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // The commit comes after the insert. If Execute throws, the using block
                        // disposes the uncommitted transaction, which rolls the insert back.
                        transaction.Commit();
                    }
                }
                // Logged only after the transaction has been committed and the connection
                // disposed.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                // SqlException is the SQL Server client type, so errors from other engines fall
                // through to the general catch below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            } finally
            {
                // Closes the injected connection, not the one used above, which its using block
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }
        /// <summary>
        /// Follows the same flow as add, except that opening and executing are awaited while
        /// BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(CompensacionSaldosFavor value)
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
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }
        /// <summary>
        /// Deletes by UUID on the injected connection with no transaction. The UUID is sent as
        /// given, without ConvertToLower.UUID, unlike the find methods.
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
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // For example, two rows sharing the UUID give resultado 2 and true, while no match or
            // a logged exception both give 0 and false.
            return resultado >= 1 ? true : false;
        }
        /// <summary>
        /// Empties the whole table in one committed transaction.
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
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // On a table that is already empty the delete affects 0 rows, so this returns false
            // even though nothing failed.
            return resultado >= 1 ? true : false;
        }
        /// <summary>
        /// Deletes all rows for one origin. Timeout, SQL and any other exceptions are logged, and
        /// the method returns false.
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
                        // Removes every row of that origin, whatever its UUID.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia
                        }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Returns true only when at least one row of that origin was deleted.
            return resultado >= 1 ? true : false;
        }
        /// <summary>
        /// Deletes rows matching both UUID and origin. The UUID is passed unchanged here, while the
        /// find methods lowercase it first. Any error is logged, and the method returns false.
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
                        // Both conditions must hold, so a row with this UUID but another origin is
                        // kept.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new
                        {
                            UUID = instance,
                            Procedencia = procedencia
                        }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1 ? true : false;
        }
        /// <summary>
        /// Reads the whole table. Returns an empty list when there are no rows, and null only after
        /// a logged exception.
        /// </summary>
        public IEnumerable<CompensacionSaldosFavor> findAll()
        {
            IEnumerable<CompensacionSaldosFavor> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // A buffered query plus ToList loads every row before the using block
                        // disposes the connection, so the result stays readable afterwards.
                        resultado = connection.Query<CompensacionSaldosFavor>(SQL_SELECT_All, null, transaction, true).ToList();
                        // Commit only ends the read transaction, since nothing was written.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Builds the query with SqlKata so JoinUtil can add the join and ordering chosen from
        /// parametrosBusquedaSQL and orderBy, and then filters by origin. Returns null after a
        /// logged exception.
        /// </summary>
        public IEnumerable<CompensacionSaldosFavor> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<CompensacionSaldosFavor> enumerable = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler follows _TypeDB, so the generated SQL matches the configured
                    // engine. The value 30 is the command timeout in seconds.
                    QueryFactory queryFactory = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);

                    // The table is aliased to its own name, so the qualified column name used
                    // below refers to this table even after the join.
                    Query query = queryFactory.Query(OPERACION_ACTUAL + " as " + OPERACION_ACTUAL);
                    // The join is built before the origin filter, in the caller's orderBy.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, OPERACION_ACTUAL, orderBy);
                    query = query.Where(OPERACION_ACTUAL + ".Procedencia", procedencia);
             
                    // The connection opens only after the query is built, because building it does
                    // not touch the database.
                    connection.Open();
                    // This transaction is never committed. Disposing it ends the read without
                    // writing anything.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                       enumerable =  query.Get<CompensacionSaldosFavor>(transaction: transaction);
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally {

                // Unlike the other methods, this finally block does not close the injected
                // connection. The SqlKata connection is disposed by its using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return enumerable;
        }

        /// <summary>
        /// Returns the row for a given IdGuidOtroPago, UUID and origin, or null when no row matches
        /// or an exception was logged.
        /// </summary>
        public CompensacionSaldosFavor findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            CompensacionSaldosFavor resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault keeps only the first row if several match. The two
                        // identifiers go through ConvertToLower.UUID, while procedencia is sent as
                        // given.
                        resultado = connection.Query<CompensacionSaldosFavor>(SQL_SELECT_WHERE_UUIDRelacion, 
                            new { IdGuidOtroPago = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia}, transaction, true).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Reads by UUID on the injected connection, which is opened explicitly here and closed in
        /// finally, without a transaction.
        /// </summary>
        public CompensacionSaldosFavor findOne(string UUIDs)
        {
            CompensacionSaldosFavor resultado = null;
            try
            {
                _Connection.Open();
                // A null result means either that no row has that UUID or that an exception was
                // logged. No debug message is written on success.
                resultado = _Connection.Query<CompensacionSaldosFavor>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, null, true).FirstOrDefault();
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }
        /// <summary>
        /// Writes the instance's fields over every row with its UUID. Returns true when at least
        /// one row changed, so an unknown UUID gives false.
        /// </summary>
        public bool update(CompensacionSaldosFavor instance)
        {
            int resultado = 0;
            try
            {
                // Runs on the injected connection with no transaction. The UUID is taken from the
                // instance as is, without ConvertToLower.UUID.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado >= 1 ? true : false;
        }
    }
}
