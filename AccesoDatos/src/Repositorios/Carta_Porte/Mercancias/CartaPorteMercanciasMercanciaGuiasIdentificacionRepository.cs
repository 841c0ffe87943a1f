/*
 * Reads and writes rows of the CartaPorteMercanciaGuiasIdentificacion table through Dapper, using
 * SQL text held in static strings. Most write methods open a fresh connection from
 * DBConnection.GetConnection, using the stored configuration and database type, and run the
 * statement inside a transaction that commits only after it succeeds. delete instead runs on the
 * connection injected at construction. Errors are logged rather than thrown, so callers only see 0
 * or false. Except for deleteWhereUUIDAndProcedencia, each method finishes by closing the injected
 * connection and logging that close.
 */
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Data;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Carta_Porte.Mercancias
{
    public class CartaPorteMercanciasMercanciaGuiasIdentificacionRepository : ICartaPorteMercanciasMercanciaGuiasIdentificacionRepository
    {
        private IDbConnection _Connection;
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// Sqlite is only the starting value; the constructor always replaces it with the type
        /// parsed from the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public CartaPorteMercanciasMercanciaGuiasIdentificacionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            _Connection = Connection ?? throw new ArgumentNullException("A valid database connection is required Connection");
            // configuracion must not be null, because its Server.GestorBd is read here to choose
            // the database type that every later GetConnection call uses.
            _configuracion = configuracion; _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        private static string SQL_SELECT_All =
            "Select * From CartaPorteMercanciaGuiasIdentificacion";
        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM CartaPorteMercanciaGuiasIdentificacion WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA =
           "SELECT * FROM CartaPorteMercanciaGuiasIdentificacion WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUID =
            "SELECT * FROM CartaPorteMercanciaGuiasIdentificacion " +
            " WHERE UUID = @UUID";

        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE FROM CartaPorteMercanciaGuiasIdentificacion " +
            "WHERE " +
            " Procedencia = @Procedencia ";

        private static string SQL_DELETE_All =
            "DELETE FROM CartaPorteMercanciaGuiasIdentificacion";

        private static string SQL_DELETE_WHERE =
            "DELETE FROM CartaPorteMercanciaGuiasIdentificacion " +
            "WHERE UUID = @UUID ";

        /// <summary>
        /// Each of the seven @ names must match a property of MercanciaGuiasIdentificacion, because
        /// Dapper reads the values from the object passed as value.
        /// </summary>
        private static string SQL_INSERT =
            "INSERT INTO CartaPorteMercanciaGuiasIdentificacion " +
            "(IdGuidMercanciaGuiasIdentificacion,NumeroGuiaIdentificacion,DescripGuiaIdentificacion,PesoGuiaIdentificacion,IdGuidMercanciasMercancia,UUID,Procedencia)" +
            "values" +
            "(@IdGuidMercanciaGuiasIdentificacion,@NumeroGuiaIdentificacion,@DescripGuiaIdentificacion,@PesoGuiaIdentificacion,@IdGuidMercanciasMercancia,@UUID,@Procedencia); ";

        /// <summary>
        /// Rows are matched only by UUID, so every row sharing that UUID receives the same field
        /// values, including the same IdGuidMercanciaGuiasIdentificacion.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE CartaPorteMercanciaGuiasIdentificacion " +
            "SET NumeroGuiaIdentificacion= @NumeroGuiaIdentificacion, " +
            "DescripGuiaIdentificacion = @DescripGuiaIdentificacion, " +
            "PesoGuiaIdentificacion = @PesoGuiaIdentificacion, " +
            "IdGuidMercanciasMercancia = @IdGuidMercanciasMercancia, " +
            "IdGuidMercanciaGuiasIdentificacion = @IdGuidMercanciaGuiasIdentificacion, " +
            "Procedencia = @Procedencia " +
            "WHERE " +
            " UUID = @UUID";

        /// <summary>
        /// Passed to every log message so log entries name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "CartaPorteMercanciaGuiasIdentificacion";

        /// <summary>
        /// Returns the row count Dapper reports, which is 1 for one inserted row, or 0 when an
        /// exception was caught and logged.
        /// </summary>
        public int add(MercanciaGuiasIdentificacion value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    // If Execute throws, the transaction is disposed without Commit, and an
                    // uncommitted ADO.NET transaction rolls back when disposed, so nothing partial
                    // is saved.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(CartaPorteMercanciasMercanciaGuiasIdentificacionRepository.SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Runs only when the insert and commit finished without throwing.
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                // Runs on success and failure alike; it closes the injected connection, not the
                // one opened above, which the using block has already disposed.
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Async form of add with the same result rules; OpenAsync means the object returned by
        /// GetConnection must be a DbConnection, since IDbConnection alone has no OpenAsync.
        /// </summary>
        public async Task<int> addAsync(MercanciaGuiasIdentificacion value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    await connection.OpenAsync();
                    // BeginTransaction and Commit stay synchronous; only opening and the insert
                    // are awaited.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(CartaPorteMercanciasMercanciaGuiasIdentificacionRepository.SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Unlike the other writes, this uses the injected connection with no transaction, relying
        /// on Dapper to open a closed connection for the call.
        /// </summary>
        public bool delete(string instance)
        {
            int _Result = 0;
            try
            {
                // instance is bound as given to @UUID, so every row with that UUID is removed, not
                // just one.
                _Result = this._Connection.Execute(CartaPorteMercanciasMercanciaGuiasIdentificacionRepository.SQL_DELETE_WHERE, new { UUID = instance });
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // true when at least one row was deleted; an unknown UUID and a logged error both give
            // false.
            return _Result >= 1;
        }

        /// <summary>
        /// Removes every row in the table inside one transaction.
        /// </summary>
        public bool deleteAll()
        {
            int _Result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        _Result = connection.Execute(CartaPorteMercanciasMercanciaGuiasIdentificacionRepository.SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // An already empty table gives 0 rows and so false, even though nothing failed.
            return _Result >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int _Result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Deletes every row whose Procedencia equals the argument; a procedencia
                        // with no rows commits an empty change and yields false.
                        _Result = connection.Execute(CartaPorteMercanciasMercanciaGuiasIdentificacionRepository.SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }
            return _Result >= 1;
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
                // Uses its own connection without a transaction; the single DELETE statement is
                // the whole unit of work.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL_DELETE_WHERE ends with a space, so appending gives "DELETE FROM
                    // CartaPorteMercanciaGuiasIdentificacion WHERE UUID = @UUID AND Procedencia =
                    // @Procedencia"; uuid goes through ConvertToLower.UUID before binding, while
                    // delete binds its argument unchanged.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // Only one catch exists here, so timeouts and SQL errors get the generic message,
                // and no success log or connection-close log is written.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
