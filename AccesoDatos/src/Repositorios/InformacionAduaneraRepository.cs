/*
 * Reads and writes rows of the InformacionAduanera table with Dapper, keyed by UUID,
 * IdGuidConcepto and Procedencia. The two insert methods and deleteAll get a new connection from
 * DBConnection.GetConnection, built from the stored Configuracion and the database type parsed in
 * the constructor, and run inside a transaction. The other queries and deletes run straight on the
 * connection passed to the constructor. Each method logs caught errors through LoggerService and
 * returns 0, false or null instead of rethrowing. Each finally block closes the constructor's
 * connection.
 */
namespace AccesoDatos.Repositorios
{
    using System;
    using Dapper;
    using System.Data;
    using System.Linq;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Threading.Tasks;
    using Common.src.Enum;
    using Common.Enum;
    using Common.DataBases;
    using Common.Loggin;
    using Common.src.Utilerias; 
    using Common.src.Entidades;
    using Common.src.Model.Configuraciones;
    using AccesoDatos.Utilerias;
    using AccesoDatos.Contratos;

    /// <summary>
    /// Each public method is one self-contained call; no call has to come before another except
    /// that Dispose ends use of the constructor's connection.
    /// </summary>
    public class InformacionAduaneraRepository : IInformacionAduaneraRepository
    {
        #region Command SQL         
        
        /// <summary>
        /// Label passed to every Messages helper, so each log line names this table.
        /// </summary>
        static string OPERACION_ACTUAL = "InformacionAduanera";

        static string SQL_SELECT_All = "SELECT * From InformacionAduanera";
        static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM InformacionAduanera WHERE UUID = @UUID";
        /// <summary>
        /// The three conditions are ANDed, so a row must match the concept id, the UUID and the
        /// Procedencia at once; Dapper binds the parameters by these exact names.
        /// </summary>
        static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM InformacionAduanera " +
                                              " WHERE IdGuidConcepto = @IdGuidConcepto" +
                                              " and " +
                                              " UUID = @UUID" +
                                              " and " +
                                              " Procedencia = @Procedencia";

        /// <summary>
        /// Has no WHERE clause, so it empties the whole table.
        /// </summary>
        static string SQL_DELETE_All = "DELETE FROM InformacionAduanera";
        static string SQL_DELETE_WHERE = "DELETE FROM InformacionAduanera WHERE UUID = @UUID ";
        static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM InformacionAduanera WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        /// <summary>
        /// Filters on Procedencia alone, so it removes that origin's rows for every UUID.
        /// </summary>
        static string SQL_DELETE_WHERE_PROCEDENCIA= "DELETE FROM InformacionAduanera WHERE  Procedencia = @Procedencia ";
        /// <summary>
        /// Dapper fills the six parameters from the InformacionAduanera properties that have the
        /// same names.
        /// </summary>
        static string SQL_INSERT = "INSERT INTO InformacionAduanera (Numero,Fecha,Aduana,Procedencia,IdGuidConcepto,UUID)" +
                                    "VALUES(@Numero, @Fecha,@Aduana,@Procedencia,@IdGuidConcepto,@UUID);  ";

        /// <summary>
        /// IdGuidConcepto appears both in SET and in WHERE, so the value it is set to is the one it
        /// already has.
        /// </summary>
        static string SQL_UPDATE_SET_UUIDs = "UPDATE InformacionAduanera " +
                                        "SET Numero = @Numero, " +
                                        "Fecha = @Fecha, " +
                                        " Aduana = @Aduana, " +
                                        " Procedencia = @Procedencia, " +
                                        "IdGuidConcepto = @IdGuidConcepto WHERE  UUID= @UUID AND IdGuidConcepto = @IdGuidConcepto"; 
        #endregion
        /// <summary>
        /// Connection from the constructor, used by delete, the find methods, update and the
        /// Procedencia deletes, then closed in their finally blocks and disposed by Dispose.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer but is always replaced in the constructor with the type parsed from
        /// the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;        

        /// <summary>
        /// configuracion must not be null and must have a Server, because GestorBd is read here; a
        /// null connection throws before any field is set.
        /// </summary>
        public InformacionAduaneraRepository(IDbConnection Connection, Configuracion  configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            this._Connection = Connection;

            _configuracion = configuracion;
            // The parsed type is stored once and reused by every GetConnection call in add,
            // addAsync and deleteAll.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }               

        /// <summary>
        /// Returns the number of rows inserted, normally 1, or 0 when any exception was caught and
        /// logged.
        /// </summary>
        public int add(InformacionAduanera value)
        {
            int rows =0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the transaction rolls the
                    // insert back.
                    using (var transaction = connection.BeginTransaction())
                    {
                        rows = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug( Messages.add(OPERACION_ACTUAL));

            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // The local connection is already disposed by its using block; this closes the
                // constructor's connection.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return rows;
        }

        /// <summary>
        /// Same steps as add, but opens the connection and runs the insert asynchronously;
        /// BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(InformacionAduanera value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // OpenAsync is a DbConnection member, so GetConnection has to return a
                    // DbConnection here.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug( Messages.add(OPERACION_ACTUAL));

            }
            catch (System.TimeoutException ex)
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
        /// Runs SQL_DELETE_All in its own transaction on a new connection.
        /// </summary>
        public bool deleteAll()
        {
            int rows =0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        rows = connection.Execute(SQL_DELETE_All, null, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug( Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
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

            // An already empty table deletes 0 rows and gives false, the same result as a caught
            // failure.
            return rows >= 1;
        }        

        #region Committed

        /// <summary>
        /// Binds the UUID as given, without ConvertToLower.UUID, so the text must match the stored
        /// value exactly.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int rows =0;

            try
            {
                // Dapper opens the constructor's connection if it is closed; this method catches
                // only timeout and SQL Server errors, so any other exception reaches the caller
                // after the finally block runs.
                rows = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return rows >= 1;
        }

        /// <summary>
        /// Returns every row, an empty list for an empty table, or null after a caught error, so
        /// callers must handle null apart from empty.
        /// </summary>
        public IEnumerable<InformacionAduanera> findAll()
        {
            IEnumerable<InformacionAduanera> rows = null;

            try
            {
                // ToList reads all rows before the finally block closes the connection.
                rows = _Connection.Query<InformacionAduanera>(SQL_SELECT_All).ToList();
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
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

            return rows;
        }

        /// <summary>
        /// Returns the first row whose UUID matches, or null both when none matches and after a
        /// caught error.
        /// </summary>
        public InformacionAduanera findOne(string UUIDs)
        {
            InformacionAduanera rows = null;

            try
            {
                // The UUID goes through ConvertToLower.UUID before binding, unlike the UUID in the
                // delete methods.
                rows = _Connection.Query<InformacionAduanera>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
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

            return rows;
        }             

        /// <summary>
        /// UUIDRelacion is matched against the IdGuidConcepto column; the result is a list because
        /// several rows can share the same three values.
        /// </summary>
        public IEnumerable<InformacionAduanera> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<InformacionAduanera> rows = null;

            try
            {
                // Both ids go through ConvertToLower.UUID but procedencia is bound unchanged, so
                // its case must match the stored value.
                rows = _Connection.Query<InformacionAduanera>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidConcepto = ConvertToLower.UUID(UUIDRelacion),
                                                                                                            UUID = ConvertToLower.UUID(UUID),
                                                                                                            Procedencia = procedencia }).ToList();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return rows;
        }

        /// <summary>
        /// Dapper reads Numero, Fecha, Aduana, Procedencia, IdGuidConcepto and UUID from the
        /// instance's properties of the same names.
        /// </summary>
        public bool update(InformacionAduanera instance)
        {            
            int rows =0;

            try
            {
                // The WHERE clause filters on UUID and IdGuidConcepto, so only the line-item row
                // of that UUID and concept receives the new Numero, Fecha, Aduana and Procedencia.
                // Other line-item rows with the same UUID keep their own values.
                rows = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug( Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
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

            // True when at least one row matched both UUID and IdGuidConcepto; no match and a
            // caught error both give false.
            return rows >= 1;
        }

        /// <summary>
        /// Removes every concept row of one UUID that came from the given Procedencia, leaving that
        /// UUID's rows from other origins.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int rows =0;

            try
            {
                // Neither value goes through ConvertToLower.UUID here, so both must match the
                // stored text exactly.
                rows = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid,  Procedencia= procedencia  });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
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

            return rows >= 1;
        }

        /// <summary>
        /// SuppressFinalize is called after Dispose(true) has already released the constructor's
        /// connection.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released, since only the managed connection is held.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting the field to null after disposing makes a second Dispose call do
                // nothing.
                if (this._Connection != null)
                {
                    this._Connection.Dispose();
                    this._Connection = null;
                }
            }
        }

        /// <summary>
        /// Returns true when at least one row with that Procedencia was deleted; for example two
        /// matching rows give rows = 2 and true, none gives false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {            
            int rows = 0;

            try
            {
                // SqlException only catches errors from the SQL Server provider; errors from other
                // providers are caught by the general Exception handler.
                rows = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new {Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException time)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(time, OPERACION_ACTUAL));
            }
            catch (SqlException sql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sql, OPERACION_ACTUAL));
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

            return rows >= 1;
        }

        #endregion
    }
}
