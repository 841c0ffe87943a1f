/*
 * Stores and reads CuentaPredial rows in the CuentaPredial table with Dapper, finding a row by
 * UUID and grouping rows by Procedencia. The constructor reads the database kind from
 * configuration. add, addAsync, deleteAll and both Procedencia deletes each get a connection from
 * DBConnection.GetConnection, run one statement in a transaction and commit it. delete, findAll,
 * findOne and update use the injected _Connection instead. These methods catch timeout, SQL and
 * other exceptions, log them through LoggerService and return 0, false or null instead of
 * throwing. Each of their finally blocks closes the injected _Connection and logs the close.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios
{
    /// <summary>
    /// The repository disposes the connection passed to its constructor, so it owns that connection
    /// from then on.
    /// </summary>
    public class CuentaPredialRepository : ICuentaPredialRepository
    {
        /// <summary>
        /// Injected connection used by delete, findAll, findOne and update. Every data method
        /// closes it in its finally block, including those that run on their own connection, and
        /// Dispose releases it and sets it to null.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Supplies the database kind and the settings DBConnection.GetConnection uses for the
        /// per-call connections of the transactional methods.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Label passed to each Messages builder so that log lines name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "CuentaPredial";

        private static string SQL_SELECT_All = "Select * From CuentaPredial";

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CuentaPredial WHERE UUID = @UUID";

        private static string SQL_DELETE_All = "DELETE FROM CuentaPredial";

        private static string SQL_DELETE_WHERE = "DELETE FROM CuentaPredial WHERE UUID = @UUID ";

        /// <summary>
        /// Both conditions must hold, so a row with the given UUID but another Procedencia is kept.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM CuentaPredial WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CuentaPredial WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// The parameter names match CuentaPredial property names, which Dapper binds from the
        /// object passed to Execute.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO CuentaPredial (Numero,IdGuidConcepto,Procedencia,UUID) " +
                                            "VALUES (@Numero,@IdGuidConcepto,@Procedencia,@UUID);";

        /// <summary>
        /// UUID appears only in the WHERE clause, so update finds the row by it and cannot change
        /// it. The other three columns are always overwritten.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CuentaPredial SET Numero = @Numero,  IdGuidConcepto = @IdGuidConcepto,  Procedencia = @Procedencia " +
                                                   "WHERE  UUID = @UUID";


        /// <summary>
        /// The constructor replaces this Sqlite initializer with the value parsed from
        /// configuracion.Server.GestorBd.
        /// </summary>
        TypeDB _TypeDB = TypeDB.Sqlite;

        #region contructor
        /// <summary>
        /// configuracion must be non-null and have a Server, because GestorBd is read here. The
        /// null check covers only the connection.
        /// </summary>
        public CuentaPredialRepository(IDbConnection Connection, Configuracion configuracion)

        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);

        }

        #endregion constructor

        #region crud

        /// <summary>
        /// Returns the number of rows inserted: 1 when the insert commits, or 0 when an exception
        /// was caught and logged.
        /// </summary>
        public int add(CuentaPredial value)
        {
            int totalRows = 0;
            try
            {

                 using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped, and disposing the uncommitted
                    // transaction rolls it back, so the row is not kept.
                    using (var transaction = connection.BeginTransaction())
                    {
                        totalRows = connection.Execute(SQL_INSERT, value, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                // This closes the injected connection. The connection used above was already
                // disposed when its using block ended.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return totalRows;

        }


        /// <summary>
        /// Follows the same flow as add, but awaits the open and the insert, while BeginTransaction
        /// and Commit stay synchronous. Errors are caught inside, so the task completes with 0
        /// instead of faulting.
        /// </summary>
        public async Task<int> addAsync(CuentaPredial value)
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
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
        /// Deletes by UUID on the injected connection without a transaction. The UUID is bound as
        /// given, and the method returns true only when at least one row was removed.
        /// </summary>
        public bool delete(string instance)
        {
            int totalRows = 0;
            try
            {
                // The connection is opened explicitly here, and the finally block closes it again
                // whatever happens.
                _Connection.Open();
                totalRows = _Connection.Execute(
                    SQL_DELETE_WHERE,
                    new
                    {
                        UUID = instance
                    });
            }
            catch (TimeoutException)
            {
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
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

            return totalRows >= 1;
        }

        /// <summary>
        /// Returns true only when some row was removed. On an empty table, 0 rows deleted gives 0
        /// &gt;= 1, so it returns false even though nothing failed.
        /// </summary>
        public bool deleteAll()
        {
            int totalRows = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The statement takes no parameters, so null is passed for them.
                        totalRows = connection.Execute(SQL_DELETE_All, null, transaction);

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return totalRows >= 1;
        }

        /// <summary>
        /// Dapper opens the closed injected connection for the query, and ToList reads every row
        /// before the finally block closes it. When an exception was caught, the method returns
        /// null, not an empty list.
        /// </summary>
        public IEnumerable<CuentaPredial> findAll()
        {
            IEnumerable<CuentaPredial> distinitivo = null;
            try
            {
                distinitivo = _Connection.Query<CuentaPredial>(
                    SQL_SELECT_All
                    ).ToList();
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return distinitivo;


        }

        /// <summary>
        /// Returns the first matching row. It returns null both when no row has the UUID and when
        /// an exception was logged, so callers cannot tell the two cases apart.
        /// </summary>
        public CuentaPredial findOne(string UUIDs)
        {
            CuentaPredial distinitivo = null;
            try
            {
                distinitivo = _Connection.Query<CuentaPredial>(
               SQL_SELECT_WHERE_UUIDs,
               new
               {
                   UUID = ConvertToLower.UUID(UUIDs)
               }
               ).FirstOrDefault();

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return distinitivo;
        }

        /// <summary>
        /// Runs with no explicit open and no transaction, so Dapper opens the injected connection.
        /// Returns false when no row has instance.UUID, for example when the entity was never
        /// inserted.
        /// </summary>
        public bool update(CuentaPredial instance)
        {

            int totalRows = 0;
            try
            {
                totalRows = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return totalRows >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // totalRows stays 0 when Execute never completes, and that is what turns a caught
            // error into a false result.
            int totalRows = 0;
            try
            {
                 using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        {
                            totalRows = connection.Execute(
                                SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                                new
                                {
                                    UUID = uuid,
                                    Procedencia = procedencia
                                }, transaction);
                        }
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return totalRows >= 1;
        }

        public IEnumerable<CuentaPredial> findWHere(string whereConditions)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Releases the injected connection through Dispose(bool), then tells the GC not to run a
        /// finalizer for this instance.
        /// </summary>
        public void Dispose()

        {

            Dispose(true);

            GC.SuppressFinalize(this);

        }
        /// <summary>
        /// Work is done only on the managed path. Setting the field to null makes a second Dispose
        /// call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)

        {

            if (disposing)

            {

                if (_Connection != null)

                {

                    _Connection.Dispose();

                    _Connection = null;

                }

            }

        }

        #endregion crud


        /// <summary>
        /// Removes every row with this Procedencia, whatever its UUID. Timeout, SQL and any other
        /// errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int totalRows = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        {
                            // Matches on Procedencia alone. If three rows share the value, all
                            // three are deleted in one commit and the method returns true.
                            totalRows = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                            {
                                Procedencia = procedencia
                            }, transaction);
                        }
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return totalRows >= 1;
        }

        public void save(CuentaPredial value)
        {
            throw new NotImplementedException();
        }

        public bool isExist(string value)
        {
            throw new NotImplementedException();
        }
    }
}
