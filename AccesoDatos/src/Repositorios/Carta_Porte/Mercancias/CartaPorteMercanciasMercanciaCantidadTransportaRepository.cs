/*
 * Stores and removes CartaPorteMercanciaDetalleMercancia rows through Dapper. Each row holds a
 * weight unit, gross, net and tare weights and a piece count, and is linked to a parent goods row
 * by IdGuidMercanciasMercancia and tagged with a UUID and a Procedencia. The constructor keeps an
 * injected connection and works out the database type from the configuration. add, addAsync,
 * deleteAll and deleteWhereProcedencia each open their own connection from DBConnection with that
 * type and run their statement in a committed transaction, while delete runs on the injected
 * connection. Dapper row counts become the int or bool results, and any caught exception leaves
 * them at 0 or false.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Carta_Porte.Mercancias
{
    /// <summary>
    /// Repository for the quantity-carried rows of a waybill's goods. Failures are logged and never
    /// rethrown.
    /// </summary>
    public class CartaPorteMercanciasMercanciaCantidadTransportaRepository : ICartaPorteMercanciasMercanciaCantidadTransportaRepository
    {
        /// <summary>
        /// Injected connection: only delete runs SQL on it, yet every method except
        /// deleteWhereUUIDAndProcedencia closes it in its finally block.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Database engine, worked out once in the constructor and passed with _configuracion to
        /// DBConnection.GetConnection, so each per-call connection matches the configured server
        /// type.
        /// </summary>
        private TypeDB _TypeDB;

        #region QUERYS
        private static string SQL_SELECT_All =
        $@"Select * From CartaPorteMercanciaCantidadTransporta";

        private static string SQL_SELECT_WHERE_UUIDs = $@"SELECT * FROM CartaPorteMercanciaCantidadTransporta WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = $@"SELECT * FROM CartaPorteMercanciaCantidadTransporta WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUID = $@"SELECT * FROM CartaPorteMercanciaCantidadTransporta  WHERE UUID = @UUID";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = $@"DELETE FROM CartaPorteMercanciaCantidadTransporta WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_All = $@"DELETE FROM CartaPorteMercanciaCantidadTransporta";

        private static string SQL_DELETE_WHERE = $@"DELETE FROM CartaPorteMercanciaCantidadTransporta WHERE UUID = @UUID ";

        private static string SQL_INSERT =
           $@"INSERT INTO CartaPorteMercanciaCantidadTransporta (IdGuidMercanciaCantidadTransporta,Cantidad,IDOrigen,IDDestino,CvesTransporte,IdGuidMercanciasMercancia,UUID,Procedencia)values(@IdGuidMercanciaCantidadTransporta,@Cantidad,@IDOrigen,@IDDestino,@CvesTransporte,@IdGuidMercanciasMercancia,@UUID,@Procedencia); ";

        private static string SQL_UPDATE_SET_UUIDs =
            $@"UPDATE CartaPorteMercanciaCantidadTransporta SET Cantidad= @Cantidad, IDOrigen = @IDOrigen, IDDestino = @IDDestino, CvesTransporte = @CvesTransporte, IdGuidMercanciaCantidadTransporta = @IdGuidMercanciaCantidadTransporta, IdGuidMercanciasMercancia = @IdGuidMercanciasMercancia, Procedencia = @Procedencia WHERE  UUID = @UUID";
        #endregion

        #region NOMBRE DE LA OPERACION ACTUAL
        /// <summary>
        /// Label passed to every Messages helper so that log lines name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "CartaPorteMercanciaCantidadTransporta";
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// CONSTRUCTOR,
        /// </summary>
        /// <param name="Connection">Objeto IDbConnection</param>
        public CartaPorteMercanciasMercanciaCantidadTransportaRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; configuracion is dereferenced just below, so a null
            // one fails with a NullReferenceException rather than an argument error.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // GestorBd is a configuration string; it is parsed to TypeDB once here instead of on
            // every call.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion

        #region AGREGAR

        /// <summary>
        /// Agrega un registro en la tabla CartaPorteMercanciaCantidadTransporta 
        /// </summary>
        /// <param name="value">Objeto MercanciaCantidadTransporta </param>
        /// <returns>int</returns>
        public int add(MercanciaCantidadTransporta value)
        {
            int resultado = 0;
            try
            {
                // A fresh connection for each call, separate from _Connection; the using block
                // disposes it even when Execute throws.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Execute returns the affected-row count, so one successful insert gives
                        // 1; if it throws, Commit is skipped and the transaction is disposed
                        // without being committed.
                        resultado = connection.Execute(sql: SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }


                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException eTimeOut) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(eTimeOut, OPERACION_ACTUAL)); }
            catch (SqlException eSQl) { LoggerService.LogError(Messages.SQL_EXCEPTION(eSQl, OPERACION_ACTUAL)); }
            catch (System.Exception e) { LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL)); }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            // Any logged failure returns 0, because resultado keeps its initial value; the finally
            // closes _Connection, not the connection used for the insert.
            return resultado;
        }

        /// <summary>
        /// Agrega un registro en la tabla CartaPorteMercanciaCantidadTransporta 
        /// </summary>
        /// <param name="value">Objeto MercanciaCantidadTransporta </param>
        /// <returns>int</returns>
        public async Task<int> addAsync(MercanciaCantidadTransporta value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Same flow as add, but opening and executing are awaited; Commit itself stays
                    // synchronous.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(sql: SQL_INSERT, param: value, transaction: transaction);
                        transaction.Commit();
                    }
                }


                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException eTimeOut) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(eTimeOut, OPERACION_ACTUAL)); }
            catch (SqlException eSQl) { LoggerService.LogError(Messages.SQL_EXCEPTION(eSQl, OPERACION_ACTUAL)); }
            catch (System.Exception e) { LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL)); }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return resultado;
        }
        #endregion

        #region ELIMINAR
        /// <summary>
        ///    Eliminar un registro en la tabla CartaPorteMercanciaCantidadTransporta, por IdeUUID
        /// </summary>
        /// <param name="instance">string</param>
        /// <returns>bool</returns>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                // No transaction here, and no ConvertToLower on instance, unlike
                // deleteWhereUUIDAndProcedencia; Dapper opens _Connection if it is closed, and the
                // finally closes it.
                resultado = _Connection.Execute(sql: SQL_DELETE_WHERE, param: new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
                // Returning inside try still runs the finally: a UUID matching three rows gives 3
                // and true, and one matching none gives 0 and false.
                return resultado >= 1;
            }
            catch (System.TimeoutException eTimeOut) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(eTimeOut, OPERACION_ACTUAL)); }
            catch (SqlException eSQl) { LoggerService.LogError(Messages.SQL_EXCEPTION(eSQl, OPERACION_ACTUAL)); }
            catch (System.Exception e) { LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL)); }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return resultado >= 1;
        }

        /// <summary>
        /// Elimina todos los registros en la tabla CartaPorteMercanciaCantidadTransporta.
        /// </summary> 
        /// <returns>Bool</returns>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // param is null because the statement has no placeholders; every row of
                        // the table goes in one committed transaction.
                        resultado = connection.Execute(sql: SQL_DELETE_All, param: null, transaction: transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException eTimeOut) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(eTimeOut, OPERACION_ACTUAL)); }
            catch (SqlException eSQl) { LoggerService.LogError(Messages.SQL_EXCEPTION(eSQl, OPERACION_ACTUAL)); }
            catch (System.Exception e) { LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL)); }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            // An empty table returns false even though nothing failed, because zero rows were
            // affected; deleting 5 rows returns true.
            return resultado >= 1;
        }

        /// <summary>
        /// Elimina todos los registros en la tabla, dada una procedencia
        /// </summary>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row with this Procedencia whatever its UUID, and the count
                        // meets the same >= 1 test below.
                        resultado = connection.Execute(sql: SQL_DELETE_WHERE_PROCEDENCIA, param: new { Procedencia = procedencia }, transaction: transaction);
                        transaction.Commit();
                    }
                }


                // Timeouts, SqlException and any other exception are caught below and logged.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException eTimeOut) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(eTimeOut, OPERACION_ACTUAL)); }
            catch (SqlException eSQl) { LoggerService.LogError(Messages.SQL_EXCEPTION(eSQl, OPERACION_ACTUAL)); }
            catch (System.Exception e) { LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL)); }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return resultado >= 1;
        }
        #endregion

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                // Own connection with no transaction and no finally, so this method leaves
                // _Connection untouched.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL_DELETE_WHERE ends with a space, which keeps the appended text valid as
                    // "UUID = @UUID AND Procedencia = @Procedencia"; uuid passes through
                    // ConvertToLower.UUID before binding.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // A single catch for Exception, so timeouts and SqlExceptions get the generic message,
            // and any of them yields false.
            return resultado >= 1;
        }
    }
}
