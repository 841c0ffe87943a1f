/*
 * Reads and writes rows of the V12Percepcion table, each row holding a perception type, key,
 * concept, taxed and exempt amounts, a procedencia tag, two Guid identifiers and a UUID. Plain
 * inserts, deletes and lookups run fixed SQL through Dapper, while the two "Full" searches build
 * their query with SqlKata and a join supplied by JoinUtil. Most methods open a fresh connection
 * from DBConnection.GetConnection, using the configuration and engine type fixed in the
 * constructor, and work inside a transaction they commit. delete, findOne and update use the
 * injected connection instead. Errors are logged through LoggerService and come back as 0, false
 * or null rather than being thrown, except in findAnyByUUIRelacionAndUUIDAndProcedencia.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Common;
using AccesoDatos.Utilerias;
using Common.Loggin;
using Common.src.DataBase;
using SqlKata;
using SqlKata.Execution;
using Common.src.Model.Parametros;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Consultas;
using Common.src.Utilerias;
using Common.src.Enum;
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina;
namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Representa el repositorio de <see cref="Entities.Nomina.Nomina12.Percepcion"/>
    /// </summary>
    public class PercepcionRepository :
        IPercepcionRepository,
        ICRUD_CFDI<Entities.Nomina.Nomina12.Percepcion>,
        ICRUD<Entities.Nomina.Nomina12.Percepcion>,
        IFindListUUIDRelacionAndProcedencia<Entities.Nomina.Nomina12.Percepcion>,
        IFindListProcedencia<Entities.Nomina.Nomina12.Percepcion>,
        IAddAsync<Entities.Nomina.Nomina12.Percepcion>
    {
        /// <summary>
        /// Injected connection. delete, findOne and update run their SQL on it. The finally block
        /// of every method except the two SqlKata searches calls Close on it, whichever connection
        /// that method actually used.
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// Handed to DBConnection.GetConnection on every call that needs a fresh connection. Its
        /// Server.GestorBd value also decides the engine type in the constructor.
        /// </summary>
        private Configuracion _configuracion;


        /// <summary>
        /// Engine type. It picks the connection kind in GetConnection and the SqlKata compiler in
        /// the "Full" searches. The constructor always overwrites this initializer with the parsed
        /// configuration value.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.Oracle;

        #region Constructotes # 1
        /// <param name="configuracion">Valor de <see cref="Configuracion"/>  </param>
        public PercepcionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked. configuracion is dereferenced a few lines below, so
            // a null configuracion fails there with a NullReferenceException rather than this
            // ArgumentNullException.
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            // The engine name in the configuration is parsed once here. Every later connection and
            // SQL compiler choice in this class follows from this value.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion

        #region Variables Estaticas
        /// <summary>
        /// Label passed to each Messages builder, so log entries from this class name the
        /// V12Percepcion operation.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12Percepcion";

        private static string SQL_SELECT_All = @"Select * From V12Percepcion";

        /// <summary>
        /// Exact match on UUID. findOne passes its argument through ConvertToLower.UUID before
        /// binding it, so a match depends on how the stored value is cased.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = @"SELECT * FROM V12Percepcion WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = @"SELECT * FROM V12Percepcion WHERE Procedencia = @Procedencia";

        /// <summary>
        /// All three conditions must hold. The UUIDRelacion argument of
        /// findAnyByUUIRelacionAndUUIDAndProcedencia is bound to the IdGuidPercepciones column.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = @"SELECT * FROM V12Percepcion " +
                                                                         " WHERE IdGuidPercepciones = @IdGuidPercepciones " +
                                                                         " and  UUID = @UUID " +
                                                                         " and  Procedencia = @Procedencia";

        /// <summary>
        /// No WHERE clause, so every row is removed regardless of procedencia or UUID.
        /// </summary>
        private static string SQL_DELETE_All = @"DELETE FROM V12Percepcion";

        private static string SQL_DELETE_WHERE = @"DELETE FROM V12Percepcion WHERE UUID = @UUID ";

        /// <summary>
        /// Removes every row sharing the procedencia, across all UUIDs.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = @"DELETE FROM V12Percepcion WHERE " +
                                                                  @" Procedencia = @Procedencia ";

        /// <summary>
        /// Narrower than the procedencia-only delete: a row is removed only when both its UUID and
        /// its procedencia match.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = @"DELETE FROM V12Percepcion WHERE UUID = @UUID " +
                                                            @"AND Procedencia = @Procedencia ";


        private static string SQL_INSERT = @"INSERT INTO V12Percepcion (TipoPercepcion,Clave,Concepto,ImporteGravado,ImporteExento,Procedencia, IdGuidPercepcion,IdGuidPercepciones,UUID) " +
                                                @"VALUES (@TipoPercepcion,@Clave,@Concepto,@ImporteGravado,@ImporteExento,@Procedencia, @IdGuidPercepcion,@IdGuidPercepciones,@UUID);";

        /// <summary>
        /// The update matches on UUID and IdGuidPercepcion. Only the line of this one instance
        /// under that folio is overwritten with its values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = @"UPDATE V12Percepcion SET TipoPercepcion = @TipoPercepcion, Clave = @Clave,  Concepto = @Concepto, " +
                                                       " ImporteGravado = @ImporteGravado,  ImporteExento = @ImporteExento," +
                                                       " Procedencia = @Procedencia,  IdGuidPercepcion = @IdGuidPercepcion," +
                                                       " IdGuidPercepciones = @IdGuidPercepciones " +
                                                       " WHERE  UUID = @UUID AND IdGuidPercepcion = @IdGuidPercepcion";

        #endregion

        #region Operaciones CRUD
        /// <summary>
        /// Guardar una entidad en base de datos.
        /// </summary>
        /// <param name="value">Entidad a guardar</param>
        /// <returns>Un valor numerico si es cero no se agrego la entidad en caso 
        /// sea mayor a cero si agrego el elemento.</returns>

        public int add(Entities.Nomina.Nomina12.Percepcion value)
        {
            // Stays 0 if any exception is caught before Execute returns, which is how callers see
            // a failed insert.
            int resultado = 0;
            try
            {
                // Each call gets its own connection, disposed by the using block even when an
                // exception escapes. The insert is tied to the transaction opened just below.
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Execute returns the number of affected rows. The transaction must be
                        // passed because a provider such as SqlClient rejects a command on a
                        // connection with a pending local transaction unless the command carries
                        // that transaction.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // Without this commit, disposing the transaction at the end of the using
                        // block rolls the insert back.
                        transaction.Commit();
                    }
                }
                // Reached only when no exception was thrown, so this success entry is never logged
                // for a failed insert.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only System.Data.SqlClient exceptions land here. Errors from other providers,
                // such as the Oracle default engine, fall through to the general Exception handler
                // below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                // The Close call just above acts on the injected connection, not the one this
                // method used. That one was already disposed by its using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // Example: one entity inserted gives 1; a timeout, SQL error or any other caught
            // exception gives 0.
            return resultado;
        }

        /// <summary>
        /// Guardar una entidad en base de datos de forma asíncrona.
        /// </summary>
        /// <param name="value">Entidad a guardar</param>
        /// <returns>Un valor numerico si es cero no se agrego la entidad en caso 
        /// sea mayor a cero si agrego el elemento.</returns>
        public async Task<int> addAsync(Entities.Nomina.Nomina12.Percepcion value)
        {
            // Same contract as add: affected row count, or 0 after any caught exception.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    // Only opening the connection and running the insert are awaited.
                    // BeginTransaction and Commit below run synchronously on the calling thread.
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Runs inside the same transaction, which must be committed before the
                        // using block disposes it or the insert is rolled back.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // Example: a single inserted entity yields 1; any caught failure yields 0.
            return resultado;
        }

        /// <summary>
        /// Eliminar los registro de acuerdo al UUID.
        /// </summary>
        /// <param name="instance"> El valor al UUID</param>
        /// <returns>Verdadero cuando se realizo exitosamente la operacion falso en caso contrario.</returns>
        public bool delete(string instance)
        {
            // Stays 0 on failure, so the method reports false.
            int resultado = 0;
            try
            {
                // Uses the injected connection and no transaction, unlike the other deletes, which
                // create their own connection and commit.
                _Connection.Open();
                // The UUID is bound exactly as passed, without the ConvertToLower.UUID step used
                // by findOne.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
            }
            catch (TimeoutException)
            {
                // A timeout is recorded here with LogDebug and the DELETE message. The method then
                // returns false because resultado is still 0.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // True when at least one row was deleted. False both when no row had that UUID and
            // when an error was caught, so callers cannot tell those two cases apart.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar todo los registros
        /// </summary>
        /// <returns>Verdadero cuando se realizo exitosamente la operacion falso en caso contrario.</returns>
        public bool deleteAll()
        {
            // Stays 0 on failure or when the table was already empty.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The statement takes no parameters, so null is passed for them, but the
                        // transaction is still needed for the command to run on this connection.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // An empty table returns false, just like a failed delete, because zero rows were
            // affected.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar los registro de acuerdo a la procedencia
        /// </summary>
        /// <param name="procedencia">Palabra Clave de la procedencia de XML</param>
        /// <returns>Verdadero cuando se realizo exitosamente la operacion falso en caso contrario.</returns>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Count of removed rows for that procedencia, or 0 on failure.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Every row whose procedencia equals the argument is deleted in one
                        // statement, then committed below.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                // Timeout, SQL and any other exceptions are caught here and logged.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // Example: three rows tagged with the procedencia give 3 and true; no matching rows
            // give 0 and false.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar los registro de acuerdo al UUID y Procedencia
        /// </summary>
        /// <param name="instance">Folio Fiscal de la factura</param>
        /// <param name="procedencia">Palabra Clave de la procedencia de XML</param>
        /// <returns>Verdadero cuando se realizo exitosamente la operacion falso en caso contrario.</returns>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            // Stays 0 if the delete fails or matches nothing.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both values are bound as passed. The UUID is not run through
                        // ConvertToLower.UUID here, unlike in the find methods.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                // Timeout, SQL and any other errors are logged, and the method returns false.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // True only when at least one row matched both the UUID and the procedencia.
            return resultado >= 1;
        }

        /// <summary>
        /// Returns every row of the table as a list. The result is null when an error was caught
        /// and an empty list when the table has no rows, so callers must handle both.
        /// </summary>
        public IEnumerable<Entities.Nomina.Nomina12.Percepcion> findAll()
        {
            IEnumerable<Entities.Nomina.Nomina12.Percepcion> lista = null;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // With buffered: true Dapper reads all rows before the connection is
                        // disposed, so the returned list does not depend on the connection staying
                        // open.
                        lista = connection.Query<Entities.Nomina.Nomina12.Percepcion>(SQL_SELECT_All, null, transaction, buffered: true).ToList();
                        // Nothing was written, so this commit only ends the transaction the query
                        // ran under.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // Still null here if any exception was caught before the assignment.
            return lista;
        }

        /// <summary>
        /// Buscar todos los registros de la base deatos.
        /// </summary>
        /// <param name="procedencia">Palabra Clave de la procedencia de XML</param>
        /// <returns>Una lista de <see cref="Entities.Nomina.Nomina12.Percepcion"/> </returns>
        public IEnumerable<Entities.Nomina.Nomina12.Percepcion> findAllProcedencia(string procedencia)
        {
            // Null after a caught error. An empty list means no row carries that procedencia.
            IEnumerable<Entities.Nomina.Nomina12.Percepcion> lista = null;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Equality filter on the procedencia column alone, with no UUID condition.
                        lista = connection.Query<Entities.Nomina.Nomina12.Percepcion>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// Builds the search with SqlKata instead of fixed SQL. JoinUtil adds the join and the
        /// ordering from parametrosBusquedaSQL, procedencia and orderBy, and this method then
        /// restricts the rows to the given procedencia. Returns null when an error was caught.
        /// </summary>
        public IEnumerable<Entities.Nomina.Nomina12.Percepcion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Entities.Nomina.Nomina12.Percepcion> resultado = null;
            try
            {

                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    // The compiler chosen for _TypeDB decides the SQL dialect SqlKata generates.
                    // The third argument is the command timeout in seconds.
                    var db = new QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB), 30);
                    // The alias equals the table name, so joined columns and the procedencia
                    // filter below can be qualified as "V12Percepcion.x".
                    var Query = db.Query("V12Percepcion as V12Percepcion");
                    // JoinUtil returns the query it extends, and that returned query must replace
                    // the local one or its join and ordering are lost.
                    Query = JoinUtil.joinUUIDCFDISATOrCFDILocal(Query, parametrosBusquedaSQL, procedencia, "V12Percepcion", orderBy);
                    // Added after the join, so the procedencia filter targets the base table's
                    // column through its alias.
                    Query = Query.Where("V12Percepcion.Procedencia", procedencia);

                    // The query is only built above, which needs no open connection, so the
                    // connection is opened just before execution.
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // No commit follows. Disposing the transaction after this read only ends
                        // it.
                        resultado = Query.Get<Entities.Nomina.Nomina12.Percepcion>(transaction);
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // This finally block only logs. The connection used here is disposed by its using
                // block, and the injected connection is left untouched.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Runs the same SqlKata search as findAllProcedenciaFull, then reduces the rows to one
        /// entry per perception type when claveNomina is true, or per key when it is false. Each
        /// entry carries only the fields copied in the loops below.
        /// </summary>
        public IEnumerable<Entities.Nomina.Nomina12.Percepcion> findAllProcedenciaClaveFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, bool claveNomina, string orderBy = "ASC")
        {
            IEnumerable<Entities.Nomina.Nomina12.Percepcion> resultado = null;

            try
            {

                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    var db = new QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB), 30);
                    var Query = db.Query("V12Percepcion as V12Percepcion");
                    Query = JoinUtil.joinUUIDCFDISATOrCFDILocal(Query, parametrosBusquedaSQL, procedencia, "V12Percepcion", orderBy);

                    Query = Query.Where("V12Percepcion.Procedencia", procedencia);

                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = Query.Get<Entities.Nomina.Nomina12.Percepcion>(transaction);
                    }

                    // The else below binds to the claveNomina check, so a null result skips both
                    // reductions and is returned as null.
                    if (resultado != null)
                        if (claveNomina)
                        {
                            // Distinct depends on how the entity defines equality. The query runs
                            // through PLINQ without AsOrdered, so the row chosen as y.First() and
                            // the order of the groups do not follow the SQL ordering. Example:
                            // types 001, 001 and 019 give two groups, 001 and 019.
                            var lista = resultado.AsParallel().Distinct().GroupBy(x => x.TipoPercepcion).Select(y => new
                            {
                                Concepto = y.First()
                            });

                            List<Entities.Nomina.Nomina12.Percepcion> result = new List<Entities.Nomina.Nomina12.Percepcion>();

                            foreach (var item in lista)
                            {
                                // Only TipoPercepcion and Concepto are copied. Clave, amounts,
                                // UUID and the Guid fields keep their defaults in every returned
                                // entity.
                                var Percepcion = new Entities.Nomina.Nomina12.Percepcion();
                                Percepcion.TipoPercepcion = item.Concepto.TipoPercepcion;
                                Percepcion.Concepto = item.Concepto.Concepto;
                                result.Add(Percepcion);
                            }
                            resultado = result;
                            result = null;
                        }
                        else
                        {

                            // One entry per distinct Clave. Rows with different types but the same
                            // key collapse into one entry.
                            var lista = resultado.AsParallel().Distinct().GroupBy(x => x.Clave).Select(y => new
                            {
                                Concepto = y.First()
                            });

                            List<Entities.Nomina.Nomina12.Percepcion> result = new List<Entities.Nomina.Nomina12.Percepcion>();

                            foreach (var item in lista)
                            {
                                // This branch also copies the type, so callers get key, concept
                                // and type for each distinct key.
                                var Percepcion = new Entities.Nomina.Nomina12.Percepcion();
                                Percepcion.Clave = item.Concepto.Clave;
                                Percepcion.Concepto = item.Concepto.Concepto;
                                Percepcion.TipoPercepcion = item.Concepto.TipoPercepcion;
                                result.Add(Percepcion);
                            }
                            // Both branches return a new list of partial entities, never the
                            // original rows.
                            resultado = result;
                            result = null;
                        }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // Null when the query failed or an exception occurred during the reduction.
            return resultado;
        }

        /// <summary>
        /// Buscar las percepciones por su UUIDRelacion y UUID
        /// </summary>
        /// <param name="UUIDRelacion">Valor correspondiente al UUIDRelacion</param>
        /// <param name="UUID">Valor correspondiente a UUID</param>
        /// <param name="procedencia">Valor correspondiente a la procedencia</param>
        /// <returns>Un <see cref="IEnumerable{Entities.Nomina.Nomina12.Percepcion}"/></returns>
        public IEnumerable<Entities.Nomina.Nomina12.Percepcion> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {

            // Stays null if the query fails, so callers must check for null as well as for an
            // empty list.
            IEnumerable<Entities.Nomina.Nomina12.Percepcion> lista = null;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both identifiers pass through ConvertToLower.UUID before binding, while
                        // procedencia is bound as given. The UUIDRelacion value is matched against
                        // the IdGuidPercepciones column.
                        lista = connection.Query<Entities.Nomina.Nomina12.Percepcion>(SQL_SELECT_WHERE_UUIDRelacion,
                                                new
                                                {
                                                    IdGuidPercepciones = Common.src.Utilerias.ConvertToLower.UUID(UUIDRelacion),
                                                    UUID = Common.src.Utilerias.ConvertToLower.UUID(UUID),
                                                    Procedencia = procedencia
                                                }, transaction, buffered: true).ToList();
                        // Only ends the read transaction. Nothing was written.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only this exception and the timeout above are caught here. Any other exception,
                // for example one from a non-SqlClient provider, propagates to the caller after
                // the finally block runs.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// Busca una percepción por el UUID
        /// </summary>
        /// <param name="UUIDs">Valor correspondiente al UUID</param> 
        /// <returns>Un <see cref="Entities.Nomina.Nomina12.Percepcion"/></returns>
        public Entities.Nomina.Nomina12.Percepcion findOne(string UUIDs)
        {
            // Returns null both when no row has the UUID and when an error was caught.
            Entities.Nomina.Nomina12.Percepcion estadoDeCuenta = null;
            try
            {
                // Opened explicitly on the injected connection. No transaction is used for this
                // lookup.
                _Connection.Open();
                // The argument passes through ConvertToLower.UUID first. When several rows share
                // the UUID, all are read and only the first is returned.
                estadoDeCuenta = _Connection.Query<Entities.Nomina.Nomina12.Percepcion>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }, buffered: true).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                // Uses the overload of CONEXION_CLOSE that takes the operation label.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return estadoDeCuenta;
        }

        /// <summary>
        /// Runs on the injected connection without opening it or starting a transaction. Dapper
        /// opens a closed connection for the call and closes it again afterwards. UUID and
        /// IdGuidPercepcion are read from the instance itself and bound as they are.
        /// </summary>
        public bool update(Entities.Nomina.Nomina12.Percepcion instance)
        {
            int resultado = 0;
            try
            {
                // Dapper maps every @name in the statement to the instance property of the same
                // name, including the two used in the WHERE clause.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                //CerrarConexion -> Automático
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // True when at least one row matched both UUID and IdGuidPercepcion. A non-matching
            // pair and a caught error both give false.
            return resultado >= 1;

        }
        #endregion
    }




}
