/*
 * Reads and writes rows of the CFDIRelacionados table, using Dapper for the fixed SQL statements
 * below and SqlKata for the two joined searches. Most methods create a fresh DbConnection from
 * DBConnection.GetConnection with the stored configuration and database type. They run their
 * statement inside a transaction, commit, and let the using blocks dispose both. The delete and
 * update methods instead run on the connection passed to the constructor. Every method catches all
 * exceptions, logs them and returns 0, false or null, so callers learn of a failure only through
 * the return value; each finally block closes the injected connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Contratos.CRUD.Update;
using Common.src.Entidades;
using Common.src.DataBase.SqlKataUtil;
using Dapper;
using SqlKata;
using SqlKata.Execution;
using Common.src.Utilerias.Consultas;
using Common.src.Model.Parametros;
using Common.Enum;

namespace AccesoDatos.Repositorios
{
    /// <summary>
    /// Holds one injected connection plus the configuration and database type needed to build a new
    /// connection on each call.
    /// </summary>
    public class CFDIRelacionadosRepository : Contratos.ICFDIRelacionadosRepository
    {
        #region "PROPIEDADES"
        
        /// <summary>
        /// Operation name passed to every Messages builder, so that log lines from this repository
        /// can be told apart.
        /// </summary>
        private static readonly string OPERACION_ACTUAL = "CFDIRelacionados";


        /// <summary>
        /// Unfiltered read used by findAll.
        /// </summary>
        private static readonly string SQL_SELECT_All = @"Select * From CFDIRelacionados";

        /// <summary>
        /// Exact match on UUID, used by findOne; the value is bound as given, with no conversion.
        /// </summary>
        private static readonly string SQL_SELECT_WHERE_UUIDs = @"SELECT * FROM CFDIRelacionados WHERE UUID = @UUID";

        private static readonly string SQL_SELECT_WHERE_PROCEDENCIA = @"SELECT * FROM CFDIRelacionados WHERE Procedencia = @Procedencia";

        /// <summary>
        /// Used only by findAnByUUIDAndProcedencia, which passes the UUID through
        /// ConvertToLower.UUID before binding it.
        /// </summary>
        private static readonly string SQL_SELECT_WHERE_UUIDAndProcedencia = @"SELECT * FROM CFDIRelacionados " +
        " WHERE UUID = @UUID AND Procedencia = @Procedencia";

        /// <summary>
        /// There is no WHERE clause, so this removes every row in the table.
        /// </summary>
        private static readonly string SQL_DELETE_All = @"DELETE"+
                                                      " FROM CFDIRelacionados";

        /// <summary>
        /// Removes every row with the given UUID, whatever its Procedencia; used by delete.
        /// </summary>
        private static readonly string SQL_DELETE_WHERE = @"DELETE" +
                                                          " FROM CFDIRelacionados" +
                                                          " WHERE UUID = @UUID ";

        /// <summary>
        /// Both conditions must hold, so a row with the same UUID but another Procedencia is kept.
        /// </summary>
        private static readonly string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = @"DELETE" +
                                                          " FROM CFDIRelacionados" +
                                                          " WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Removes every row of one Procedencia, whatever its UUID; used by deleteWhereProcedencia.
        /// </summary>
        private static readonly string SQL_DELETE_WHERE_PROCEDENCIA = @"DELETE" +
                                                          " FROM CFDIRelacionados" +
                                                          " WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// The parameter names match the CFDIRelacionados properties, so Dapper binds them straight
        /// from the entity passed to add or addAsync. These five names must stay in step with the
        /// entity's property names.
        /// </summary>
        private static readonly string SQL_INSERT = @"INSERT INTO CFDIRelacionados" +
        " (IdGuidRelacionados,TipoRelacion,IdGuidComprobante,Procedencia,UUID)" +
        " VALUES (@IdGuidRelacionados,@TipoRelacion,@IdGuidComprobante,@Procedencia,@UUID);";

        /// <summary>
        /// UUID is the key: every other column is overwritten from the entity, and every row that
        /// shares the UUID is updated. The interpolation markers hold no placeholders, so the text
        /// is a constant.
        /// </summary>
        private static readonly string SQL_UPDATE_SET_UUIDs = $@"UPDATE CFDIRelacionados SET" +
           " IdGuidRelacionados = @IdGuidRelacionados," +
           " TipoRelacion = @TipoRelacion," +
           " IdGuidComprobante = @IdGuidComprobante," +
           " Procedencia = @Procedencia" +
           $" WHERE" +
           " UUID = @UUID";

        /// <summary>
        /// Injected connection: delete and update execute on it, every finally block closes it, and
        /// Dispose releases it.
        /// </summary>
        private IDbConnection                          _Connection;
        /// <summary>
        /// Configuration handed to DBConnection.GetConnection to build a new connection on each
        /// call.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// The constructor replaces this Sqlite default with the value parsed from the configured
        /// database manager. That value selects both the connection kind and the SqlKata compiler.
        /// </summary>
        private TypeDB                                 _TypeDB = TypeDB.Sqlite;
        #endregion

        #region "CONSTRUCTOR"

        /// <summary>
        /// Only the connection is checked for null. configuracion.Server is read at once, so a null
        /// configuration or server fails here with a NullReferenceException.
        /// </summary>
        public CFDIRelacionadosRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #endregion

        #region "METODOS CRUD"

        /// <summary>
        /// Returns the row count reported by the INSERT, normally 1. After any caught and logged
        /// exception it returns 0, so a duplicate key or other database error is never thrown to
        /// the caller.
        /// </summary>
        public int add(CFDIRelacionados value)
        {
            int resultado = 0;
            try
            {
                // A new connection is made for each call and disposed by this using block; the
                // nested using disposes the transaction before the connection.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The transaction is handed to Execute explicitly, because ADO.NET commands
                    // are not enlisted in a pending transaction automatically.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // If Execute throws, Commit is skipped and disposing the uncommitted
                        // transaction rolls it back before the catch logs the error.
                        transaction.Commit();
                    }
                }

                //Logging
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only System.Data.SqlClient exceptions land here; errors from other providers,
                // such as a Sqlite connection, fall through to the general catch below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                // Catches everything not caught above, so no exception leaves the method and the
                // caller only sees the default result.
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected connection, not the one used above, which the using block
                // has already disposed.
                _Connection.Close();

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            // Stays 0 when an exception was logged before Execute returned.
            return resultado;
        }

        /// <summary>
        /// Opens and executes asynchronously, but BeginTransaction and Commit still run
        /// synchronously. Returns the same counts as add, with 0 after a logged error.
        /// </summary>
        public async Task<int> addAsync(CFDIRelacionados value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                //Logging
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Returns true only when at least one row was deleted. On an empty table the DELETE
        /// affects 0 rows and the method returns false, the same value returned after a logged
        /// error.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                //Logging
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
            // Example: a table holding 3 rows gives resultado 3 and the result true.
            return resultado >= 1;
        }

        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                // Runs on the injected connection with no transaction. Dapper opens a closed
                // connection for the call and closes it again, and the finally block closes it in
                // any case.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });

                //Logging
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Returns every row as a list, an empty list for an empty table, or null when an exception
        /// was logged. Callers must therefore check for null and for empty separately.
        /// </summary>
        public IEnumerable<CFDIRelacionados> findAll()
        {
            IEnumerable<CFDIRelacionados> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows while the connection and the transaction are still
                        // open.
                        resultado = connection.Query<CFDIRelacionados>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }

                //Logging
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Returns the first row matching both values, or null when none matches or an error was
        /// logged. With no ORDER BY, the database decides which duplicate comes first.
        /// </summary>
        public CFDIRelacionados findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            CFDIRelacionados resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID passes through ConvertToLower.UUID before binding, so stored
                        // UUIDs must have the form that helper produces for the lookup to match.
                        resultado = connection.Query<CFDIRelacionados>(SQL_SELECT_WHERE_UUIDAndProcedencia, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                //Logging
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Looks the row up by UUID as given, with no conversion. Returns null on no match or after
        /// a logged error, and only the first row when several share the UUID.
        /// </summary>
        public CFDIRelacionados findOne(string UUIDs)
        {
            CFDIRelacionados resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault keeps only the first row read and gives null on an empty
                        // result.
                        resultado = connection.Query<CFDIRelacionados>(SQL_SELECT_WHERE_UUIDs, new { UUID = UUIDs }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                    
                }
                //Logging
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Returns true when at least one row with the entity's UUID was updated. An unknown UUID
        /// updates 0 rows and gives false.
        /// </summary>
        public bool update(CFDIRelacionados instance)
        {
            int resultado = 0;
            try
            {
                // Runs on the injected connection without a transaction. All five entity
                // properties are bound, including UUID, which is used for the WHERE clause.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
              
                //Logging
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            // Example: two rows sharing the UUID give resultado 2 and the result true.
            return resultado >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID is bound as given here, unlike in findAnByUUIDAndProcedencia.
                        // Example: with rows (A, X) and (A, Y), the call with A and X removes only
                        // the first, so resultado is 1 and the result true.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                //Logging
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Releases the injected connection; the connections made inside each method are already
        /// disposed by their using blocks. Afterwards _Connection is null while every finally block
        /// still calls Close on it, so the instance must not be used again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Follows the standard dispose pattern: managed resources are released only when disposing
        /// is true, and a derived class can override this to release its own.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    // Setting the field to null makes a second Dispose call do nothing.
                    _Connection = null;
                }
            }
        }

        /// <summary>
        /// As deleteWhereUUIDAndProcedencia does, this also logs errors other than timeout and SQL
        /// errors, and returns false.
        /// </summary>
        public  bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Example: three rows with this Procedencia give resultado 3 and the
                        // result true; no matching rows give false.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                //Logging
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Works like findAll but filtered by Procedencia: returns a list, possibly empty, or null
        /// after a logged error.
        /// </summary>
        public  IEnumerable<CFDIRelacionados> findAllProcedencia(string procedencia)
        {
            IEnumerable<CFDIRelacionados> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads the rows before the transaction commits and the connection
                        // is disposed.
                        resultado = connection.Query<CFDIRelacionados>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                //Logging
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Builds a SqlKata query whose joins and ordering come from JoinUtil, then limits it to
        /// one Procedencia. orderBy defaults to ASC and is passed on unchanged; the method returns
        /// null after a logged error.
        /// </summary>
        public IEnumerable<CFDIRelacionados> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<CFDIRelacionados> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler is picked from _TypeDB so the generated SQL matches that
                    // database's dialect; 30 is the command timeout in seconds.
                    QueryFactory query = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);

                    // The table is aliased to its own name so that the filter below can qualify
                    // its column as CFDIRelacionados.Procedencia.
                    Query cFDIRelacionadosQuery = query.Query($"CFDIRelacionados as CFDIRelacionados");

                    // JoinUtil receives the query, search parameters, procedencia, table name and
                    // order, and its returned query replaces the local one. Later steps must build
                    // on that returned query.
                    cFDIRelacionadosQuery = JoinUtil.joinUUIDCFDISATOrCFDILocal(cFDIRelacionadosQuery, parametrosBusquedaSQL,procedencia,  "CFDIRelacionados", orderBy);
                    
                    // The column is qualified so the filter always refers to this table's
                    // Procedencia column, even after joins.
                    cFDIRelacionadosQuery = cFDIRelacionadosQuery.Where("CFDIRelacionados.Procedencia", procedencia);
                       

                    // The steps above only build the query; the database is first touched when the
                    // connection opens and Get runs.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Get compiles the query with the chosen compiler and executes it inside
                        // the transaction before Commit.
                        resultado = cFDIRelacionadosQuery.Get<CFDIRelacionados>(transaction);
                        transaction.Commit();
                    }
                }

                //Logging
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
        /// Works like findAllProcedenciaFull without the Procedencia filter; joinUUIDCFDITodos
        /// supplies the joins and ordering. Returns null after a logged error.
        /// </summary>
        public   IEnumerable<CFDIRelacionados> findAllFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<CFDIRelacionados> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    QueryFactory query = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);

                    Query cFDIRelacionadosQuery = query.Query($"CFDIRelacionados as CFDIRelacionados");

                    // Only the query returned by JoinUtil is executed, so any filter or paging
                    // must be applied there.
                    cFDIRelacionadosQuery = JoinUtil.joinUUIDCFDITodos(cFDIRelacionadosQuery, parametrosBusquedaSQL,  "CFDIRelacionados", orderBy);                    

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Executes inside the transaction, which is committed right after the rows
                        // are returned.
                        resultado = cFDIRelacionadosQuery.Get<CFDIRelacionados>(transaction);
                        transaction.Commit();
                    }
               
                }

                //Logging
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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

        #endregion
    }
}
