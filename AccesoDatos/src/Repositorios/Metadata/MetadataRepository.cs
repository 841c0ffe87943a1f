/*
 * Reads and writes rows of the Metadatos table through Dapper, with one query built through
 * SqlKata, and several operations come in sync and async pairs. Every method except
 * findAllProcedenciaFull opens its own connection from DBConnection.GetConnection, using the
 * configuration and engine type fixed in the constructor. It runs its one statement inside a
 * transaction that it commits, and the using block disposes that connection. Most methods do not
 * rethrow errors: they log them under OPERACION_ACTUAL and return their default value, which is 0,
 * false or null. The injected connection is shared state that the finally blocks close, but no
 * statement runs on it.
 */
using AccesoDatos.src.Contratos.Metadata_;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Metadatos;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Metadata
{
    using Metadata = Common.src.Entidades.Metadatos.Metadata;

    /// <summary>
    /// Implements IMetadataRepository with one table as its target. A caller cannot tell a logged
    /// failure from an empty result, because both end in the same default value.
    /// </summary>
    public class MetadataRepository : IMetadataRepository
    {

        /// <summary>
        /// Only checked for null and closed in finally blocks. Every query runs on a fresh
        /// connection obtained from DBConnection instead of on this one.
        /// </summary>
        private IDbConnection _Connection;
        private Common.src.Model.Configuraciones.Configuracion _configuracion;


        /// <summary>
        /// The Sqlite default is always overwritten in the constructor. The value picks both the
        /// connection type and, in findAllProcedenciaFull, the SqlKata compiler.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Tag passed to every Messages call, so log lines from this repository can be told apart
        /// from those of other operations.
        /// </summary>
        private static string OPERACION_ACTUAL = "Metadatos";

        /// <summary>
        /// The configuration is dereferenced here to read Server.GestorBd, so a null configuration
        /// throws NullReferenceException instead of ArgumentNullException. The string given to
        /// ArgumentNullException becomes the parameter name, not the message.
        /// </summary>
        public MetadataRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            this._Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);

        }

        /// <summary>
        /// Has no trailing space or WHERE, so findWHere and findWHereAsync append their condition
        /// text directly after the table name.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * From Metadatos";
        /// <summary>
        /// Used only by findOne. Matches UUID exactly, so the stored case must match the parameter
        /// after its conversion.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Metadatos WHERE UUID = @UUID";
        private static string SQL_DELETE_All = "DELETE FROM Metadatos";
        /// <summary>
        /// Selects only the Status column. Rows mapped from it into Metadata therefore have every
        /// other property at its default.
        /// </summary>
        private static string SQL_SELECT_WHERE_ESTATUS = "SELECT Status FROM Metadatos WHERE UUID = @UUID";
        /// <summary>
        /// Removes every row sharing one Procedencia value, so one call can affect many rows.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Metadatos WHERE  Procedencia = @Procedencia ";
        
        #region ADD


        private static string SQL_INSERT = "INSERT INTO Metadatos " +
         "(RFCEmisor,RazonSocialEmisor,RFCReceptor,RazonSocialReceptor,FechaEmision,FechaCertificacion,PACCertificador,Total,Tipo,Status,URL,FechaCancelacion,Motivo,UUIDSutitucion,Cancelable,EstatusCancelacion,Procedencia,UUID) " +
         "VALUES (@RFCEmisor,@RazonSocialEmisor,@RFCReceptor,@RazonSocialReceptor,@FechaEmision,@FechaCertificacion,@PACCertificador,@Total,@Tipo,@Status,@URL,@FechaCancelacion,@Motivo,@UUIDSutitucion,@Cancelable,@EstatusCancelacion,@Procedencia,@UUID); ";

        /// <summary>
        /// Returns the rows inserted, normally 1, or 0 when an error was logged. A null value
        /// throws before the try block, so that exception reaches the caller unlogged.
        /// </summary>
        public int add(Metadata value)
        {
            int resultado = 0;
            if (value == null) throw new ArgumentNullException("value");
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    // If Execute throws, the transaction is disposed without Commit, and ADO.NET
                    // rolls it back, so no partial insert remains.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (System.Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on success and on logged failure alike. It marks the end of the call even
                // though the connection was already disposed by the using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Same statement and return value as add, but with no null guard. A null value reaches
        /// Dapper inside the try and ends as a logged error with the result 0.
        /// </summary>
        public async Task<int> addAsync(Metadata value)
        {
            int resultado = 0;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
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
        #endregion

        #region DELETE

        private static string SQL_DELETE_WHERE = "DELETE FROM Metadatos WHERE UUID = @UUID ";
        /// <summary>
        /// Binds UUIDs as given, without the conversion findOne applies. Returns true when at least
        /// one row matched, so a UUID not in the table gives false.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The anonymous object supplies the @UUID parameter. Its property name has
                        // to match the SQL name exactly.
                        resultado = connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));

            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));

            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        #endregion

		#region DELETEALL

		/// <summary>
		/// Wipes the whole table in one transaction. On an already empty table Execute returns 0,
		/// so the method returns false although nothing failed.
		/// </summary>
		public bool deleteAll()
		{
			int resultado = 0;
			try
			{
				using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
				{
					connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }
                }
				LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
			}
			catch (System.TimeoutException te)
			{
				LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));

			}
			catch (System.Data.SqlClient.SqlException sqlEx)
			{
				LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
			}
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
			{
				_Connection.Close();
				LoggerService.LogDebug(Messages.CONEXION_CLOSE());
			}
			return resultado >= 1;
		}

		#endregion

		#region FIND_ALL

		/// <summary>
		/// Materializes the rows with ToList while the connection is still open. The result is an
		/// empty list when the table has no rows and null only after a logged error.
		/// </summary>
		public IEnumerable<Metadata> findAll()
        {
            IEnumerable<Metadata> lista = null;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        lista = connection.Query<Metadata>(SQL_SELECT_All,transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));

            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return lista;
        }
        
        #endregion

        #region FIND_ONE

        /// <summary>
        /// Returns the first matching row, or null when no row matches or an error was logged.
        /// </summary>
        public Metadata findOne(string UUID)
        {
            Metadata resultado = null;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID passes through ConvertToLower.UUID before binding, unlike
                        // delete and the status lookups, which bind their UUID as received.
                        resultado = connection.Query<Metadata>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUID) }, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));

            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                // Logs the close through LogError, not LogDebug as the other methods do, so it
                // appears at error level on every call.
                LoggerService.LogError(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        #endregion

        #region FIND_WHERE

        /// <summary>
        /// whereConditions is appended verbatim to the SELECT, so it has to begin with a space and
        /// the WHERE keyword. For example " WHERE Procedencia = 'X'" yields "SELECT * From
        /// Metadatos WHERE Procedencia = 'X'". Null or empty text returns every row.
        /// </summary>
        public IEnumerable<Metadata> findWHere(string whereConditions)
        {
            IEnumerable<Metadata> lista = null;
            try
            {
                string sql = SQL_SELECT_All + whereConditions;

                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        lista = connection.Query<Metadata>(sql, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));

            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return lista;
        }

        /// <summary>
        /// Busca por una condición de WHERE en la tabla de metadatos
        /// </summary>
        /// <param name="wshereConditions"></param>
        /// <returns></returns>
        public async Task<IEnumerable<Metadata>> findWHereAsync(string wshereConditions = null)
        {
            IEnumerable<Metadata> lista = null;
            try
            {
                // With the default null argument, concatenation adds nothing and the query returns
                // the whole table, the same as findAll.
                string sql = SQL_SELECT_All + wshereConditions;

                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // No ToList is applied here, unlike the sync version. The sequence Dapper
                        // returns is handed back directly after the connection is disposed.
                        lista = await connection.QueryAsync<Metadata>(sql, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));

            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return lista;
        }
        #endregion

        #region UPDATE
        /// <summary>
        /// Overwrites every column except UUID, which serves only as the key. Properties left null
        /// on the instance therefore clear the stored values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE Metadatos SET RFCEmisor = @RFCEmisor,RazonSocialEmisor = @RazonSocialEmisor,RFCReceptor = @RFCReceptor,RazonSocialReceptor = @RazonSocialReceptor,FechaEmision = @FechaEmision,FechaCertificacion = @FechaCertificacion,PACCertificador = @PACCertificador,Total = @Total,Tipo = @Tipo,Status = @Status,URL = @URL,FechaCancelacion = @FechaCancelacion, Motivo=@Motivo, UUIDSutitucion=@UUIDSutitucion, Cancelable=@Cancelable, EstatusCancelacion=@EstatusCancelacion, Procedencia=@Procedencia WHERE  UUID = @UUID";
        /// <summary>
        /// Returns true when the row keyed by instance.UUID existed and was updated, and false when
        /// no row has that UUID or an error was logged.
        /// </summary>
        public bool update(Metadata instance)
        {
            int resultado = 0;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }
            return resultado >= 1;
        }

        #endregion

        #region FIND_WHERE_ESTATUS
        /// <summary>
        /// Returns the Status text of the row, or null for three different reasons: a null uuid, no
        /// matching row, or a logged error.
        /// </summary>
        public async Task<string> findWhereEstatusAsync(string uuid)
        {
            string estatus = null;
            Metadata item = null;
            try
            {
                // A null uuid skips the database entirely. The method logs the case and falls
                // through with item still null, so it returns null.
                if (uuid != null)
                {
                    using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        await connection.OpenAsync();

                        using (var transaction = connection.BeginTransaction())
                        {
                            // QueryFirstOrDefaultAsync yields null when the UUID has no row, which
                            // leaves estatus null below.
                            item = await connection.QueryFirstOrDefaultAsync<Metadata>(SQL_SELECT_WHERE_ESTATUS, new { UUID = uuid }, transaction: transaction);
                            transaction.Commit();
                        }
                    }
                }
                else
                {
                    // The log level is passed explicitly as LOG_INFO even though LogError is
                    // called.
                    LoggerService.LogError("UUID null en findWhereEstatusAsync CFDI_SAT", TipoLog.LOG_INFO);
                }


                if (item != null)
                {
                    estatus = item?.Status;
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));

            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, "findWhereEstatusAsync", OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return estatus;
        }

        #endregion

        #region UPDATE_ESTATUS
        private static string SQL_UPDATE_SET_UUID_Estatus = "UPDATE Metadatos SET Status = @Status, Cancelable = @Cancelable, EstatusCancelacion = @EstatusCancelacion WHERE  UUID = @UUID";
        /// <summary>
        /// Changes only Status, Cancelable and EstatusCancelacion, and leaves the other columns of
        /// the row as they were. Returns true when the uuid matched a row.
        /// </summary>
        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            int resultado = 0;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUID_Estatus, new { UUID = uuid, Status = estatus, Cancelable = cancelable, EstatusCancelacion = estatusCancelacion }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }
            return resultado >= 1;
        }


        /// <summary>
        /// Blocking twin of updateEstatusAsync, with the same statement, parameters and return
        /// rule.
        /// </summary>
        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            int resultado = 0;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID_Estatus, new { UUID = uuid, Status = estatus, Cancelable = cancelable, EstatusCancelacion = estatusCancelacion }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }
            return resultado >= 1;
        }
        #endregion

        #region FIND_WHERE_ESTATUS
        /// <summary>
        /// Blocking twin of findWhereEstatusAsync, except that a null uuid is still sent to the
        /// database, where it matches no row and gives null.
        /// </summary>
        public string findWhereEstatus(string uuid)
        {
            string estatus = null;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        Metadata item = connection.Query<Metadata>(SQL_SELECT_WHERE_ESTATUS, new { UUID = uuid }, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                        // item is checked inside the transaction block after Commit. Only its
                        // Status is read, since the query fills no other property.
                        if (item != null)
                        {
                            estatus = item.Status;
                        }
                    }


                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return estatus;
        }

        #endregion

        /// <summary>
        /// Returns true when at least one row with this Procedencia was deleted. Procedencia is
        /// matched exactly, so no row or an error both give false.
        /// </summary>
        public bool deleteByProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));

            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlEx, OPERACION_ACTUAL));

            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));

            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Rows of this Procedencia, filtered through SqlKata so the SQL follows the configured
        /// engine. parametrosBusquedaSQL and orderBy are not read, as in the other
        /// findAllProcedenciaFull methods. Null when an error was logged.
        /// </summary>
        public IEnumerable<Metadata> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Metadata> metadatos = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler is chosen from _TypeDB so that SqlKata emits SQL in the dialect
                    // of the configured engine. The factory is built before Open and uses the same
                    // connection.
                    var queryFactory = new QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB));
                    connection.Open();
                    // ToList runs the query while the connection is open, so the returned list
                    // stays usable after the using block disposes it. No transaction wraps this
                    // read.
                    metadatos = queryFactory.Query("Metadatos").Where("Procedencia", procedencia).Get<Metadata>().ToList();
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                // Only this single catch exists here, so timeouts and SQL errors are logged
                // through the generic message and the method returns null.
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return metadatos;
        }
    }

}
