/*
 * Stores and reads retirement, pension and withdrawal amount rows in the
 * V12JubilacionPensionRetiros table with Dapper and SqlKata, each row keyed by UUID and tagged
 * with an origin (Procedencia) and a percepciones identifier. Inserts, the full delete and the
 * filtered join query each open their own connection from the configuration, while single-row
 * lookups, targeted deletes and updates run on the connection passed to the constructor. Every
 * data method catches timeout, SQL and general exceptions, logs them under the same operation
 * label and returns a neutral value (0, false or null) instead of throwing. Callers therefore have
 * to check return values to detect failures.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.DataBase;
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
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
	/// <summary>
	/// Implements both the repository contract and IAddAsync, so the same insert statement is used
	/// by the synchronous add and by addAsync.
	/// </summary>
	public class JubilacionPensionRetiroRepository : IJubilacionPensionRetiroRepository , IAddAsync<JubilacionPensionRetiro>
	{
		/// <summary>
		/// Label passed to every Messages helper, so all log entries from this class name the same
		/// table.
		/// </summary>
		private static string OPERACION_ACTUAL = "V12JubilacionPensionRetiros";
		private static String SQL_SELECT_All = "Select * From V12JubilacionPensionRetiros";
		private static String SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12JubilacionPensionRetiros WHERE UUID = @UUID";
		private static String SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V12JubilacionPensionRetiros " +
			" WHERE IdGuidPercepciones = @IdGuidPercepciones " +
			" and  UUID = @UUID " +
			" and  Procedencia = @Procedencia";


		private static String SQL_DELETE_All = "DELETE FROM V12JubilacionPensionRetiros";
		private static String SQL_DELETE_WHERE = "DELETE FROM V12JubilacionPensionRetiros WHERE UUID = @UUID ";
		private static String SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12JubilacionPensionRetiros WHERE  Procedencia = @Procedencia ";
		private static String SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12JubilacionPensionRetiros WHERE UUID = @UUID AND Procedencia = @Procedencia ";


		private static String SQL_INSERT = "INSERT INTO V12JubilacionPensionRetiros " +
			"(TotalUnaExhibicion,TotalParcialidad,MontoDiario,IngresoAcomulable,IngresoNoAcomulable,Procedencia, IdGuidPercepciones,UUID) " +
			"VALUES (@TotalUnaExhibicion,@TotalParcialidad,@MontoDiario,@IngresoAcomulable,@IngresoNoAcomulable,@Procedencia, @IdGuidPercepciones,@UUID);";

		/// <summary>
		/// Overwrites every data column of the row found by UUID; the UUID itself is only matched
		/// and is never changed.
		/// </summary>
		private static String SQL_UPDATE_SET_UUIDs = "UPDATE V12JubilacionPensionRetiros" +
			" SET TotalUnaExhibicion = @TotalUnaExhibicion, " +
			" TotalParcialidad = @TotalParcialidad, " +
			" MontoDiario = @MontoDiario, " +
			" IngresoAcomulable = @IngresoAcomulable, " +
			" IngresoNoAcomulable = @IngresoNoAcomulable, " +
			" Procedencia   = @Procedencia, " +
			" IdGuidPercepciones = @IdGuidPercepciones " +
			" WHERE  UUID = @UUID";


		/// <summary>
		/// Injected connection that is shared by all calls on this instance; most methods close it
		/// in their finally block, so it is never left open between calls.
		/// </summary>
		private IDbConnection _Connection;
		private Configuracion _configuracion;
		/// <summary>
		/// The Sqlite default is always replaced in the constructor by the engine named in the
		/// configuration; the value then selects both the connection type and the SqlKata SQL
		/// compiler.
		/// </summary>
		private TypeDB _TypeDB = TypeDB.Sqlite;

		public JubilacionPensionRetiroRepository(IDbConnection Connection, Configuracion configuracion)
		{
			// Only the connection is checked; the configuration is dereferenced on the next lines
			// to read the database engine.
			if (Connection == null)
				throw new ArgumentNullException("A valid database connection is required Connection");
			this._Connection = Connection;
			this._configuracion = configuracion;
			this._TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
		}

		/// <summary>
		/// Returns the affected-row count from Dapper, which is 1 for a successful insert and 0
		/// when any exception was caught and logged.
		/// </summary>
		public int add(JubilacionPensionRetiro value)
		{
			int result = 0;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					connection.Open();
					// The insert runs inside its own transaction on a fresh connection and is
					// committed only after Execute returns; if Execute throws, the transaction is
					// disposed without a commit.
					using (DbTransaction transaction = connection.BeginTransaction())
					{
						result = connection.Execute(SQL_INSERT, param: value, transaction: transaction);
						transaction.Commit();
					}
				}
				LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			return result;
		}

		/// <summary>
		/// Same flow as add, but opens the connection and runs the insert asynchronously; the
		/// transaction itself is started synchronously.
		/// </summary>
		public async Task<int> addAsync(JubilacionPensionRetiro value)
		{
			int resultado = 0;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					await connection.OpenAsync();
					using (DbTransaction transaction = connection.BeginTransaction())
					{
						resultado = await connection.ExecuteAsync(SQL_INSERT, param: value , transaction: transaction);
						transaction.Commit();
					}
				}
				LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
		/// Matches on the raw UUID string as given; unlike findOne, the value is not passed through
		/// ConvertToLower.UUID first.
		/// </summary>
		public bool delete(string instance)
		{
			int result = 0;
			try
			{
				_Connection.Open();
				result = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
			}
			catch (TimeoutException)
			{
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
			// Any positive affected-row count counts as success, so deleting a UUID that does not
			// exist returns false, just like a failure would.
			return result <= 0 ? false : true;
		}

		/// <summary>
		/// Runs an unfiltered DELETE in a committed transaction on a fresh connection; an empty
		/// table gives 0 rows and therefore false.
		/// </summary>
		public bool deleteAll()
		{
			int result = 0;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					connection.Open();
					using (DbTransaction transaction = connection.BeginTransaction())
					{
						result = connection.Execute(SQL_DELETE_All, transaction: transaction);
						transaction.Commit();
					}
				}
				LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			return result <= 0 ? false : true;
		}

		/// <summary>
		/// Removes every row of the given origin. Returns true only when at least one row was
		/// deleted. Timeout, SQL and any other exceptions are logged, and false is returned.
		/// </summary>
		public bool deleteWhereProcedencia(string procedencia)
		{
			int result = 0;
			try
			{
				// No explicit Open here: Dapper opens a closed connection for the call and closes
				// it again afterwards, and finally closes it in any case.
				result = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia });
				LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			return result <= 0 ? false : true;
		}

		/// <summary>
		/// Deletes only rows where both the UUID and the origin match, so a UUID stored under
		/// another Procedencia is kept.
		/// </summary>
		public bool deleteWhereUUIDAndProcedencia(string instance, String procedencia)
		{
			int result = 0;
			try
			{
				result = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia });
				LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			return result <= 0 ? false : true;
		}

		public IEnumerable<JubilacionPensionRetiro> findAll()
		{
			IEnumerable<JubilacionPensionRetiro> result = null;
			try
			{
				// ToList reads every row into memory before the finally block closes the
				// connection; on failure the method returns null rather than an empty list.
				result = _Connection.Query<JubilacionPensionRetiro>(SQL_SELECT_All).ToList();
				LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			return result;
		}

		/// <summary>
		/// Builds the query with SqlKata so that JoinUtil can add its join based on the search
		/// parameters and origin, and then filters on this table's Procedencia column.
		/// </summary>
		public IEnumerable<JubilacionPensionRetiro> findAllProcedenciaFull(String procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
		{
			IEnumerable<JubilacionPensionRetiro> result = null;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					// The compiler is chosen from _TypeDB, so the generated SQL follows the
					// configured engine.
					var db = new SqlKata.Execution.QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB));
					// The table is aliased to its own name so that the qualified column names used
					// by the join helper and by the Where clause resolve.
					var consulta = db.Query("V12JubilacionPensionRetiros as V12JubilacionPensionRetiros");
					consulta = JoinUtil.joinUUIDCFDISATOrCFDILocal(consulta, parametrosBusquedaSQL, procedencia, "V12JubilacionPensionRetiros");
					consulta = consulta.Where("V12JubilacionPensionRetiros.Procedencia", procedencia);

					connection.Open();
					using (DbTransaction transaction = connection.BeginTransaction())
					{
						// The query runs on the transaction's connection; the transaction is used
						// only for this read and is disposed without a commit.
						result = consulta.Get<JubilacionPensionRetiro>(transaction);
					}
				}
				LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
				// The query's connection is disposed by its using block, so this finally block
				// only logs and does not touch the injected connection.
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
			}
			return result;
		}


		/// <summary>
		/// Both identifiers go through ConvertToLower.UUID before binding, while the origin is
		/// bound unchanged; all three columns must match.
		/// </summary>
		public JubilacionPensionRetiro findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, String UUID , String procedencia)
		{
			JubilacionPensionRetiro result = null;
			try
			{
				// FirstOrDefault returns the first matching row, or null when none matches, so a
				// null result can mean either no row or a logged exception.
				result = _Connection.Query<JubilacionPensionRetiro>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidPercepciones = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID) , Procedencia = procedencia }).FirstOrDefault();
				LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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

		/// <summary>
		/// Looks up a single row by UUID after passing it through ConvertToLower.UUID; it returns
		/// null when no row matches or when an error was logged.
		/// </summary>
		public JubilacionPensionRetiro findOne(String UUIDs)
		{
			JubilacionPensionRetiro result = null;
			try
			{
				_Connection.Open();
				result = _Connection.Query<JubilacionPensionRetiro>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
				LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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

		/// <summary>
		/// This contract member and the two below it are not implemented and always throw
		/// NotSupportedException.
		/// </summary>
		public IEnumerable<JubilacionPensionRetiro> findWHere(string whereConditions)
		{
			throw new NotSupportedException();
		}

		public bool isExist(string value)
		{
			throw new NotSupportedException();
		}

		public void save(JubilacionPensionRetiro value)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Matches on the entity's UUID property and rewrites every other column from the entity,
		/// so all fields must be filled in, not only the changed ones.
		/// </summary>
		public bool update(JubilacionPensionRetiro instance)
		{
			int result = 0;
			try
			{
				result = _Connection.Execute(SQL_UPDATE_SET_UUIDs, param: instance);
				LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
			}
			catch (TimeoutException e)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
			// Returns true when at least one row was updated; an unknown UUID gives 0 rows and
			// false, without any error being logged.
			return result <= 0 ? false : true;
		}
	}
}
