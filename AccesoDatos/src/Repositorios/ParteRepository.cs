/*
 * Reads and writes rows of the Parte table with Dapper, which maps each Parte property to the
 * @-named SQL parameter of the same name. Inserts and the full delete get their own connection
 * from DBConnection.GetConnection and run inside a transaction. The lookups, update and filtered
 * deletes run on the connection injected at construction, which Dapper opens when needed and each
 * finally block closes. Most methods catch and log failures through LoggerService, so callers get
 * 0, false or null instead of an exception. Dispose releases the injected connection, and the
 * repository cannot be used after that.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.Utilerias;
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
    /// Keeps one injected connection for its whole lifetime and owns it, since Dispose disposes it.
    /// </summary>
    public class ParteRepository : ICRUD_CFDI<Common.src.Entidades.Parte>, IParteRepository
    {

        /// <summary>
        /// Shared by all calls; it is closed at the end of every method but disposed only in
        /// Dispose.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Supplies the database type and the settings for the new connections that add, addAsync
        /// and deleteAll create.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Passed to every Messages helper so that log entries name the Parte table.
        /// </summary>
        private static String OPERACION_ACTUAL = "Parte";
        /// <summary>
        /// Starts as SqlServer, but the constructor always replaces it with the value parsed from
        /// the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;


        #region Sentencias SQL
        private static String SQL_SELECT_All = "SELECT * From Parte";
        /// <summary>
        /// Matches on UUID alone. If several rows share a UUID, findOne keeps the first one
        /// returned, and with no ORDER BY which row comes first is not fixed.
        /// </summary>
        private static String SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Parte WHERE UUID = @UUID";

        private static String SQL_DELETE_All = "DELETE FROM Parte";
        /// <summary>
        /// Removes every row with the UUID, whatever its Procedencia;
        /// SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID limits the delete to one origin.
        /// </summary>
        private static String SQL_DELETE_WHERE = "DELETE FROM Parte WHERE UUID = @UUID ";
        private static String SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM Parte WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static String SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Parte WHERE  Procedencia = @Procedencia ";

        private static String SQL_INSERT = "INSERT INTO Parte "
            + "(Cantidad"
            + ",Unidad"
            + ",NoIdentificacion"
            + ",Descripcion"
            + ",ValorUnitario"
            + ",ClaveProductoServicio"
            + ",Procedencia"
            + ",IdGuidConcepto"
            + ",UUID)"
            + "VALUES("
            + "@Cantidad"
            + ",@Unidad"
            + ",@NoIdentificacion"
            + ",@Descripcion"
            + ",@ValorUnitario"
            + ",@ClaveProductoServicio"
            + ",@Procedencia"
            + ",@IdGuidConcepto"
             + ",@UUID);  ";


        /// <summary>
        /// Rewrites every column except UUID, which serves only as the key. The instance must
        /// therefore carry every field, not just the changed ones, and null properties overwrite
        /// stored values with NULL.
        /// </summary>
        private static String SQL_UPDATE_SET_UUIDs = "UPDATE Parte "
           + "SET Cantidad = @Cantidad, "
           + "Unidad = @Unidad, " +
           " NoIdentificacion = @NoIdentificacion, " +
           " Descripcion = @Descripcion, " +
           " ValorUnitario = @ValorUnitario , ClaveProductoServicio = @ClaveProductoServicio, " +
           " Procedencia = @Procedencia," +
           " IdGuidConcepto = @IdGuidConcepto " +
           "WHERE  UUID= @UUID";
        #endregion
        /// <summary>
        /// Only the connection is checked for null. A null configuracion, or one with no Server,
        /// throws NullReferenceException when GestorBd is read.
        /// </summary>
        public ParteRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            this._Connection = Connection;
            this._configuracion = configuracion;

            this._TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        public int add(Parte value)
        {

            int resultado = 0;

            try
            {
                // Works on a new connection built from the configuration, not on _Connection, and
                // the using block disposes it once the insert ends.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {


                    connection.Open();


                    // If Execute throws, Commit is skipped, and disposing the uncommitted
                    // transaction rolls the insert back.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {


                        // Execute returns the number of rows affected, so a successful single-row
                        // insert gives 1.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            finally
            {

                // Closes the injected connection, which this insert never opened; the connection
                // that did the work was already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);

            }


            // Stays 0 when an exception was caught, so from the return value alone a failure looks
            // the same as an insert that touched no rows.
            return resultado;
        }


        /// <summary>
        /// Follows the same steps as add, but the open and the insert are awaited; BeginTransaction
        /// and Commit still run synchronously.
        /// </summary>
        public async Task<int> addAsync(Parte value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {


                    await connection.OpenAsync();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }

                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (SqlException ex)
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

        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {


                    connection.Open();




                    using (DbTransaction transaction = connection.BeginTransaction())
                    {


                        // Passes null for the parameters because the statement has none; the whole
                        // table is emptied in a single transaction.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);

                        transaction.Commit();
                    }

                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (SqlException ex)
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
            // Returns false both on error and when the table was already empty, because zero rows
            // affected does not count as success.
            return resultado >= 1;
        }



        /// <summary>
        /// Catches only TimeoutException and SqlException, so any other exception still propagates
        /// once the finally block has closed the connection. The UUID is bound exactly as received.
        /// </summary>
        public bool delete(String UUIDs)
        {
            int resultado = 0;

            try
            {
                // Runs with no transaction on the injected connection, which Dapper opens if it is
                // closed.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);


            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            finally
            {

                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return resultado >= 1;
        }



        public IEnumerable<Parte> findAll()
        {
            IEnumerable<Parte> resultado = null;
            try
            {
                // ToList reads all rows before the finally block closes the connection. An empty
                // table gives an empty list, while a caught error leaves the result null.
                resultado = _Connection.Query<Parte>(SQL_SELECT_All).ToList();

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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



        public Parte findOne(String UUIDs)
        {
            Parte resultado = null;


            try
            {
                // Passes the UUID through ConvertToLower.UUID before binding it, unlike delete and
                // update, which bind it as received. FirstOrDefault gives null when no row
                // matches.
                resultado = _Connection.Query<Parte>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }).FirstOrDefault();


                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);


            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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


            // Null means either that no row matched or that an error was caught; only the log
            // tells the two apart.
            return resultado;
        }



        public bool update(Parte instance)
        {
            int resultado = 0;



            try
            {
                // The SET values and the WHERE key both come from the instance, so the row is
                // found by the UUID exactly as the instance holds it.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);


                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);


            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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

            // Returns true when at least one row had the UUID. A missing UUID gives false and
            // inserts nothing.
            return resultado >= 1;
        }




        /// <summary>
        /// A row is removed only when both the UUID and the Procedencia match. Timeout, SQL and any
        /// other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;

            try
            {
                // Binds both values as received, with no case conversion.
                resultado = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);


            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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

        //==============Dispose
        public void Dispose()
        {
            // Once the shared connection is disposed, later calls reach _Connection.Close() in
            // their finally blocks with a null field and throw NullReferenceException.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does any work. Setting the field to null turns a second Dispose
        /// call into a no-op.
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

        /// <summary>
        /// Removes every part of the given origin, whatever its UUID. Unlike the other filtered
        /// deletes, it also logs errors other than timeout and SQL errors, and returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;

            try
            {
                // Filters on Procedencia alone, so one call can remove parts that belong to many
                // different UUIDs.
                resultado = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);


            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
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

            // Returns true when at least one row was removed, and false when none matched or an
            // error was caught.
            return resultado >= 1;

        }
    }
}
