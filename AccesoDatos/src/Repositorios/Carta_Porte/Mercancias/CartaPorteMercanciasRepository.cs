/*
 * Inserts and deletes rows of CartaPorteMercancias through Dapper, with each SQL statement kept as
 * a static string. The constructor parses the configured database type once into _TypeDB, and
 * every DBConnection.GetConnection call reuses it with _configuracion to build a fresh connection.
 * add, addAsync, deleteAll and deleteWhereProcedencia each open their own connection and run a
 * single statement inside a transaction that they commit; delete instead runs on the injected
 * connection. Every method catches exceptions, so callers only ever receive a count or a bool, and
 * all but deleteWhereUUIDAndProcedencia close the injected connection in a finally block.
 */
#region Directivas
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Enum;
using Dapper;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Common.src.Model.Configuraciones;
#endregion

namespace AccesoDatos.src.Repositorios.Carta_Porte.Mercancias
{
    /// <summary>
    /// Repository for the goods section of CartaPorteMercancias. It follows the same pattern as the
    /// goods-line repository: errors are logged and returned as 0 or false, never rethrown.
    /// </summary>
    public class CartaPorteMercanciasRepository : ICartaPorteMercanciasRepository
    {
        /// <summary>
        /// The constructor rejects null, so the Close calls in the finally blocks never hit a null
        /// reference. Because every finally block closes it, this connection is left closed after
        /// each call that has one.
        /// </summary>
        private IDbConnection _Connection = null;
        Configuracion _configuracion = null;
        /// <summary>
        /// The constructor either overwrites this default or throws, so no method ever runs with
        /// the Sqlite value shown here.
        /// </summary>
        TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// The connection argument must not be null, but only delete and the finally blocks use it.
        /// configuration.Server.GestorBd decides which provider DBConnection builds for the other
        /// methods.
        /// </summary>
        public CartaPorteMercanciasRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) { throw new ArgumentNullException("A valid database connection is required Connection"); }
            this._Connection = Connection;
            this._configuracion = configuracion;

            // This runs after the null check on Connection, so a null configuracion fails here
            // with a NullReferenceException when Server is read.
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        private static string SQL_SELECT_All = "Select * From CartaPorteMercancias";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CartaPorteMercancias WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CartaPorteMercancias WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Unlike the other queries in this class, this one reads the goods-line table
        /// CartaPorteMercanciasMercancia rather than CartaPorteMercancias.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CartaPorteMercanciasMercancia  WHERE UUID = @UUID";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CartaPorteMercancias WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_All = "DELETE FROM CartaPorteMercancias";
        private static string SQL_DELETE_WHERE = "DELETE FROM CartaPorteMercancias WHERE UUID = @UUID ";

        private static string SQL_INSERT = "INSERT INTO CartaPorteMercancias (IdGuidCartaPorteMercancias,PesoBrutoTotal,UnidadPeso,PesoNetoTotal,NumTotalMercancias,CargoPorTasacion,IdGuidCartaPorte,UUID,Procedencia)" +
                                            "values(@IdGuidCartaPorteMercancias,@PesoBrutoTotal,@UnidadPeso,@PesoNetoTotal,@NumTotalMercancias,@CargoPorTasacion,@IdGuidCartaPorte,@UUID,@Procedencia); ";

        /// <summary>
        /// The row is located by UUID and the other eight columns are all rewritten, so any
        /// property left at its default on the passed object is stored as that default.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CartaPorteMercancias SET PesoBrutoTotal= @PesoBrutoTotal, UnidadPeso = @UnidadPeso, PesoNetoTotal = @PesoNetoTotal, NumTotalMercancias = @NumTotalMercancias, CargoPorTasacion = @CargoPorTasacion, IdGuidCartaPorteMercancias = @IdGuidCartaPorteMercancias, IdGuidCartaPorte = @IdGuidCartaPorte, Procedencia = @Procedencia WHERE  UUID = @UUID";

        private static string OPERACION_ACTUAL = "CartaPorteMercancias";

        /// <summary>
        /// Inserts the section row in a dedicated transaction. Returns the affected row count, or 0
        /// when an exception was caught and logged.
        /// </summary>
        public int add(CartaPorteMercancias value)
        {
            int resultado = 0;
            try
            {
                // Each call builds a new connection from _configuracion and _TypeDB, and the using
                // block disposes it before the success log line runs.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasRepository.SQL_INSERT, param: value, transaction: transaction);
                        // Commit runs only after Execute succeeds. An exception leaves the
                        // transaction uncommitted, and dispose rolls it back.
                        transaction.Commit();
                    }
                }
                // Reached only when nothing was thrown, so a success log never follows an error
                // log for the same call.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                // The TimeoutException and SqlException catches must come before the Exception
                // catch, because C# rejects a derived-type catch that follows a catch of its base
                // type.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
                // Closes the constructor-injected connection. The one opened above is already
                // disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // resultado is set only by Execute, so any caught error leaves it at 0. Inserting one
            // row returns 1.
            return resultado;
        }

        /// <summary>
        /// Asynchronous insert that returns the row count, with the same zero-on-failure behaviour
        /// as add.
        /// </summary>
        public async Task<int> addAsync(CartaPorteMercancias value)
        {
            int resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Only the open is asynchronous; BeginTransaction and Commit below still run
                    // synchronously.
                    await connection.OpenAsync();

                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The transaction argument attaches the command to the pending
                        // transaction; providers such as SqlClient reject a command on a
                        // connection with a pending transaction unless it carries that
                        // transaction.
                        resultado = await connection.ExecuteAsync(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasRepository.SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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

        /// <summary>
        /// Deletes by UUID through the injected connection, without a transaction. Returns true
        /// only if at least one row matched.
        /// </summary>
        public bool delete(string instance)
        {
            int rows = 0;
            try
            {
                // The anonymous property name UUID must match @UUID in the SQL for Dapper to bind
                // it, and instance is bound exactly as given.
                rows = _Connection.Execute(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasRepository.SQL_DELETE_WHERE, param: new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
            // Example: if two rows share the UUID, rows is 2 and the result is true; with no
            // match, or after an error, rows stays 0 and the result is false.
            return rows >= 1;
        }

        /// <summary>
        /// Deletes every row of CartaPorteMercancias. A false result means either an empty table or
        /// a logged error.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // No param is passed because SQL_DELETE_All has no placeholders and no
                        // WHERE clause. With three rows in the table, resultado is 3 and the
                        // method returns true.
                        resultado = connection.Execute(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasRepository.SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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

        /// <summary>
        /// Deletes rows by Procedencia. Timeout, SQL and any other errors are logged, and the method
        /// returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int results = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The property name Procedencia in the anonymous object binds to
                        // @Procedencia. Every row with that value is removed in the one committed
                        // transaction.
                        results = connection.Execute(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasRepository.SQL_DELETE_WHERE_PROCEDENCIA, param: new { Procedencia = procedencia }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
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
            return results >= 1;
        }

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The uuid goes through ConvertToLower.UUID before binding, unlike delete,
                    // which binds its argument unchanged. This statement runs with no transaction,
                    // so it auto-commits on its own.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // Only the general Exception catch exists here, and it logs through the
                // single-argument LogError. There is no finally block, so unlike the other methods
                // this one leaves _Connection untouched.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
