/*
 * Stores and reads local tax records in the ImpuestosLocales table using Dapper, on a database
 * type picked from configuration. The constructor keeps an injected connection and parses the
 * configured database manager into _TypeDB. Most methods open a fresh connection from
 * DBConnection.GetConnection with that type, run one statement inside a transaction and commit it.
 * Every method catches timeout, SQL and general exceptions, logs them and returns 0, false or null
 * instead of throwing, so a failure reaches the caller only as that value. Rows are found by UUID,
 * and several operations also narrow the match by Procedencia.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SqlKata.Execution;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Impuestos_locales;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Common.src.Model.Parametros;
using Common.src.Model.Configuraciones;
using Common.src.DataBase;
using Common.DataBases;
using Common.Enum;
using Dapper;
using Common.Loggin;
using System.Data.SqlClient;

namespace AccesoDatos.src.Repositorios.Impuestos_locales
{
    public class ImpuestoLocalRepository : IImpuestosLocalRepository
    {
        /// <summary>
        /// Label passed to every Messages log call, so that log entries from these methods name
        /// this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "ImpuestosLocales";


        /// <summary>
        /// Reads the whole table with no filter; findAll uses it.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM ImpuestosLocales";

        /// <summary>
        /// findOne uses this filter, always binding a UUID that has been lowercased first.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM ImpuestosLocales WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM ImpuestosLocales " +
                                                           " WHERE UUID = @UUID" +
                                                          " AND Procedencia = @Procedencia";


        /// <summary>
        /// Has no WHERE clause, so it removes every row in the table; deleteAll uses it.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM ImpuestosLocales";

        /// <summary>
        /// delete uses this filter on UUID alone, so it removes the row for every Procedencia that
        /// shares that UUID.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE " +
                                                 "FROM ImpuestosLocales " +
                                                 "WHERE UUID = @UUID ";

        /// <summary>
        /// Removes every row of one origin, whatever its UUID.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE " +
                                                         "FROM ImpuestosLocales " +
                                                         "WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE " +
                                                                  "FROM ImpuestosLocales " +
                                                                  "WHERE UUID = @UUID "+
                                                                  "AND Procedencia = @Procedencia ";

        private static string SQL_INSERT = "INSERT INTO ImpuestosLocales " +
                                           "(IdGuidImpuestoLocal,Version,TotalImpuestosTrasladados,TotalImmpuestosRetenidos," +
                                            "IdGuidComprobante,Procedencia,UUID) " +
                                    "VALUES (@IdGuidImpuestoLocal,@Version,@TotalImpuestosTrasladados,"+
                                            "@TotalImmpuestosRetenidos,@IdGuidComprobante,"+
                                            "@Procedencia,@UUID); ";


        /// <summary>
        /// UUID appears only in the WHERE clause, so it never changes. Procedencia is set to the
        /// same value it was matched on, so it stays the same as well.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE ImpuestosLocales SET " +
                                           "IdGuidImpuestoLocal = @IdGuidImpuestoLocal, " +
                                           "Version = @Version, " +
                                           " TotalImpuestosTrasladados = @TotalImpuestosTrasladados, " +
                                           " TotalImmpuestosRetenidos = @TotalImmpuestosRetenidos, " +
                                           " IdGuidComprobante = @IdGuidComprobante, " +
                                           " Procedencia = @Procedencia" +

                                           " WHERE " +
                                           " UUID = @UUID AND Procedencia = @Procedencia";



        /// <summary>
        /// Injected connection that must not be null. delete runs its statement on it, and every
        /// finally block closes it.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Handed to DBConnection.GetConnection each time a method opens its own connection.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// The Sqlite default is replaced in the constructor by the configured manager.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;
        public ImpuestoLocalRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here. A null configuracion fails at the parse below
            // with a NullReferenceException instead.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");


            _Connection = Connection;
            _configuracion = configuracion;
            // This one value picks both the connection type the methods open and the SqlKata
            // compiler that findAllProcedenciaFull uses.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        public int add(ImpuestosLocales value)
        {
            // Holds the affected-row count from Execute: normally 1 after a committed insert, and
            // 0 if an exception was logged.
            int r = 0;
            try
            {
                using (var _conecction = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The connection has to be open before BeginTransaction can start a
                    // transaction on it.
                    _conecction.Open();
                    using (var _transaction = _conecction.BeginTransaction())
                    {
                        r = _conecction.Execute(SQL_INSERT, value, transaction: _transaction);
                        // If Execute throws, Commit is skipped and disposing the uncommitted
                        // transaction rolls it back, so no partial insert stays behind.
                        _transaction.Commit();
                    }
                }
                // Runs only after a commit; an exception jumps straight to the matching catch
                // block.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on success and on failure alike, after the using block has already disposed
                // the connection it opened.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return r;
        }

        public async System.Threading.Tasks.Task<int> addAsync(ImpuestosLocales value)
        {
            // Same flow as add, but the open and the insert are awaited. BeginTransaction and
            // Commit stay synchronous.
            int resultado = 0;
            try
            {
                using (var _conecction = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await _conecction.OpenAsync();
                    using (var _transaction = _conecction.BeginTransaction())
                    {
                       // Returns 0 through resultado when any exception is caught, the same value
                       // a caller would get if nothing was inserted.
                       resultado = await _conecction.ExecuteAsync(SQL_INSERT, value, transaction: _transaction);
                       _transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        public bool delete(string instance)
        {
            // Unlike the other methods, this one uses the injected _Connection with no
            // transaction. Dapper opens a closed connection for the call and closes it again.
            int r = 0;
            try
            {
                // The UUID is bound as given, not lowercased the way findOne does it, so the case
                // has to match what is stored.
                r = _Connection.Execute(SQL_DELETE_WHERE, new {UUID = instance});
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // True when at least one row was removed. A UUID with no rows and a logged failure
            // both give false.
            return r >= 1;
        }

        public bool deleteAll()
        {
            int r = 0;
            try
            {
                using (var _conecction = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _conecction.Open();
                    using (var _transaction = _conecction.BeginTransaction())
                    {
                        // The count is the number of rows removed, so an empty table gives 0, and
                        // deleteAll then returns false even though nothing failed.
                        r = _conecction.Execute(SQL_DELETE_All, transaction: _transaction);
                        _transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return r>=1;
        }

        /// <summary>
        /// Catches TimeoutException, SqlException and any other exception, logs it and returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Starts at 0, so a caught exception leads to the false result described in the
            // summary.
            int r = 0;
            try
            {
                using (var _conecction = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _conecction.Open();
                    using (var _transaction = _conecction.BeginTransaction())
                    {
                        // Every row of the given origin is removed in one statement. The count is
                        // how many rows went.
                        r = _conecction.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new {Procedencia = procedencia},
                            transaction: _transaction);
                        _transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return r >= 1;
        }

        /// <summary>
        /// Deletes only rows that match both UUID and Procedencia. Timeout, SQL and any other errors
        /// are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            // Stays 0 unless the delete runs; two matching rows give 2, which still returns true.
            int r = 0;
            try
            {
                using (var _conecction = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _conecction.Open();
                    using (var _transaction = _conecction.BeginTransaction())
                    {
                        // Both values are bound by name into one anonymous object, so the order of
                        // the arguments in the call does not matter.
                        r = _conecction.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia },
                            transaction: _transaction);
                        _transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL ));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return r >= 1;
        }

        public IEnumerable<ImpuestosLocales> findAll()
        {
            // Stays null when an exception is caught, while an empty table gives an empty list.
            // Callers can use this to tell the two cases apart.
            IEnumerable<ImpuestosLocales> resultado = null;
            try
            {
                using (var _conecction = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _conecction.Open();
                    using (var _transaction = _conecction.BeginTransaction())
                    {
                        // ToList reads every row while the connection and transaction are still
                        // open. A lazy sequence would be read after the using block had disposed
                        // the connection.
                        resultado = _conecction.Query<ImpuestosLocales>(SQL_SELECT_All, transaction: _transaction).ToList();
                        _transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado; 
        }

        public ImpuestosLocales findOne(string UUIDs)
        {
            // Stays null both when no row matches and when an exception is logged.
            ImpuestosLocales _impuestoLocal = null;
            try
            {
                using (var _conecction = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _conecction.Open();
                    using (var _transaction = _conecction.BeginTransaction())
                    {
                        // The UUID is lowercased first, so a row matches only if its stored value
                        // equals that lowercased form. FirstOrDefault returns the first of several
                        // rows sharing a UUID, or null if none match.
                        _impuestoLocal = _conecction.Query<ImpuestosLocales>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction: _transaction).FirstOrDefault();
                        _transaction.Commit();
                    }
                }
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return _impuestoLocal;
        }

        /// <summary>
        /// The row is matched by UUID and Procedencia, so the invoice's rows of other origins keep
        /// their values; every other column is overwritten from instance, including
        /// IdGuidImpuestoLocal. It returns true when at least one row changed.
        /// </summary>
        public bool update(ImpuestosLocales instance)
        {
            // Counts the rows the UPDATE touched. With the UUID and Procedencia filter that is
            // normally 0 or 1.
            int resultado = 0;
            try
            {
                using (var _conecction = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    _conecction.Open();
                    using (var _transaction = _conecction.BeginTransaction())
                    {
                       // Dapper reads every parameter from instance, so its UUID and Procedencia
                       // choose the row and its other properties supply the new values.
                       resultado = _conecction.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction: _transaction);
                        _transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >=1;
        }

        /// <summary>
        /// Builds the query with SqlKata instead of a fixed SQL string, so the joined filters in
        /// parametrosBusquedaSQL can shape it. The join helper receives the orderBy argument.
        /// </summary>
        public IEnumerable<ImpuestosLocales> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            // Stays null if building or running the query throws.
            IEnumerable<ImpuestosLocales> resultado = null;
            try
            {
                using (var _connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler matches _TypeDB, so SqlKata writes the SQL in the dialect of
                    // the connection it runs on.
                    var db = new QueryFactory(_connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB));
                    db.QueryTimeout = 30; //30 segundos de tiempo de espera
                    // The alias lets qualified names such as ImpuestosLocales.Procedencia, used
                    // below and passed to the join helper as the table name, resolve.
                    var consulta = db.Query("ImpuestosLocales as ImpuestosLocales");
                    // Gets the query, the search parameters, the origin, the table alias and the
                    // sort direction, and returns the query with the joins added. Its result
                    // replaces consulta.
                    consulta = JoinUtil.joinUUIDCFDISATOrCFDILocal(consulta, parametrosBusquedaSQL, procedencia, "ImpuestosLocales", orderBy);
                    // The origin filter is added after the join helper has run, so it sits
                    // alongside whatever conditions the helper built.
                    consulta = consulta.Where("ImpuestosLocales.Procedencia", procedencia);

                    // Building the query does not touch the database, so the connection is opened
                    // only now, right before the transaction needs it.
                    _connection.Open();

                    using (var transaction = _connection.BeginTransaction())
                    {
                        // Get runs the compiled query on the open connection inside this
                        // transaction and maps each row to ImpuestosLocales.
                        resultado = consulta.Get<ImpuestosLocales>(transaction, 100000000);
                    }

                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                // Unlike the other methods, this finally block only logs. The using block has
                // already disposed the connection it opened.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

    }
}
