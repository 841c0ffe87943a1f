/*
 * Stores and reads severance and indemnity records of a payroll perception in the
 * V12SeparacionIndemnizacion table. Fixed SQL runs through Dapper, and the filtered listing is
 * built with SqlKata. The writes in add, addAsync and deleteAll, and the SqlKata query, each open
 * a fresh connection from DBConnection.GetConnection for the configured database type; the other
 * methods run on the connection passed to the constructor. Every data method logs and swallows its
 * exceptions, so callers receive 0, false or null instead of an error. Rows are identified by
 * UUID, the parent perception IdGuidPercepciones and Procedencia, which update and the relation
 * lookup match together.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;


namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Most methods close the injected connection in their finally block, which leaves it closed
    /// between calls.
    /// </summary>
    public class SeparacionIndemnizacionRepository : ISeparacionIndemnizacionRepository
    {
        /// <summary>
		/// La Instancia de Conexion a la base de datos.
		/// </summary>
		private IDbConnection _Connection;

        /// <summary>
        /// Nombre de la Operacion Principal del repositorio
        /// </summary>
        private static string OPERACION_ACTUAL = "V12SeparacionIndemnizacion";

        /// <summary>
        /// Instancia de la configuracion
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;

        /// <summary>
        /// instancia del tipo de configuracion que viene de configuracion
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        #region SQL
        private static string SQL_SELECT_All = "Select * From V12SeparacionIndemnizacion";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12SeparacionIndemnizacion WHERE UUID = @UUID";
		/// <summary>
		/// A row must match all three values: the parent perception, its own UUID and Procedencia.
		/// </summary>
		private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V12SeparacionIndemnizacion  WHERE IdGuidPercepciones = @IdGuidPercepciones  and  UUID = @UUID  and  Procedencia = @Procedencia";

		/// <summary>
		/// Has no WHERE clause, so it removes every row whatever its origin.
		/// </summary>
		private static string SQL_DELETE_All = "DELETE FROM V12SeparacionIndemnizacion";
        private static string SQL_DELETE_WHERE = "DELETE FROM V12SeparacionIndemnizacion WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12SeparacionIndemnizacion WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12SeparacionIndemnizacion WHERE UUID = @UUID AND Procedencia = @Procedencia ";
    	/// <summary>
    	/// Values come from the SeparacionIndemnizacion properties with the same names. No key is
    	/// generated or returned, so Execute yields the affected row count, which is 1 on success.
    	/// </summary>
    	private static string SQL_INSERT = "INSERT INTO V12SeparacionIndemnizacion (TotalPagado,NumeroAnoServicio,UltimoSueldoMensualOrdinario,IngresoAcomulable,IngresoNoAcoumulable,Procedencia, IdGuidPercepciones,UUID) VALUES (@TotalPagado,@NumeroAnoServicio,@UltimoSueldoMensualOrdinario,@IngresoAcomulable,@IngresoNoAcoumulable,@Procedencia, @IdGuidPercepciones,@UUID);;";
		/// <summary>
		/// IdGuidPercepciones and Procedencia are set to the same values the WHERE clause requires,
		/// so only the five amount and service columns actually change.
		/// </summary>
		private static string SQL_UPDATE_SET_UUIDs = "UPDATE V12SeparacionIndemnizacion SET TotalPagado = @TotalPagado, NumeroAnoServicio = @NumeroAnoServicio,  UltimoSueldoMensualOrdinario = @UltimoSueldoMensualOrdinario,  IngresoAcomulable = @IngresoAcomulable,  IngresoNoAcoumulable = @IngresoNoAcoumulable,Procedencia = @Procedencia,  IdGuidPercepciones = @IdGuidPercepciones  WHERE  UUID = @UUID  and  IdGuidPercepciones = @IdGuidPercepciones  and  Procedencia = @Procedencia";



        #endregion SQL

        /// <summary>
        /// Takes the connection used by the non-transactional methods and the configuration from
        /// which fresh connections are built.
        /// </summary>
        public SeparacionIndemnizacionRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            // Only the connection is checked. A null configuracion throws NullReferenceException
            // when GestorBd is read below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // Replaces the Sqlite default with the engine named in the server settings. This value
            // drives both DBConnection.GetConnection and the SqlKata compiler choice.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }



		/// <inheritdoc/>
		public int add(SeparacionIndemnizacion value)
        {
            int resultado = 0;
			try
			{
			    // A new connection is built for each call and disposed by the using block, so the
			    // insert does not depend on the state of _Connection.
			    using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					connection.Open();
					// The single insert runs in an explicit transaction that is committed right
					// after. If Execute throws, disposing the uncommitted transaction rolls it
					// back.
					using (var transaction = connection.BeginTransaction())
					{
						// resultado holds the affected row count, 1 for a successful insert, and
						// stays 0 if any exception is caught.
						resultado = connection.Execute(SQL_INSERT, value, transaction);
						transaction.Commit();
					};
				};
				LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (System.TimeoutException ex)
			{
				// Timeout, SqlClient and other errors are logged separately and then swallowed, so
				// add returns 0 in each case.
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
				// Closes the injected connection, not the one used for the insert, which the using
				// block has already disposed.
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
			}
			return resultado;
		}

		/// <inheritdoc/>
		public async Task<int> addAsync(SeparacionIndemnizacion value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Follows the same flow as add, but opens and executes asynchronously. Commit
                    // is still synchronous.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    };
                };
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
            // A return of 0 is the only failure signal callers get, because errors are only
            // logged.
            return resultado;
        }

		/// <inheritdoc/>
		public bool delete(string instance)
        {
            int result = 0;
			try
			{
				// The connection is opened explicitly here, so Dapper leaves it open and the
				// finally block closes it.
				_Connection.Open();
				// The UUID is bound as given, without the ConvertToLower.UUID step that findOne
				// applies.
				result = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
			}
			catch (System.TimeoutException)
			{
				// A timeout is logged with the ordinary delete message and carries no exception
				// details.
				LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			// Returns true when at least one row was removed. Matching 2 rows gives 2 >= 1, which
			// is true; a missing UUID or a caught error gives 0, which is false.
			return result >= 1;
        }

		/// <inheritdoc/>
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
                        // Passes null as parameters because the statement has no placeholders.
                        result = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    };
                };
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
            // An empty table also yields false, since 0 rows are affected.
            return result >= 1;
		}

		/// <inheritdoc/>
		public bool deleteWhereProcedencia(string procedencia)
        {
            int result = 0;
            try
            {
                // _Connection is not opened here. Dapper opens a closed connection for the call
                // and closes it afterwards.
                result = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
            return result >= 1;
		}

		/// <inheritdoc/>
		public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int result = 0;
            try
            {
                // Both values must match for a row to be removed; a row with the right UUID but
                // another Procedencia is kept.
                result = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
            return result >= 1;
        }

		/// <inheritdoc/>
		public IEnumerable<SeparacionIndemnizacion> findAll()
        {
            IEnumerable<SeparacionIndemnizacion> result = null;
            try
            {
                // ToList materializes all rows before the finally block closes the connection. An
                // empty table yields an empty list, while a caught error leaves null.
                result = _Connection.Query<SeparacionIndemnizacion>(SQL_SELECT_All).ToList();
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
            // Callers must handle null, which means a caught error rather than an empty table.
            return result;
		}

        /// <inheritdoc/>
        public IEnumerable<SeparacionIndemnizacion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<SeparacionIndemnizacion> result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler is picked from _TypeDB so that SqlKata emits SQL for the
                    // configured engine. The value 30 is the command timeout in seconds.
                    QueryFactory queryFactory = new QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB), 30);
                    // The table is aliased to its own name so the join and the filter below can
                    // qualify columns as V12SeparacionIndemnizacion.Column.
                    var query = queryFactory.Query("V12SeparacionIndemnizacion as V12SeparacionIndemnizacion");
                    // JoinUtil extends the query based on the search parameters and procedencia,
                    // and the query it returns replaces the local one.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "V12SeparacionIndemnizacion");
                    // The Procedencia filter is added after the join, so only rows of that origin
                    // are returned.
                    query = query.Where("V12SeparacionIndemnizacion.Procedencia", procedencia);

                    connection.Open();
                    // The transaction wraps only the read and is never committed, so disposing it
                    // ends it without changes.
                    using (var transaction = connection.BeginTransaction())
                    {
                        result = query.Get<SeparacionIndemnizacion>(transaction);
                    }
                };
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                // This method relies on the using block to dispose its own connection and does not
                // close _Connection.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return result;
        }

        /// <inheritdoc/>
        public SeparacionIndemnizacion findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            SeparacionIndemnizacion result = null;
			try
			{
				// Both identifiers pass through ConvertToLower.UUID before binding, while
				// Procedencia is bound as given. FirstOrDefault returns null when no row matches
				// and the first row when several match.
				result = _Connection.Query<SeparacionIndemnizacion>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidPercepciones = Common.src.Utilerias.ConvertToLower.UUID(UUIDRelacion), UUID = Common.src.Utilerias.ConvertToLower.UUID(UUID), Procedencia = procedencia }).FirstOrDefault();
				LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (System.TimeoutException ex)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			return result;
		}


		/// <inheritdoc/>
		public SeparacionIndemnizacion findOne(string UUIDs)
        {
            SeparacionIndemnizacion result = null;
			try
			{
				_Connection.Open();
				// The UUID is passed through ConvertToLower.UUID, as in the relation lookup,
				// before it is bound.
				result = _Connection.Query<SeparacionIndemnizacion>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
				LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (System.TimeoutException ex)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			// A null result means either no match or a logged error; the return value cannot tell
			// the two apart.
			return result;
		}


		/// <inheritdoc/>
		public bool update(SeparacionIndemnizacion instance)
        {
            int result = 0;
			try
			{
				// The WHERE clause matches on UUID, IdGuidPercepciones and Procedencia, so only the
				// record with that parent perception and origin receives the values, and those
				// identifying columns are never changed.
				result = _Connection.Execute(SQL_UPDATE_SET_UUIDs,instance);
				LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (System.TimeoutException ex)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex,OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			// Returns false for an instance whose UUID, IdGuidPercepciones and Procedencia match
			// no row, and also for any caught error.
			return result >= 1;
        }

    }
}
