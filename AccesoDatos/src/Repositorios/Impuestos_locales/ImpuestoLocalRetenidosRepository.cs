/*
 * Reads and writes rows of the ImpuestosRetenidosLocales table, which holds retained local taxes
 * keyed by invoice UUID, origin (Procedencia) and tax. Most methods run fixed SQL strings with
 * Dapper; findAllProcedenciaFull builds a SqlKata query that joins the rows to their invoices.
 * Each public method opens its own connection from DBConnection.GetConnection, using the
 * configuration and database type set in the constructor, and runs one statement inside a
 * transaction. Errors never reach the caller: timeouts, SQL Server errors and any other exception
 * are logged through LoggerService, and the method returns its default result of 0, false or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common;
using Common.DataBases;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Execution;
using AccesoDatos.src.Contratos.Impuestos_locales;
using Common.Enum;

namespace AccesoDatos.src.Repositorios.Impuestos_locales
{
    public class ImpuestoLocalRetenidosRepository : IImpuestoLocalRetenidoRepository
    {
        //propiedades
        private IDbConnection _Connection;
        /// <summary>
        /// Passed with _TypeDB to DBConnection.GetConnection on every call, so each method builds a
        /// fresh connection from these settings rather than reusing one.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// The SqlServer default is always replaced in the constructor by the value parsed from the
        /// configuration. The value picks both the connection type and the SqlKata compiler in
        /// findAllProcedenciaFull.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        //operacion actual
        private static string OPERACION_ACTUAL = "ImpuestosRetenidosLocales";

        //querys
        //selects

        private static string SQL_SELECT_All = "SELECT * FROM ImpuestosRetenidosLocales";

        /// <summary>
        /// Matches every row of the invoice, one per tax and origin; findOne keeps only the first
        /// of them.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM ImpuestosRetenidosLocales WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM ImpuestosRetenidosLocales " +
                                                                         " WHERE UUID = @UUID AND Procedencia = @Procedencia";

        //deletes

        private static string SQL_DELETE_All = "DELETE FROM ImpuestosRetenidosLocales";

        /// <summary>
        /// Removes the invoice's rows for every origin and every tax, not just one entry.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM ImpuestosRetenidosLocales" + " WHERE UUID = @UUID ";

        /// <summary>
        /// Removes the rows of every invoice that came from this origin.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM ImpuestosRetenidosLocales" + " WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// The narrowest delete: rows of the same invoice under other origins are kept.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM ImpuestosRetenidosLocales" + " WHERE UUID = @UUID AND Procedencia = @Procedencia ";



        //inserts
        private static string SQL_INSERT = "INSERT INTO ImpuestosRetenidosLocales (Impuesto,Tasa,Importe,IdGuidImpuestoLocal,Procedencia,UUID) " +
                                                 "VALUES (@Impuesto,@Tasa,@Importe,@IdGuidImpuestoLocal,@Procedencia,@UUID); ";
       

        //updates
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE ImpuestosRetenidosLocales SET " +
                                                               "Impuesto = @Impuesto, Tasa = @Tasa, " +
                                                               " Importe = @Importe, " +
                                                               " IdGuidImpuestoLocal = @IdGuidImpuestoLocal, " +
                                                               " Procedencia = @Procedencia " +
                                                               " WHERE  UUID = @UUID AND IdGuidImpuestoLocal = @IdGuidImpuestoLocal AND Procedencia = @Procedencia AND Impuesto = @Impuesto";



        //fin querys

        public ImpuestoLocalRetenidosRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {

            // Only the connection is checked here; configuracion must be non-null with Server set,
            // because GestorBd is read from it below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            // Stored but not used to run statements; each method only calls Close on it in its
            // finally block.
            this._Connection = Connection;
            _configuracion = configuracion;
            // The parsed engine type decides which provider DBConnection returns and which SQL
            // dialect SqlKata emits, so it must match the configured server.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Dapper binds each @ parameter of SQL_INSERT from the same-named property of value.
        /// Returns the affected row count: 1 for a normal insert, and 0 when an exception was
        /// logged.
        /// </summary>
        public int add(ImpuestosRetenidosLocales value)
        {
            int resultado = 0;

            try
            {
                // A new connection per call; the using disposes it even when Execute throws.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The connection must be open before BeginTransaction, which fails on a closed
                    // connection.
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // If Execute throws, Commit is skipped and disposing the transaction rolls
                        // it back, so no row is kept.
                        resultado = connection.Execute(sql: ImpuestoLocalRetenidosRepository.SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after a successful commit, so the debug entry marks a stored row.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // Timeouts are caught first so they get their own message; the later blocks only
                // see other errors.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only the System.Data.SqlClient provider throws this type; errors from another
                // configured engine fall through to the general block below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                // The exception is swallowed, resultado stays 0, and the caller cannot see the
                // cause except in the log.
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the connection given to the constructor, not the one used above, which
                // the using already disposed. Runs after both success and logged failure.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Same binding, transaction and result as add. Only the open and the execute are awaited;
        /// BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(ImpuestosRetenidosLocales value)
        {
            int resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Awaited inside the using so the transaction is still alive when the
                        // insert finishes.
                        resultado = await connection.ExecuteAsync(sql: ImpuestoLocalRetenidosRepository.SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Logged only after the awaited insert has been committed.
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }


        /// <summary>
        /// instance is the invoice UUID, matched exactly as passed; unlike findOne, it is not
        /// lowercased. For example, an invoice with two stored taxes makes Execute return 2 and the
        /// method true. A UUID with no rows, or a logged exception, leaves 0 and gives false, so
        /// false does not tell the two apart.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The @ prefix is C#'s verbatim identifier syntax, so the anonymous
                        // property is named UUID and binds to @UUID in the SQL.
                        resultado = connection.Execute(sql: ImpuestoLocalRetenidosRepository.SQL_DELETE_WHERE,
                                                       param: new
                                                       {
                                                           @UUID = instance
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return (resultado >= 1) ? true : false; ;
        }

        /// <summary>
        /// The statement has no WHERE, so it empties the table for every invoice and origin. On an
        /// already empty table Execute returns 0 and the method returns false, although nothing
        /// failed.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // No parameters are passed because the statement has none to bind.
                        resultado = connection.Execute(sql: ImpuestoLocalRetenidosRepository.SQL_DELETE_All,
                                                       param: null,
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return (resultado >= 1) ? true : false; ;
        }

        /// <summary>
        /// Deletes every row for one origin. Timeout, SQL and any other exceptions are logged, and
        /// the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Only the origin is bound, so every invoice's rows for that origin go in
                        // one statement.
                        resultado = connection.Execute(sql: ImpuestoLocalRetenidosRepository.SQL_DELETE_WHERE_PROCEDENCIA,
                                                       param: new
                                                       {
                                                           @Procedencia = procedencia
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // For example, an origin with four rows makes Execute return 4 and gives true; an
            // origin with no rows gives false.
            return (resultado >= 1) ? true : false; ;
        }

        /// <summary>
        /// Deletes rows matching both the invoice UUID and the origin. Timeout, SQL and any other
        /// exceptions are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both values are bound; a row is removed only when its UUID and its
                        // Procedencia both match.
                        resultado = connection.Execute(sql: ImpuestoLocalRetenidosRepository.SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                                                       param: new
                                                       {
                                                           @UUID = instance,
                                                           @Procedencia = procedencia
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return (resultado >= 1) ? true : false; ;
        }

        /// <summary>
        /// Returns every row as a list: empty when the table has no rows, and null when an
        /// exception was logged, so callers must handle both.
        /// </summary>
        public IEnumerable<ImpuestosRetenidosLocales> findAll()
        {
            IEnumerable<ImpuestosRetenidosLocales> resultado = null;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows into memory while the connection and transaction
                        // are still open, before both are disposed.
                        resultado = connection.Query<ImpuestosRetenidosLocales>(sql: ImpuestoLocalRetenidosRepository.SQL_SELECT_All,
                                                                          param: null,
                                                                          transaction: transaction).ToList();
                        // Commit ends the read-only transaction before the using disposes it.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Lists the taxes for one origin, joined to their invoices.
        /// JoinUtil.joinUUIDCFDISATOrCFDILocal builds the join from the search parameters and the
        /// origin, in the order orderBy gives.
        /// </summary>
        public IEnumerable<ImpuestosRetenidosLocales> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            // Stays null if the query fails; the exception is logged, not thrown.
            IEnumerable<ImpuestosRetenidosLocales> resultado = null;

            try
            { 

                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                   {
                    // The factory pairs the connection with the compiler for _TypeDB, so the
                    // builder emits that engine's SQL. The 30 is the factory's default timeout.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB( _TypeDB ), 30);


                    // The alias equals the table name, so the join helper and the Where below can
                    // qualify columns as ImpuestosRetenidosLocales.Column.
                    var query = db.Query("ImpuestosRetenidosLocales as ImpuestosRetenidosLocales");
                    // The helper gets the table name, origin and sort direction, and returns the
                    // query it built; the local variable is replaced with that result.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, 
                                                                procedencia, "ImpuestosRetenidosLocales", orderBy);
                    // Qualified with the alias so the filter applies to this table's column even
                    // after the join.
                    query = query.Where("ImpuestosRetenidosLocales.Procedencia", procedencia);


                    //se ejecuta el query
                    connection.Open();
                    // The query is built above on a closed connection; SqlKata only compiles and
                    // runs the SQL in Get, which needs the connection opened just before this
                    // line.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Runs the compiled query in this transaction with its own timeout, which
                        // replaces the factory's 30 for this call. The transaction is never
                        // committed, so disposing it rolls it back; the query only reads.
                        resultado = query.Get<ImpuestosRetenidosLocales>(transaction: transaction,
                                                timeout: 100000000);
                    }
                  }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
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
                // Unlike the other methods, this finally only logs; the using disposes the
                // connection that was used.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// The UUID goes through ConvertToLower.UUID before matching. Returns the first matching
        /// row, or null when there is none or an exception was logged. The SQL has no ORDER BY, so
        /// when an invoice has several taxes the engine decides which row comes first.
        /// </summary>
        public ImpuestosRetenidosLocales findOne(string UUIDs)
        {
            ImpuestosRetenidosLocales resultado = null;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault runs while the connection is open, so the row is read
                        // before the transaction commits.
                        resultado = connection.Query<ImpuestosRetenidosLocales>(sql: ImpuestoLocalRetenidosRepository.SQL_SELECT_WHERE_UUIDs,
                                                                          param: new
                                                                          {
                                                                              @UUID = ConvertToLower.UUID(UUIDs)
                                                                          },
                                                                          transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                // This method writes no success debug entry; only errors and the close message are
                // logged.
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
                this._Connection.Close();
                // This overload of CONEXION_CLOSE takes the operation name, as in update.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Overwrites Tasa and Importe on the row with the entity's UUID, IdGuidImpuestoLocal,
        /// Procedencia and Impuesto; the invoice's other local taxes and origins keep their values.
        /// </summary>
        public bool update(ImpuestosRetenidosLocales instance)
        {
            int resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Every parameter is bound from instance's same-named properties. If no
                        // row matches all four keys, Execute returns 0 and nothing is inserted in
                        // its place. Two rows sharing the same keys would both be updated, so the
                        // count would be 2.
                        resultado = connection.Execute(sql: ImpuestoLocalRetenidosRepository.SQL_UPDATE_SET_UUIDs,
                                                       param: instance,
                                                       transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // True when at least one row was updated; false for no match or a logged exception.
            return (resultado >= 1) ? true : false;
        }
    }
}
