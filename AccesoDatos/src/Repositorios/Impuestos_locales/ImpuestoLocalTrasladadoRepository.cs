/*
 * Reads and writes rows of the ImpuestosTrasladadosLocales table, selecting them by UUID, by
 * Procedencia or by both. Each method gets a fresh connection from DBConnection.GetConnection
 * using the stored Configuracion and the database type parsed in the constructor. It then runs one
 * Dapper statement inside a transaction and commits. Errors are caught and logged, so callers
 * receive 0, false or null instead of an exception. The finally blocks close the connection handed
 * to the constructor. findAllProcedenciaFull builds its SELECT with SqlKata instead of a fixed
 * string.
 */
using AccesoDatos.src.Contratos.Impuestos_locales;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.ImpuestosLocales;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Compilers;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Impuestos_locales
{
	/// <summary>
	/// Needs a non-null connection, which the constructor checks, and a non-null configuracion
	/// whose Server.GestorBd the constructor reads. A null configuracion fails there with a
	/// NullReferenceException rather than the ArgumentNullException.
	/// </summary>
	public class ImpuestoLocalTrasladadoRepository : IImpuestoLocalTrasladadoRepository
	{
		#region Constructor


		/// <summary>
		/// Kept only so each finally block can call Close on it; the SQL itself runs on connections
		/// created per call.
		/// </summary>
		private IDbConnection _Connection = null;
		/// <summary>
		/// Passed to DBConnection.GetConnection in every method to build that call's connection.
		/// </summary>
		private Configuracion _configuracion = null;
		
		/// <summary>
		/// Passed to every Messages helper so each log entry names this table.
		/// </summary>
		private static string OPERACION_ACTUAL = "ImpuestosTrasladadosLocales";

		private static string SQL_SELECT_All = "SELECT * FROM ImpuestosTrasladadosLocales";
		/// <summary>
		/// Used by findOne, which lowercases the UUID before binding it.
		/// </summary>
		private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM ImpuestosTrasladadosLocales WHERE UUID = @UUID";
		private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM ImpuestosTrasladadosLocales  WHERE UUID = @UUID AND Procedencia = @Procedencia";

		/// <summary>
		/// Has no WHERE clause, so deleteAll empties the whole table.
		/// </summary>
		private static string SQL_DELETE_All = "DELETE FROM ImpuestosTrasladadosLocales";
		private static string SQL_DELETE_WHERE = "DELETE FROM ImpuestosTrasladadosLocales WHERE UUID = @UUID ";
		/// <summary>
		/// Removes every row of one Procedencia, whatever its UUID.
		/// </summary>
		private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM ImpuestosTrasladadosLocales WHERE  Procedencia = @Procedencia ";
		private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM ImpuestosTrasladadosLocales WHERE UUID = @UUID AND Procedencia = @Procedencia ";

		private static string SQL_INSERT = "INSERT INTO ImpuestosTrasladadosLocales (Impuesto,Tasa,Importe,IdGuidImpuestoLocal,Procedencia,UUID) VALUES (@Impuesto,@Tasa,@Importe,@IdGuidImpuestoLocal,@Procedencia,@UUID); ";

		/// <summary>
		/// Impuesto, IdGuidImpuestoLocal and Procedencia appear in both SET and WHERE, so a matched
		/// row keeps the same values in them. If any of these or UUID differs from the stored row,
		/// nothing matches and update returns false.
		/// </summary>
		private static string SQL_UPDATE_SET_UUIDs = "UPDATE ImpuestosTrasladadosLocales SET Impuesto = @Impuesto, Tasa = @Tasa,  Importe = @Importe,  IdGuidImpuestoLocal = @IdGuidImpuestoLocal,  Procedencia = @Procedencia WHERE  UUID = @UUID AND IdGuidImpuestoLocal = @IdGuidImpuestoLocal AND Procedencia = @Procedencia AND Impuesto = @Impuesto";



		/// <summary>
		/// Replaced in the constructor. It decides which connection kind GetConnection returns and
		/// which SqlKata compiler findAllProcedenciaFull uses.
		/// </summary>
		private TypeDB _TypeDB = TypeDB.SqlServer;

		
		/// <summary>
		/// Constructor que indica la connexion activa del Sistema
		/// </summary>
		/// <param name="Connection">Connexión a la base de datos</param>
		public ImpuestoLocalTrasladadoRepository(IDbConnection Connection, Configuracion configuracion)
		{

			// Fail-fast if a connection is not valid
			if (Connection == null)
				throw new ArgumentNullException("A valid database connection is required Connection");
			_Connection = Connection;
			_configuracion = configuracion;
			// Parses the configured database-manager string once, so later calls don't repeat the
			// parse.
			_TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
		}
		#endregion


		#region implements IRepository


		/// <summary>
		/// Returns the row count Dapper reports for the INSERT, 1 for one inserted row, or 0 when
		/// any exception was caught and logged.
		/// </summary>
		public int add(Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales value)
		{
			int resultado = 0;
			try
			{

				// The using block disposes this per-call connection even when an exception is
				// thrown.
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{

					connection.Open();
					// If Execute throws, Commit is skipped, and disposing the uncommitted
					// transaction rolls the insert back.
					using (var transaction = connection.BeginTransaction())
					{
						resultado = connection.Execute(SQL_INSERT, value,transaction);
						transaction.Commit();
					}
				}
				// Reached only after a successful commit, so the debug entry is written only for
				// inserts that went through.
				LoggerService.LogDebug(Messages.add( OPERACION_ACTUAL));


			}
			catch (System.TimeoutException ex)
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
				// Runs on success and failure alike, closing the constructor connection and
				// logging the close.
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
			}
			return resultado;
		}



		/// <summary>
		/// Only the open and the INSERT are awaited; BeginTransaction and Commit run synchronously.
		/// The results and error handling match add.
		/// </summary>
		public async Task<int> addAsync(Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales value)
		{
			int resultado = 0;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					await connection.OpenAsync();
					using (var transaction = connection.BeginTransaction())
					{
						resultado = await connection.ExecuteAsync(SQL_INSERT, value,transaction);
						transaction.Commit();
					}
				}	
				LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
			}
			catch (System.TimeoutException ex)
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
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
			}

			return resultado;
		}

		/// <summary>
		/// The UUID is bound exactly as received, unlike findOne, which lowercases it. A UUID with
		/// three rows gives resultado 3 and true; no match or a logged error gives false.
		/// </summary>
		public bool delete(string  instance)
		{
			int resultado = 0;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					connection.Open();
					using (var transaction = connection.BeginTransaction())
					{
						// Every row with that UUID is removed in one statement, whatever its
						// Procedencia.
						resultado = connection.Execute(SQL_DELETE_WHERE, new { UUID = instance },transaction);
						transaction.Commit();
					}
				}
				LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL) );
			}
			catch (System.TimeoutException ex)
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
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
			}
			return resultado >= 1 ? true : false;
		}

		/// <summary>
		/// An already empty table deletes 0 rows and so also returns false, the same as a failure.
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
				LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
				

			}
			catch (System.TimeoutException ex)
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
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
			}
			return resultado>=1?true:false;
		}


		/// <summary>
		/// Returns true when at least one row of that Procedencia was removed, and false when none
		/// matched or an error was logged.
		/// </summary>
		public bool deleteWhereProcedencia(string procedencia)
		{
			int resultado = 0;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					connection.Open();
					using (var transaction = connection.BeginTransaction())
					{
						// Timeout, SQL and any other exceptions are caught below and logged.
						resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia },transaction);
						transaction.Commit();
					}
				}

				LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));


			}
			catch (System.TimeoutException ex)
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
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
			}
			return resultado >= 1 ? true : false;
		}

		/// <summary>
		/// Narrower than delete and deleteWhereProcedencia, because a row must match both the UUID
		/// and the Procedencia. The UUID is bound as received.
		/// </summary>
		public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
		{
			int resultado = 0;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					connection.Open();
					using (var transaction = connection.BeginTransaction())
					{
						resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
						transaction.Commit();
					}
				}
				LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));


			}
			catch (System.TimeoutException ex)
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
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
			}
			return resultado >= 1 ? true : false;
		}

		/// <summary>
		/// Returns null when an error was logged and an empty list when the table has no rows, so
		/// callers can tell the two apart.
		/// </summary>
		public IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales> findAll()
		{
			IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales> resultado = null;
			try
			{

				using (DbConnection connection = DBConnection.GetConnection(_configuracion,_TypeDB))
				{

					connection.Open();
					using (var transaction = connection.BeginTransaction())
					{
						// ToList builds the full result while the connection is still open, before
						// the using blocks dispose it.
						resultado = connection.Query<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales>(SQL_SELECT_All, null, transaction).ToList();
						transaction.Commit();
					}
				}
				LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));


			}
			catch (System.TimeoutException ex)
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
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
			}
			return resultado;
		}


		/// <summary>
		/// Obtine todo las tablas relacionadas por procedencia
		/// </summary>
		/// <param name="procedencia">Valor que identifica si el resgitors clasificado de los XML son Caputados (cfdi) o SAT (cfdisat).</param>
		/// <param name="parametrosBusquedaSQL">Parametros de la busqueda SQL.</param>
		/// <param name="orderBy">Ascendente (ASC)  Descendente (DESC).</param>
		/// <returns></returns>
		public IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
		{
			// Stays null unless the query completes, so any caught exception yields null rather
			// than an empty sequence.
			IEnumerable<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales> resultado = null;
			try
			{

				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					// The SqlKata compiler is chosen from _TypeDB, so the generated SQL follows
					// the configured database type. The factory timeout is 30.
					var conne = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), timeout: 30);
					// The alias equals the table name, so the join helper and the filter below can
					// qualify columns as ImpuestosTrasladadosLocales.
					var query = conne.Query("ImpuestosTrasladadosLocales as ImpuestosTrasladadosLocales");
					// The join is delegated to JoinUtil, which receives the search parameters, the
					// procedencia and the table name used to qualify columns.
					query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "ImpuestosTrasladadosLocales");

					// Building the query does not touch the database; only the Get call below
					// sends it.
					query = query.Where("ImpuestosTrasladadosLocales.Procedencia", procedencia);

					connection.Open();
					using (var transaction = connection.BeginTransaction())
					{
						// This read opens a transaction but never commits it; the transaction is
						// disposed when the block ends.
						resultado = query.Get<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales>(transaction, 100000000);
					}
				}
				LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));


			}
			catch (System.TimeoutException ex)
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
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
			}
			return resultado;
		}

		/// <summary>
		/// Binds the lowercased UUID and keeps only the first row returned. A UUID with several
		/// rows therefore yields just one of them, in whatever order the database returns them, and
		/// null when nothing matches or an error was logged.
		/// </summary>
		public Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales findOne(string UUIDs)
		{
		   Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales resultado = null;
			try
			{

				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					
					connection.Open();
					using (var transaction = connection.BeginTransaction())
					{
						resultado = connection.Query<Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales>(SQL_SELECT_WHERE_UUIDs,  new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
						// Committing a read-only transaction changes no data; it ends the
						// transaction before disposal.
						transaction.Commit();
					}
				}


			}
			catch (System.TimeoutException ex)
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
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
			}
			return resultado;
		}


		/// <summary>
		/// Returns true when at least one row matched the four-column WHERE, and false when none
		/// did or an error was logged.
		/// </summary>
		public bool update(Common.src.Entidades.ImpuestosLocales.ImpuestosTrasladadosLocales instance)
		{
			int resultado = 0;
			try
			{
				using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					connection.Open();
					using (var transaction = connection.BeginTransaction())
					{
						// The WHERE clause matches on UUID, IdGuidImpuestoLocal, Procedencia and
						// Impuesto (all the invoice's local taxes share IdGuidImpuestoLocal), so
						// only the row of that local tax receives the new Tasa and Importe.
						resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction);
						transaction.Commit();
					}
				}
				LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

				
			}
			catch (System.TimeoutException ex)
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
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
			}
			return resultado >= 1 ? true : false;
		}

		#endregion
	}
}
