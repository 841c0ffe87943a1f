/*
 * Reads and writes rows of the V11Deducciones table through Dapper, holding gravado and exento
 * totals tied to an IdGuidNomina, a UUID and a Procedencia. The insert and delete methods, and the
 * Procedencia query, each open a new connection from DBConnection.GetConnection using the stored
 * configuration and database kind, run inside a transaction and commit. findAll, findOne,
 * findByUUIRelacionAndUUIDAndProcedencia and update run on the injected connection instead. Every
 * method catches timeout, SqlException and other exceptions, logs them and returns the default
 * result (0, false or null) without rethrowing, so to a caller a failure looks like an empty
 * result. Each finally block closes the injected connection, which all calls share.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Loggin;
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
    public class DeduccionesRepository : IDeduccionesRepository
    {
        /// <summary>
        /// Label passed to every Messages call so that each log entry names the V11Deducciones
        /// operation.
        /// </summary>
        private static string OPERACION_ACTUAL = "V11Deducciones";
        private static string SQL_SELECT_All = "SELECT * FROM V11Deducciones";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V11Deducciones WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM V11Deducciones WHERE Procedencia = @Procedencia";
        /// <summary>
        /// The UUIDRelacion argument binds to the IdGuidNomina column here, and a row is returned
        /// only when all three conditions match.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V11Deducciones  WHERE IdGuidNomina = @IdGuidNomina  and  UUID = @UUID  and  Procedencia = @Procedencia";

        private static string SQL_DELETE_All = "DELETE FROM V11Deducciones";
        private static string SQL_DELETE_WHERE = "DELETE FROM V11Deducciones WHERE UUID = @UUID ";
        private static string SQL_INSERT = "INSERT INTO V11Deducciones (IdGuidDeducciones,TotalGravado,TotalExento,IdGuidNomina,Procedencia,UUID) VALUES (@IdGuidDeducciones,@TotalGravado,@TotalExento,@IdGuidNomina,@Procedencia,@UUID); ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V11Deducciones WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V11Deducciones WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Rows are located by UUID alone, and every matching row receives the new totals,
        /// IdGuidNomina and Procedencia, while IdGuidDeducciones keeps its stored value.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE V11Deducciones SET TotalGravado = @TotalGravado, TotalExento = @TotalExento,  IdGuidNomina = @IdGuidNomina,Procedencia = @Procedencia  WHERE  UUID = @UUID";

        /// <summary>
        /// Injected connection used by findAll, findOne, findByUUIRelacionAndUUIDAndProcedencia and
        /// update, and closed in the finally block of every method, including those that never used
        /// it.
        /// </summary>
        private IDbConnection _Connection;

        private Configuracion _configuracion;

        /// <summary>
        /// Sqlite is only the starting value: the constructor always replaces it with the kind
        /// parsed from configuration, and that kind selects the provider for every new connection.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.Sqlite;

        public DeduccionesRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only Connection is checked, and configuracion is dereferenced below, so a null
            // configuracion throws NullReferenceException when GestorBd is read.
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");
            this._Connection = Connection;
            this._configuracion = configuracion;
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row in its own committed transaction and returns Execute's affected-row
        /// count, 1 for a successful insert. On an exception, the transaction is disposed without
        /// Commit, so the insert is rolled back, and 0 is returned after logging.
        /// </summary>
        public int add(Deducciones value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(
                                                       sql: SQL_INSERT,
                                                       param: value,
                                                       transaction: transaction);
                        transaction.Commit();
                    }
                }

                // Runs only after the using block has committed and disposed its connection, so a
                // failed insert never logs this message.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the shared injected connection, not the one this method used, which the
                // using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Does the same insert as add, but awaits the open and the execute, while BeginTransaction
        /// and Commit still run synchronously. Awaited exceptions land in the same catch blocks, so
        /// the task completes with 0 instead of faulting.
        /// </summary>
        public async Task<int> addAsync(Deducciones value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(
                                                                 sql: SQL_INSERT,
                                                                 param: value,
                                                                 transaction: transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Removes every row whose UUID equals instance exactly as given, with no
        /// ConvertToLower.UUID call as in findOne. For example, two matching rows give 2 and true;
        /// no match, or a logged exception, gives 0 and false.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The interpolated string is just SQL_DELETE_WHERE, with the UUID bound as
                        // a parameter rather than spliced into the text.
                        resultado = connection.Execute($"{SQL_DELETE_WHERE}",
                                                     new { UUID = instance },
                                                     transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
            return resultado >= 1;
        }

        /// <summary>
        /// Empties the whole table in one transaction. On a table that is already empty, Execute
        /// returns 0, so the result is false even though nothing failed.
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
                        resultado = connection.Execute(
                                                      sql: SQL_DELETE_All,
                                                      transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes all rows carrying the given Procedencia, whatever their UUID, and returns true
        /// when at least one row was removed.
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
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA,
                                                      new { Procedencia = procedencia },
                                                      transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
            return resultado >= 1;
        }

        /// <summary>
        /// Both UUID and Procedencia must match, so a row with the same UUID but another
        /// Procedencia survives.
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
                        // Both values are bound as given, without lowercasing, so they must match
                        // the stored text exactly.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                                                       new
                                                       {
                                                           UUID = instance,
                                                           Procedencia = procedencia
                                                       },
                                                       transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
            return resultado >= 1;
        }

        /// <summary>
        /// Queries on the injected connection with no transaction, and Dapper opens that connection
        /// for the call if it is closed. An empty table yields an empty list, while a logged
        /// exception leaves the result null.
        /// </summary>
        public IEnumerable<Deducciones> findAll()
        {
            IEnumerable<Deducciones> resultado = null;
            try
            {
                // ToList copies the rows into a list so the result no longer depends on the
                // connection that the finally block closes.
                resultado = _Connection.Query<Deducciones>(sql: SQL_SELECT_All).ToList();
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Unlike findAll, reads on a fresh connection inside a transaction. The Commit only ends
        /// that transaction, since nothing is written.
        /// </summary>
        public IEnumerable<Deducciones> findAllProcedencia(string procedencia)
        {
            IEnumerable<Deducciones> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList runs inside the using block so the rows stay available after the
                        // connection and transaction are disposed.
                        resultado = connection.Query<Deducciones>(sql: SQL_SELECT_WHERE_PROCEDENCIA,
                                                                 param: new { Procedencia = procedencia },
                                                                 transaction: transaction).ToList<Deducciones>();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Returns the single row linking a nomina (IdGuidNomina), a UUID and a Procedencia, or
        /// null when none matches or an error is logged.
        /// </summary>
        public Deducciones findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            Deducciones resultado = null;
            try
            {
                // Both identifiers pass through ConvertToLower.UUID before binding, so stored
                // values must match that form, while procedencia is bound unchanged.
                resultado = _Connection.Query<Deducciones>(sql: SQL_SELECT_WHERE_UUIDRelacion,
                                                          param: new
                                                          {
                                                              IdGuidNomina = ConvertToLower.UUID(UUIDRelacion),
                                                              UUID = ConvertToLower.UUID(UUID),
                                                              Procedencia = procedencia
                                                          })
                        .FirstOrDefault<Deducciones>();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Looks up by UUID after ConvertToLower.UUID. When several rows share that UUID,
        /// FirstOrDefault takes whichever the database returns first, since the query has no ORDER
        /// BY. Unlike the other reads, a successful lookup logs no debug message.
        /// </summary>
        public Deducciones findOne(string UUIDs)
        {
            Deducciones resultado = null;
            try
            {
                // A missing row gives null, which is also the result after any logged exception,
                // so a null return does not tell the caller which case occurred.
                resultado = _Connection.Query<Deducciones>(sql: SQL_SELECT_WHERE_UUIDs,
                                                           param: new
                                                           {
                                                               UUID = ConvertToLower.UUID(UUIDs)
                                                           }).FirstOrDefault<Deducciones>();
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Executes on the injected connection without a transaction, binding the properties of
        /// instance. Its UUID is used as stored on the entity, not lowercased.
        /// </summary>
        public bool update(Deducciones instance)
        {
            int resultado = 0;
            try
            {
                // Execute returns how many rows matched the UUID. For example, one match gives 1
                // and true; an unknown UUID gives 0 and false, the same result as a logged
                // exception.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
            return resultado >= 1;
        }
    }
}
