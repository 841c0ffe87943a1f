/*
 * Writes and removes rows of the CartaPorteMercanciaPedimentos table through Dapper. Inserts,
 * whole-table deletes and Procedencia deletes each build a new connection from the stored
 * configuration and parsed database type, run one statement inside a transaction and commit it,
 * while the UUID delete runs directly on the injected connection. Every public method catches
 * exceptions by type, logs them with the table name, closes the injected connection in its finally
 * block, and turns the affected-row count into its result. Both the connection and the
 * configuration must be supplied at construction, since every later call depends on them.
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
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Carta_Porte.Mercancias
{
    /// <summary>
    /// Repository for customs-declaration (pedimento) numbers per goods item, keyed by invoice UUID
    /// and Procedencia. Failures are logged and reported as 0 or false rather than thrown.
    /// </summary>
    public class CartaPorteMercanciasMercanciaPedimentosRepository : ICartaPorteMercanciasMercanciaPedimentosRepository
    {
        /// <summary>
        /// Only delete runs its statement on this connection, yet every method closes it in
        /// finally, so a caller sharing it will find it closed after any call here.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Kept only so each call can build its own connection through DBConnection.GetConnection.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// The constructor always overwrites this Sqlite initializer before any method can run.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// A null connection throws here. A null configuration fails while reading GestorBd.
        /// </summary>
        public CartaPorteMercanciasMercanciaPedimentosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            _Connection = Connection ?? throw new ArgumentNullException("A valid database connection is required Connection");
            // The type is parsed once, so a later change to configuration.Server.GestorBd reaches
            // GetConnection through _configuracion but not through _TypeDB.
            _configuracion = configuracion; _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        private static string SQL_SELECT_All =
            "Select * From CartaPorteMercanciaPedimentos";
        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM CartaPorteMercanciaPedimentos WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA =
           "SELECT * FROM CartaPorteMercanciaPedimentos WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUID =
            "SELECT * FROM CartaPorteMercanciaPedimentos " +
            " WHERE UUID = @UUID";

        /// <summary>
        /// The match is exact; a null procedencia compared with = in SQL matches no rows, so the
        /// delete reports false.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE FROM CartaPorteMercanciaPedimentos " +
            "WHERE " +
            " Procedencia = @Procedencia ";

        private static string SQL_DELETE_All =
            "DELETE FROM CartaPorteMercanciaPedimentos";

        private static string SQL_DELETE_WHERE =
            "DELETE FROM CartaPorteMercanciaPedimentos " +
            "WHERE UUID = @UUID ";

        /// <summary>
        /// The column list must match the property names of MercanciaPedimentos for Dapper's
        /// parameter binding.
        /// </summary>
        private static string SQL_INSERT =
            "INSERT INTO CartaPorteMercanciaPedimentos " +
            "(IdGuidCartaPorteMercanciasMercancia,Pedimento,IdGuidCartaPorteMercanciaPedimentos,UUID,Procedencia)" +
            "values" +
            "(@IdGuidCartaPorteMercanciasMercancia,@Pedimento,@IdGuidCartaPorteMercanciaPedimentos,@UUID,@Procedencia); ";

        /// <summary>
        /// Updates every row for the UUID with the same values, including both identifier columns.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE CartaPorteMercanciaPedimentos " +
            "SET Pedimento= @Pedimento, " +
            "IdGuidCartaPorteMercanciasMercancia = @IdGuidCartaPorteMercanciasMercancia, " +
            "IdGuidCartaPorteMercanciaPedimentos = @IdGuidCartaPorteMercanciaPedimentos, " +
            "Procedencia = @Procedencia " +
            "WHERE " +
            " UUID = @UUID";

        /// <summary>
        /// Same string is passed to every Messages call, so all log entries from this repository
        /// carry the table name.
        /// </summary>
        private static string OPERACION_ACTUAL = "CartaPorteMercanciaPedimentos";

        /// <summary>
        /// Returns 1 when the row was committed, 0 after any logged exception.
        /// </summary>
        public int add(MercanciaPedimentos value)
        {
            // Stays 0 whenever an exception is thrown before Execute returns, which is what the
            // caller sees as failure.
            int resultado = 0;
            try
            {
                // A fresh connection is built per call, independent of the injected _Connection.
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    // Opened explicitly because BeginTransaction needs an open connection.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper fills @-parameters from the public properties of value and
                        // returns the affected-row count, which is 1 for this single-row INSERT.
                        resultado = connection.Execute(CartaPorteMercanciasMercanciaPedimentosRepository.SQL_INSERT, value, transaction);
                        // Until Commit runs, an exception leaves the transaction to roll back on
                        // disposal.
                        transaction.Commit();
                    }
                }
                // Reached only after the using blocks exit normally, so this debug entry follows a
                // committed insert.
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                // Acts on the injected connection. The connection used for the insert was already
                // disposed by its using block.
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Same contract as add, with the open and the execute awaited.
        /// </summary>
        public async Task<int> addAsync(MercanciaPedimentos value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    // Only the open is awaited here; BeginTransaction right after it still runs
                    // synchronously.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction must belong to this same connection, which is why both
                        // come from the one using block.
                        resultado = await connection.ExecuteAsync(CartaPorteMercanciasMercanciaPedimentosRepository.SQL_INSERT, value, transaction);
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
        /// Uses the injected connection without a transaction, unlike add and deleteAll.
        /// </summary>
        public bool delete(string instance)
        {
            int _Result = 0;
            try
            {
                // The instance string is bound unchanged as @UUID, so matching follows the
                // database's own string comparison for that column.
                _Result = this._Connection.Execute(CartaPorteMercanciasMercanciaPedimentosRepository.SQL_DELETE_WHERE, new { UUID = instance });
                // Logged whenever Execute returns, including when it deleted zero rows.
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                // Unlike the other methods, this close acts on the very connection the delete just
                // used.
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // False covers both "no rows with this UUID" and "error already logged".
            return _Result >= 1;
        }

        /// <summary>
        /// Deletes the whole table atomically. Returns true only if at least one row existed.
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
                        // null is passed as the parameter object because the statement has no
                        // parameters; the return is the number of rows removed, e.g. a table of 3
                        // rows yields 3.
                        _Result = connection.Execute(CartaPorteMercanciasMercanciaPedimentosRepository.SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                // Logged even when the table was already empty and nothing was deleted.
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

            // Worked cases: 3 rows removed gives 3 >= 1, true; an empty table gives 0, false, the
            // same answer as a logged failure.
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
                        // The anonymous object's property must be named Procedencia to bind the
                        // @Procedencia parameter.
                        _Result = connection.Execute(CartaPorteMercanciasMercanciaPedimentosRepository.SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                // Written after any committed delete, even one that matched no rows.
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                // The per-call connection is already disposed here; this closes the injected one,
                // which this method never used.
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }
            // At least one deleted row counts as success.
            return _Result >= 1;
        }
    }
}
