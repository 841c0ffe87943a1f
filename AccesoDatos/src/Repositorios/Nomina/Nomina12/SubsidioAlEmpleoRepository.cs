/*
 * Reads and writes V12SubsidioEmpleo rows with Dapper, plus one query built with SqlKata. add,
 * addAsync, deleteAll and findAllProcedenciaFull open a fresh connection from the configuration
 * and database type. The remaining methods run on the injected shared connection, and every method
 * except findAllProcedenciaFull closes that injected connection in its finally block. Each data
 * method catches timeout, SQL and other exceptions, logs them, and returns a default of 0, false
 * or null. Methods that report row counts return true only when at least one row was affected.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    public class SubsidioAlEmpleoRepository : ISubsidioAlEmpleoRepository
    {
        #region SQL

        /// <summary>
        /// Tag passed to every Messages helper, so that log entries name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12SubsidioEmpleo";

        private static string SQL_SELECT_All = "Select * From V12SubsidioEmpleo";

        /// <summary>
        /// Finds a row by IdGuidOtroPago, UUID and Procedencia together; the ids must already be in
        /// stored form, which findByUUIRelacionAndUUIDAndProcedencia ensures by normalizing them
        /// first.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion =
            @"SELECT * FROM V12SubsidioEmpleo  WHERE IdGuidOtroPago = @IdGuidOtroPago  and  UUID = @UUID  and  Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUIDs = @"SELECT * FROM V12SubsidioEmpleo WHERE UUID = @UUID";

        /// <summary>
        /// Removes every row with no filter; as a private constant it is used only by deleteAll.
        /// </summary>
        private static string SQL_DELETE_All = @"DELETE FROM V12SubsidioEmpleo";

        private static string SQL_DELETE_WHERE = "DELETE FROM V12SubsidioEmpleo WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12SubsidioEmpleo WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID =
            "DELETE FROM V12SubsidioEmpleo WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Dapper binds each @ name to the same-named property of the object passed to Execute; no
        /// key column is supplied in the insert.
        /// </summary>
        private static string SQL_INSERT =
            "INSERT INTO V12SubsidioEmpleo (SubsidioCausado,Procedencia, IdGuidOtroPago,UUID) VALUES (@SubsidioCausado,@Procedencia, @IdGuidOtroPago,@UUID); ";

        /// <summary>
        /// Matches on UUID, Procedencia and IdGuidOtroPago, so only the row with that source and
        /// IdGuidOtroPago is updated.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            @"UPDATE V12SubsidioEmpleo SET SubsidioCausado = @SubsidioCausado,Procedencia = @Procedencia,  IdGuidOtroPago = @IdGuidOtroPago  WHERE  UUID = @UUID AND Procedencia = @Procedencia AND IdGuidOtroPago = @IdGuidOtroPago";

        #endregion SQL

        /// <summary>
        /// Injected connection used by the methods that don't open their own; it is closed in the
        /// finally block of each method except findAllProcedenciaFull.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Settings handed to DBConnection.GetConnection by the methods that open their own
        /// connection.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Selects both the connection kind and the SqlKata compiler; the constructor replaces this
        /// SqlServer default with the value parsed from configuracion.Server.GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        public SubsidioAlEmpleoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // A null connection fails here; a null configuracion fails below when Server.GestorBd
            // is read.
            _Connection = Connection ?? throw new ArgumentNullException("A valid database connection is required Connection");

            _configuracion = configuracion;

            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);

        }

        /// <summary>
        /// Opens a new connection, runs the insert inside a transaction and commits it, then
        /// returns the affected row count, which is 1 for one inserted row. Any exception is logged
        /// and 0 is returned; if Execute throws, disposing the uncommitted transaction rolls the
        /// insert back.
        /// </summary>
        public int add(SubsidioAlEmpleo value)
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
                        // Without this Commit, disposing the transaction would roll the insert
                        // back.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Asynchronous counterpart of add: it opens the connection and executes asynchronously but
        /// begins and commits the transaction synchronously; failures are logged and 0 is returned
        /// through the task.
        /// </summary>
        public async System.Threading.Tasks.Task<int> addAsync(SubsidioAlEmpleo value)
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
            catch (TimeoutException tiemout)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Deletes every row with the given UUID on the shared connection, which this method opens
        /// explicitly. The UUID is passed as given, without ConvertToLower.UUID, so it must already
        /// match the stored form.
        /// </summary>
        public bool delete(string instance)
        {
            int delete = 0;
            try
            {
                // Opening an already open connection throws InvalidOperationException, which the
                // general catch logs.
                _Connection.Open();
                delete = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
            }
            catch (TimeoutException tiemout) { LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL)); }
            catch (SqlException sqlException) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL)); }
            catch (Exception exception) { LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Example: three rows with that UUID give delete = 3 and true; no match or an error
            // gives false.
            return delete >= 1;
        }

        /// <summary>
        /// Empties the table inside a committed transaction on a fresh connection; it returns false
        /// both for an already empty table and for a failure, since both leave delete at 0.
        /// </summary>
        public bool deleteAll()
        {
            int delete = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        delete = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL));
            }
            catch (SqlException sqlException)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return delete >= 1;
        }

        /// <summary>
        /// Runs on the shared connection without opening it; Dapper opens and closes a closed
        /// connection around the call. Timeout, SQL and any other errors are logged, and the method
        /// returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int delete = 0;
            try
            {
                delete = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL)); }
            catch (SqlException sqlException) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL)); }
            catch (Exception exception) { LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return delete >= 1;
        }

        /// <summary>
        /// Same connection and error handling as deleteWhereProcedencia: any error is logged, and
        /// the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int delete = 0;
            try
            {
                // UUID and procedencia are sent as given, with no ConvertToLower.UUID step.
                delete = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new
                {
                    UUID = instance,
                    Procedencia = procedencia
                });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL)); }
            catch (SqlException sqlException) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL)); }
            catch (Exception exception) { LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return delete >= 1;
        }

        /// <summary>
        /// Loads the whole table; ToList buffers the rows before finally closes the connection. An
        /// empty table yields an empty list, and an error yields null.
        /// </summary>
        public IEnumerable<SubsidioAlEmpleo> findAll()
        {
            IEnumerable<SubsidioAlEmpleo> lista = null;
            try
            {
                lista = _Connection.Query<SubsidioAlEmpleo>(SQL_SELECT_All).ToList();
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL)); }
            catch (SqlException sqlException) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL)); }
            catch (Exception exception) { LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL)); }

            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return lista;
        }

        /// <summary>
        /// Builds a SqlKata query over V12SubsidioEmpleo, aliased to its own name so the join and
        /// the Where clause can qualify columns. JoinUtil adds its join from parametrosBusquedaSQL
        /// and procedencia, and the Where then keeps only rows of that source. The query runs on a
        /// fresh connection inside a transaction, and null is returned on error.
        /// </summary>
        public IEnumerable<SubsidioAlEmpleo> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<SubsidioAlEmpleo> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler is chosen from _TypeDB so the generated SQL fits the configured
                    // database.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(this._TypeDB));
                    var query = db.Query("V12SubsidioEmpleo as V12SubsidioEmpleo");
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "V12SubsidioEmpleo");

                    query = query.Where("V12SubsidioEmpleo.Procedencia", procedencia);
                    // The connection is opened only after the query is built, because building
                    // needs no open connection.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        lista = query.Get<SubsidioAlEmpleo>(transaction);
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL)); }
            catch (SqlException sqlException) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL)); }
            catch (Exception exception) { LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL)); }
            finally { LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }

            return lista;
        }

        /// <summary>
        /// Both ids pass through ConvertToLower.UUID before matching, the same normalization the
        /// entity setters apply; procedencia is compared as given. Returns the first match, or null
        /// when nothing matches or an error occurs.
        /// </summary>
        public SubsidioAlEmpleo findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            SubsidioAlEmpleo subsidioAlEmpleo = null;
            try
            {
                subsidioAlEmpleo = _Connection.Query<SubsidioAlEmpleo>(SQL_SELECT_WHERE_UUIDRelacion, new
                {
                    IdGuidOtroPago = ConvertToLower.UUID(UUIDRelacion),
                    UUID = ConvertToLower.UUID(UUID),
                    Procedencia = procedencia
                }).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL)); }
            catch (SqlException sqlException) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL)); }
            catch (Exception exception) { LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return subsidioAlEmpleo;
        }

        /// <summary>
        /// Returns the first row with the normalized UUID, or null. When several rows share that
        /// UUID, the query has no ORDER BY, so the database decides which row comes first.
        /// </summary>
        public SubsidioAlEmpleo findOne(string UUIDs)
        {
            SubsidioAlEmpleo subsidioAlEmpleo = null;
            try
            {
                _Connection.Open();
                subsidioAlEmpleo = _Connection.Query<SubsidioAlEmpleo>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL)); }
            catch (SqlException sqlException) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL)); }
            catch (Exception exception) { LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return subsidioAlEmpleo;
        }

        /// <summary>
        /// True when at least one row matched the UUID, source and IdGuidOtroPago; each matched row is updated.
        /// </summary>
        public bool update(SubsidioAlEmpleo instance)
        {
            int update = 0;
            try
            {
                // Dapper reads SubsidioCausado, Procedencia, IdGuidOtroPago and UUID from
                // instance. The WHERE uses those same values, so Procedencia and IdGuidOtroPago
                // are set to themselves, and in effect this call changes only SubsidioCausado.
                update = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tiemout) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tiemout, OPERACION_ACTUAL)); }
            catch (SqlException sqlException) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlException, OPERACION_ACTUAL)); }
            catch (Exception exception) { LoggerService.LogError(Messages.EXCEPTION(exception, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // No match or an error leaves update at 0 and returns false.
            return update >= 1;
        }
    }
}
