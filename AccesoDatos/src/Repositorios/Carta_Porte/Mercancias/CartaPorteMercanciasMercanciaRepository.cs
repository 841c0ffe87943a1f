/*
 * Adds and deletes rows of the CartaPorteMercanciasMercancia table through Dapper. The add,
 * delete-all and Procedencia delete methods each open a new connection from
 * DBConnection.GetConnection, using the stored configuration and the database type set in the
 * constructor. Most of them run one statement inside a transaction and commit it. The delete
 * method runs on the connection injected into the constructor instead. All methods catch and log
 * exceptions, so callers learn of a failure only through a 0 count or false. All but
 * deleteWhereUUIDAndProcedencia also close the injected connection in finally.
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
using Common.src.Enum;
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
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
    public class CartaPorteMercanciasMercanciaRepository : ICartaPorteMercanciasMercanciaRepository
    {
        private IDbConnection _Connection = null;
        Configuracion _configuracion = null;
        TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// A null Connection throws ArgumentNullException. The configuracion argument is not
        /// checked, so a null one, or one whose Server is null, throws NullReferenceException on
        /// the next statement.
        /// </summary>
        public CartaPorteMercanciasMercanciaRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) { throw new ArgumentNullException("A valid database connection is required Connection"); }
            this._Connection = Connection;
            this._configuracion = configuracion;

            // The parsed TypeDB replaces the Sqlite default of the field. The add, delete-all and
            // Procedencia delete methods pass it, together with _configuracion, to
            // DBConnection.GetConnection.
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        private static string SQL_SELECT_All = "Select * From CartaPorteMercanciasMercancia";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CartaPorteMercanciasMercancia WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CartaPorteMercanciasMercancia WHERE Procedencia = @Procedencia";
        /// <summary>
        /// This query has the same text as SQL_SELECT_WHERE_UUIDs.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CartaPorteMercanciasMercancia  WHERE UUID = @UUID";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CartaPorteMercanciasMercancia WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_All = "DELETE FROM CartaPorteMercanciasMercancia";
        private static string SQL_DELETE_WHERE = "DELETE FROM CartaPorteMercanciasMercancia WHERE UUID = @UUID ";

        private static string SQL_INSERT = "INSERT INTO CartaPorteMercanciasMercancia (IdGuidCartaPorteMercanciasMercancia,BienesTransp,ClaveSTCC,Descripcion,Cantidad,ClaveUnidad,Unidad,Dimensiones,MaterialPeligroso,CveMaterialPeligroso,Embalaje,DescripEmbalaje,PesoEnKg,ValorMercancia,Moneda,FraccionArancelaria,UUIDComercioExt,IdGuidCartaPorteMercancias,UUID,Procedencia)" +
                                            "values(@IdGuidCartaPorteMercanciasMercancia,@BienesTransp,@ClaveSTCC,@Descripcion,@Cantidad,@ClaveUnidad,@Unidad,@Dimensiones,@MaterialPeligroso,@CveMaterialPeligroso,@Embalaje,@DescripEmbalaje,@PesoEnKg,@ValorMercancia,@Moneda,@FraccionArancelaria,@UUIDComercioExt,@IdGuidCartaPorteMercancias,@UUID,@Procedencia); ";

        /// <summary>
        /// UUID picks the row and is the only column left unchanged; both Guid ids and Procedencia
        /// are overwritten with the entity's values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CartaPorteMercanciasMercancia SET BienesTransp= @BienesTransp, ClaveSTCC = @ClaveSTCC, Descripcion = @Descripcion, Cantidad = @Cantidad, ClaveUnidad = @ClaveUnidad, Unidad = @Unidad, Dimensiones= @Dimensiones, MaterialPeligroso = @MaterialPeligroso, CveMaterialPeligroso = @CveMaterialPeligroso, Embalaje = @Embalaje, DescripEmbalaje = @DescripEmbalaje, PesoEnKg = @PesoEnKg, ValorMercancia= @ValorMercancia, Moneda = @Moneda, FraccionArancelaria = @FraccionArancelaria, UUIDComercioExt = @UUIDComercioExt, IdGuidCartaPorteMercancias = @IdGuidCartaPorteMercancias, IdGuidCartaPorteMercanciasMercancia = @IdGuidCartaPorteMercanciasMercancia, Procedencia = @Procedencia WHERE  UUID = @UUID";

        private static string OPERACION_ACTUAL = "CartaPorteMercanciasMercancia";

        /// <summary>
        /// Returns the row count reported by the insert, 1 for the single row, or 0 when an
        /// exception was caught and logged.
        /// </summary>
        public int add(CartaPorteMercanciasMercancia value)
        {
            int resultado = 0;
            try
            {
                // Each call gets its own connection, which the using block disposes; the injected
                // _Connection plays no part in the insert.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasMercanciaRepository.SQL_INSERT, param: value, transaction: transaction);
                        // Without Commit, disposing the transaction at the end of the using block
                        // rolls the insert back, yet resultado would still hold 1.
                        transaction.Commit();
                    }
                }
                // This line runs only after the insert and the commit have finished, since any
                // exception jumps straight to a catch.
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
                // This closes the injected connection, not the one that ran the insert; the using
                // block has already disposed that one.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Follows the same steps as add but awaits the open and the execute. BeginTransaction and
        /// Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(CartaPorteMercanciasMercancia value)
        {
            int resultado = 0;
            try
            {
                 
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                   
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                         resultado = await connection.ExecuteAsync(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasMercanciaRepository.SQL_INSERT, param: value, transaction: transaction);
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
        /// Deletes by UUID on the injected _Connection with no transaction. Dapper opens that
        /// connection if it is closed, and the finally block closes it.
        /// </summary>
        public bool delete(string instance)
        {
            int rows = 0;
            try
            {
                rows = _Connection.Execute(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasMercanciaRepository.SQL_DELETE_WHERE, param: new { UUID = instance });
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
            // True when at least one row matched. A UUID on two rows gives rows = 2 and true; an
            // unknown UUID or a caught error gives 0 and false.
            return rows >= 1;
        }

        /// <summary>
        /// Removes every row of the table in one committed transaction on a new connection.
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
                        resultado = connection.Execute(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasMercanciaRepository.SQL_DELETE_All, transaction: transaction);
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
            // An empty table also gives 0 and so false, just like a logged error, so false by
            // itself does not mean the delete failed.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes all lines with the given Procedencia. Timeout, SQL and any other errors are logged,
        /// and the method returns false.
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
                        results = connection.Execute(AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.CartaPorteMercanciasMercanciaRepository.SQL_DELETE_WHERE_PROCEDENCIA, param: new { Procedencia = procedencia }, transaction: transaction);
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
            // Two lines sharing the Procedencia give results = 2 and true; no matching line gives
            // false.
            return results >= 1;
        }

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // Stays 0 unless the delete finishes, so a caught exception returns false.
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL_DELETE_WHERE ends with a space, so the appended text forms "WHERE UUID =
                    // @UUID AND Procedencia = @Procedencia". The uuid goes through
                    // ConvertToLower.UUID before binding, so it matches only rows stored in that
                    // form. No transaction is used here.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // Only the general Exception is caught here, and it is logged without a TipoLog.
                // No finally block closes _Connection, and the method returns false.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
