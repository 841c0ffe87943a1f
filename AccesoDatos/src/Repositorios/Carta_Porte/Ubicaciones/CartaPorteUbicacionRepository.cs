/*
 * Inserts and deletes rows of the CartaPorteUbicacion table with Dapper, which takes the values
 * for TipoUbicacion, IdGuidCartaPorte and the other columns from entity properties of the same
 * names. The configuration and the engine type parsed in the constructor let most methods open
 * their own short-lived connection, and the inserts and bulk deletes wrap their statement in a
 * committed transaction. delete(string) is the only method that uses the injected connection.
 * Errors never propagate: each method logs them and returns 0 or false.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Ubicaciones;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Data;
using System.Threading.Tasks;


namespace AccesoDatos.src.Repositorios.Carta_Porte.Ubicaciones
{
    /// <summary>
    /// IdGuidCartaPorteUbicacion, written by the insert, is the same column name that the
    /// CartaPorteUbicacionDomicilio repository stores on its rows.
    /// </summary>
    public class CartaPorteUbicacionRepository : ICartaPorteUbicacionesRepository
    {
        #region "Query"
        //Generales
        private static string SQL_SELECT_All = "Select * From CartaPorteUbicacion";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CartaPorteUbicacion WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CartaPorteUbicacion WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CartaPorteUbicacion  WHERE UUID = @UUID";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CartaPorteUbicacion WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_All = "DELETE FROM CartaPorteUbicacion";
        private static string SQL_DELETE_WHERE = "DELETE FROM CartaPorteUbicacion WHERE UUID = @UUID ";
        //Inserta
        private static string SQL_INSERT = "INSERT INTO CartaPorteUbicacion (IdGuidCartaPorteUbicacion,TipoUbicacion,IDUbicacion,RFCRemitenteDestinatario,NombreRemitenteDestinatario,NumRegIdTrib,ResidenciaFiscal,NumEstacion,NombreEstacion,NavegacionTrafico,FechaHoraSalidaLlegada,TipoEstacion,DistanciaRecorrida,IdGuidCartaPorte,UUID,Procedencia)values(@IdGuidCartaPorteUbicacion,@TipoUbicacion,@IDUbicacion,@RFCRemitenteDestinatario,@NombreRemitenteDestinatario,@NumRegIdTrib,@ResidenciaFiscal,@NumEstacion,@NombreEstacion,@NavegacionTrafico,@FechaHoraSalidaLlegada,@TipoEstacion,@DistanciaRecorrida,@IdGuidCartaPorte,@UUID,@Procedencia); ";

        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CartaPorteUbicacion SET TipoUbicacion= @TipoUbicacion, IDUbicacion = @IDUbicacion, RFCRemitenteDestinatario = @RFCRemitenteDestinatario, NombreRemitenteDestinatario = @NombreRemitenteDestinatario, NumRegIdTrib = @NumRegIdTrib, ResidenciaFiscal = @ResidenciaFiscal, NumEstacion = @NumEstacion, NombreEstacion = @NombreEstacion, NavegacionTrafico = @NavegacionTrafico, FechaHoraSalidaLlegada = @FechaHoraSalidaLlegada, TipoEstacion = @TipoEstacion, DistanciaRecorrida = @DistanciaRecorrida, IdGuidCartaPorteMercancias = @IdGuidCartaPorteMercancias, IdGuidCartaPorte = @IdGuidCartaPorte, Procedencia = @Procedencia WHERE  UUID = @UUID";
        /// <summary>
        /// Table name reused as the operation label in every log message from this class.
        /// </summary>
        private static string OPERACION_ACTUAL = "CartaPorteUbicacion";
        #endregion

        #region "Variables" 
        /// <summary>
        /// Supplied by the caller and required to be non-null; apart from delete(string), methods
        /// only call Close on it in their finally blocks.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The default is always overwritten in the constructor, so the engine actually used comes
        /// from configuracion.Server.GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        #endregion

        #region "Contructores" 
        public CartaPorteUbicacionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // The configuracion argument is not checked; if it is null, reading Server.GestorBd a
            // few lines below throws NullReferenceException.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion
        #region "Metodos sincronos"
        public int add(CartaPorteUbicacion value)
        {
            int s = 0;
            try
            {
                // The connection comes from DBConnection.GetConnection rather than _Connection and
                // is disposed by the using block when the insert ends or throws.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper's Execute returns the number of rows affected, normally 1 here;
                        // each parameter is filled from the property of value with the same name.
                        s = connection.Execute(SQL_INSERT, value, transaction);
                        // Without this commit, disposing the transaction would roll the insert
                        // back.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // Exceptions from a provider other than System.Data.SqlClient are not caught here
                // but by the general Exception catch.
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on success and failure alike and closes the injected connection; the local
                // one is already disposed by its using.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Returns 0 if the insert did not run, so 0 means either no row or a logged error.
            return s;
        }
        #endregion
        #region "Metodos Asincronos"


        public async Task<int> addAsync(CartaPorteUbicacion value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    // BeginTransaction and Commit are synchronous calls inside this async method;
                    // only OpenAsync and ExecuteAsync are awaited.
                    using (var transaction = connection.BeginTransaction())
                    {
                        // A SQL parameter with no matching property on value is sent unbound, the
                        // database rejects the statement, and the catches below log the error.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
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
            // The task completes with 0 when any exception was logged, instead of faulting.
            return resultado;
        }

        #endregion

        #region "Miselaneos"
        public bool delete(string instance)
        {
            int s = 0;

            try
            {
                // Executes directly on _Connection without an explicit open or transaction,
                // relying on Dapper to open and close a closed connection around the call; the
                // UUID is compared exactly as passed.
                s = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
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
            // True when one or more rows carried this UUID; false for an unknown UUID or after a
            // logged error.
            return s >= 1;
        }
        public bool deleteAll()
        {
            int s = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Deletes the whole table in one statement; null means no parameters are
                        // bound.
                        s = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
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
            // An empty table gives 0 affected rows and therefore false, the same result as a
            // failure.
            return s >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int s = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // All rows sharing the given Procedencia go in one committed statement;
                        // for example, three matching rows give s = 3 and a true result.
                        s = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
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
            // No matching rows or a logged error both give false.
            return s >= 1;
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
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The UUID goes through ConvertToLower.UUID before binding, unlike
                    // delete(string). There is no explicit transaction, and the rows deleted must
                    // match both UUID and Procedencia.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // This one catch covers every exception type, and a successful delete is not
                // logged.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
