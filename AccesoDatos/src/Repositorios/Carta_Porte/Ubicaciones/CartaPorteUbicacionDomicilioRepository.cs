/*
 * Inserts and deletes rows of the CartaPorteUbicacionDomicilio table through Dapper, which fills
 * each SQL parameter from the property of the same name. The constructor turns the configured
 * database engine into _TypeDB. Most methods then use _TypeDB and _configuracion to open a fresh
 * connection of their own, often inside a transaction, while delete(string) runs on the injected
 * connection instead. Failures are caught and logged rather than thrown, so callers only ever see
 * a row count of 0 or a false result.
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
    /// Every delete method counts as a success only when at least one row was affected, so a delete
    /// that matches nothing and a delete that failed both return false.
    /// </summary>
    public class CartaPorteUbicacionDomicilioRepository : ICartaPorteUbicacionDomicilioRepository
    {
        #region "Queries"
        //Generales
        private static string SQL_SELECT_All = "Select * From CartaPorteUbicacionDomicilio";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CartaPorteUbicacionDomicilio WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CartaPorteUbicacionDomicilio WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CartaPorteUbicacionDomicilio  WHERE UUID = @UUID";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CartaPorteUbicacionDomicilio WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_All = "DELETE FROM CartaPorteUbicacionDomicilio";
        private static string SQL_DELETE_WHERE = "DELETE FROM CartaPorteUbicacionDomicilio WHERE UUID = @UUID ";
        //Inserta
        private static string SQL_INSERT = "INSERT INTO CartaPorteUbicacionDomicilio (calle,numeroExterior,numeroInterior,colonia,localidad,referencia,municipio,estado,pais,codigoPostal,IdGuidCartaPorteUbicacion,UUID,procedencia)values(@calle,@numeroExterior,@numeroInterior,@colonia,@localidad,@referencia,@municipio,@estado,@pais,@codigoPostal,@IdGuidCartaPorteUbicacion,@UUID,@Procedencia); ";

        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CartaPorteUbicacionDomicilio SET calle = @calle,  numeroExterior = @numeroExterior,  numeroInterior = @numeroInterior,  colonia = @colonia,  localidad = @localidad,  referencia = @referencia,  municipio = @municipio,  estado = @estado,  pais = @pais,  codigoPostal = @codigoPostal,  IdGuidCartaPorteUbicacion = @IdGuidCartaPorteUbicacion, Procedencia = @Procedencia WHERE  UUID = @UUID";
        /// <summary>
        /// Label passed to every Messages call, so the log entries written here name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "CartaPorteUbicacionDomicilio";
        #endregion
        /// <summary>
        /// Injected connection: only delete(string) runs a statement on it, yet every method except
        /// deleteWhereUUIDAndProcedencia closes it in its finally block.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The SqlServer initializer runs first, but the constructor always replaces it with
        /// whatever TypeDBParse returns for the configured engine.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        #region "Contructores"
        public CartaPorteUbicacionDomicilioRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion, or one whose Server is
            // null, fails with a NullReferenceException when GestorBd is read below.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion
        #region "Metodos sincronos"
        public int add(CartaPorteUbicacionDomicilio value)
        {
            int s = 0;
            try
            {
                // Opens a separate connection built from the configuration rather than using
                // _Connection, and the using block disposes it even when the insert throws.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper binds @calle, @UUID and the other parameters from the matching
                        // properties of value and returns the affected row count, which is 1 for
                        // this single-row insert.
                        s = connection.Execute(SQL_INSERT, value, transaction);
                        // A transaction that is disposed without Commit is rolled back, so the row
                        // would not persist without this call.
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
                // Only System.Data.SqlClient exceptions land here; errors from other providers
                // chosen through _TypeDB fall through to the general catch below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the one opened above, which its using block
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Holds the affected row count on success and 0 after a failure that was logged before
            // the statement ran.
            return s;
        }
        #endregion

        #region "Metodos Asincronos"
        public async Task<int> addAsync(CartaPorteUbicacionDomicilio value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    // The transaction is begun and committed synchronously; only opening the
                    // connection and executing the insert are awaited.
                    using (var transaction = connection.BeginTransaction())
                    {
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
            // The returned Task completes with 0 instead of faulting when an error was logged.
            return resultado;
        }
        #endregion

        #region "Miselaneos"
        public bool delete(string instance)
        {
            int s = 0;

            try
            {
                // Runs on the injected connection with no explicit open and no transaction; Dapper
                // opens a closed connection for the call and closes it again afterwards. The UUID
                // is bound exactly as given, whereas deleteWhereUUIDAndProcedencia passes it
                // through ConvertToLower.UUID first.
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
            // A UUID with no stored rows deletes 0 rows, so the result is false even though
            // nothing failed.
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
                        // The statement takes no parameters, hence null; it removes every row of
                        // the table in one committed statement.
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
            // On a table that is already empty, 0 rows are deleted and the method returns false.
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
                        // For procedencia "A", every row whose Procedencia equals "A" is removed,
                        // whatever its UUID.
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
                    // Runs without an explicit transaction, and the uuid argument is passed
                    // through ConvertToLower.UUID before it is bound.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // This single catch handles every error type, timeouts and SQL errors included,
                // and success is never logged.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
