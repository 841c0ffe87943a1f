/*
 * Stores and reads OtroCargo rows of the AerolineaOtrosCargos table through Dapper, using fixed
 * parameterized SQL strings. Most methods build a fresh connection from DBConnection.GetConnection
 * with the shared _configuracion and _TypeDB and run one statement inside a transaction that they
 * commit. delete and update work on the injected _Connection instead, and the two
 * UUID-and-Procedencia methods use a fresh connection without a transaction. Exceptions caught in
 * these methods are logged and not rethrown, so callers get 0, false or null both when nothing
 * matched and when the call failed.
 */
using AccesoDatos.src.Contratos.AerolineasR;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.AerolineasE;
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

namespace AccesoDatos.src.Repositorios.AerolineasRepo
{
    public partial class OtrosCargosRepository : IOtrosCargosRepository
    {
        /// <summary>
        /// Interface de conexion a la base de datos
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// Supplies the settings that every fresh connection is built from, and its Server.GestorBd
        /// decides _TypeDB.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Sqlite is only the initializer; the constructor replaces it with the engine parsed from
        /// the configuration, and every GetConnection call here passes it along.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Nombre de la operacion actual
        /// </summary>
        private static string OPERACION_ACTUAL = "OtrosCargosRepository";

        /// <summary>
        /// Creacion de SQl para obtener por la procedencia
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT " +
                " *  " +
                "FROM AerolineaOtrosCargos " +
                " WHERE Procedencia = @Procedencia";

        /// <summary>
        /// Creacion de SQL para insertar un OtroCargo a la base de datos
        /// </summary>
        private static string SQL_INSERT =
        "INSERT INTO AerolineaOtrosCargos " +
        "(IdGuidOtroCargo,TotalOtrosCargos,UUID,idGuidAerolinea,Procedencia)" +
        "values(" +
        "@IdGuidOtroCargo,@TotalOtrosCargos,@UUID,@idGuidAerolinea,@Procedencia); ";

        /// <summary>
        /// Creación de SQL para actualizar un OtroCargo por el UUIDS
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE AerolineaOtrosCargos" +
            " SET " +
            "TotalOtrosCargos= @TotalOtrosCargos, " +
            "idGuidAerolinea = @idGuidAerolinea, " +
            "Procedencia = @Procedencia " +
            "WHERE " +
            " UUID = @UUID";

        /// <summary>
        /// Creación de SQL para borrar todos los OtroCargo[s] por el UUIDS
        /// </summary>
        private static string SQL_DELETE_WHERE =
            "DELETE FROM AerolineaOtrosCargos " +
            "WHERE UUID = @UUID ";

        /// <summary>
        /// Creación de SQL para borrar todos los OtroCargo[s] guardados
        /// </summary>
        private static string SQL_DELETE_All =
            "DELETE FROM AerolineaOtrosCargos";

        /// <summary>
        /// Creación de SQL para borrar todos los OtroCargo[s] por la procedencia
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE FROM AerolineaOtrosCargos " +
            "WHERE " +
            " Procedencia = @Procedencia ";

        /// <summary>
        /// Creación de SQL para seleccionar todos los OtroCargo[s]
        /// </summary>
        private static string SQL_SELECT_All =
            "Select * From AerolineaOtrosCargos";

        /// <summary>
        /// Creación de SQL para seleccionar un OtroCargo por el UUIDS[s]
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT " +
            "* " +
            "FROM AerolineaOtrosCargos" +
            " WHERE" +
            " UUID = @UUID";

        /// <summary>
        /// Keeps the injected connection for delete and update and works out the database type
        /// once, so later calls reuse it. configuracion must not be null, because its
        /// Server.GestorBd is read right here.
        /// </summary>
        public OtrosCargosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // A null connection is rejected before any field is set.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;

            // TypeDBParse turns the configured GestorBd text into the TypeDB that GetConnection
            // later receives.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Metodo para agregar el OtroCargo a la base de datos
        /// </summary>
        /// <param name="value">OtroCargo</param>
        /// <returns>int: numero de registros agregados</returns>
        public int add(OtroCargo value)
        {
            // Stays 0 unless Execute finishes, so a failure anywhere below makes the method return
            // 0.
            int resultado = 0;
            try
            {
                // Each call builds its own connection from the configuration, and the using block
                // disposes it even when an exception escapes.
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The single insert runs in a transaction; if Execute throws, Commit is
                    // skipped and the transaction is disposed uncommitted.
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper fills @IdGuidOtroCargo, @TotalOtrosCargos, @UUID,
                        // @idGuidAerolinea and @Procedencia from the matching properties of value
                        // and returns the affected row count, which is 1 for a successful
                        // single-row insert.
                        resultado = connection.Execute(SQL_INSERT
                                                                    , value
                                                                    , transaction);
                        // Commit runs only after Execute has returned, so the row is kept only
                        // when the insert succeeded.
                        transaction.Commit();
                    }
                }
                // Logged only on success, after the connection has been disposed.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                // This finally only logs; unlike the other connection methods, it does not close
                // _Connection.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Metodo async para agregar el OtroCargo a la base de datos
        /// </summary>
        /// <param name="value">OtroCargo</param>
        /// <returns>numero de registros agregados</returns>
        public async Task<int> addAsync(OtroCargo value)
        {
            int resultado = 0;
            try
            {
                // The connection is held as a DbConnection here so that OpenAsync and ExecuteAsync
                // can be awaited.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    // BeginTransaction stays synchronous; only the open and the insert are
                    // awaited.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Same insert statement and parameter binding as add, so both paths write
                        // the same five columns.
                        resultado = await connection.ExecuteAsync(SQL_INSERT
                                                                    , value
                                                                    , transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                // The local connection has already been disposed by its using block; this closes
                // the shared injected one.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Metodo para eliminar un OtroCargo por el UUIDS
        /// </summary>
        /// <param name="UUIDs">string: UUIDS</param>
        /// <returns>bool:</returns>
        public bool delete(string UUIDs)
        {
            // A logged error leaves this at 0, which the method reports as false.
            int resultado = 0;
            try
            {
                // Opens the injected _Connection itself and runs the delete without a transaction;
                // the finally closes it again.
                _Connection.Open();

                // The UUID is bound exactly as passed, without the ConvertToLower.UUID step that
                // findOne applies, and every row with that UUID is removed.
                resultado = _Connection.Execute(SQL_DELETE_WHERE
                                                                    , new
                                                                    {
                                                                        UUID = UUIDs
                                                                    });

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Any positive count gives true, so 3 deleted rows give 3 >= 1, which is true; no
            // match or a logged error leaves 0, which is false.
            return resultado >= 1;
        }

        /// <summary>
        /// Metodo para eliminar todos los OtroCargo[s] guardados
        /// </summary>
        /// <returns>bool: true si se elimino al menos un registro</returns>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The statement takes no parameters, so null is passed, and it empties the
                        // whole table.
                        resultado = connection.Execute(SQL_DELETE_All
                                                                    , null
                                                                    , transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // An already empty table deletes 0 rows and returns false, the same result as a
            // failure.
            return resultado >= 1;
        }

        /// <summary>
        /// Metodo para eliminar todos los OtroCargo[s] por la procedencia
        /// </summary>
        /// <param name="procedencia">string: procedencia</param>
        /// <returns>bool:</returns>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // Removes every row whose Procedencia equals the argument, inside its own
                        // committed transaction.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA
                                                                    , new
                                                                    {
                                                                        Procedencia = procedencia
                                                                    }
                                                                    , transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // True when at least one row with that procedencia was removed.
            return resultado >= 1;
        }

        /// <summary>
        /// Metodo para consultar todos los OtroCargo[s] guardados
        /// </summary>
        /// <returns>lista de OtroCargo[s]</returns>
        public IEnumerable<OtroCargo> findAll()
        {
            // Left null on failure, so callers get null for an error but an empty list for an
            // empty table.
            IEnumerable<OtroCargo> resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Reads also run inside a transaction, which is committed once the rows are
                    // loaded.
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // buffered is true and the rows are copied with ToList, so the whole
                        // result is read before the using block disposes the connection.
                        resultado = connection.Query<OtroCargo>(SQL_SELECT_All
                                                                    , null
                                                                    , transaction
                                                                    , true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Metodo para consultar la lista de OtroCargo[s] por la procedencia
        /// </summary>
        /// <param name="procedencia">string: procedencia</param>
        /// <returns>lista de OtroCargo[s]</returns>
        public IEnumerable<OtroCargo> findAllProcedencia(string procedencia)
        {
            IEnumerable<OtroCargo> resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // Filters by Procedencia in SQL, whereas findAnByUUIDAndProcedencia
                        // filters by it in memory.
                        resultado = connection.Query<OtroCargo>(SQL_SELECT_WHERE_PROCEDENCIA
                                                                    , new
                                                                    {
                                                                        Procedencia = procedencia
                                                                    }
                                                                    , transaction
                                                                    , true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Null after a logged error; otherwise a list that may be empty.
            return resultado;
        }

        /// <summary>
        /// Metodo para consultar un OtroCargo por el UUIDS
        /// </summary>
        /// <param name="UUIDs">string: UUIDS</param>
        /// <returns>OtroCargo:</returns>
        public OtroCargo findOne(string UUIDs)
        {
            // Null both when no row has the UUID and when an error was logged.
            OtroCargo resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID goes through ConvertToLower.UUID before binding, and
                        // FirstOrDefault keeps the first row or yields null. With no ORDER BY, the
                        // first of several rows that share a UUID is whichever one the database
                        // returns first.
                        resultado = connection.Query<OtroCargo>(SQL_SELECT_WHERE_UUIDs
                                                                    , new
                                                                    {
                                                                        UUID = ConvertToLower.UUID(UUIDs)
                                                                    }
                                                                    , transaction
                                                                    , true).FirstOrDefault();
                        // Commit ends the read transaction; the found row is already held in
                        // resultado.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Metodo para actualizar un OtroCargo
        /// </summary>
        /// <param name="instance">OtroCargo</param>
        /// <returns>bool:</returns>
        public bool update(OtroCargo instance)
        {
            // Stays 0 when the statement fails, so the method returns false.
            int resultado = 0;
            try
            {
                // Runs on the injected _Connection without opening it; Dapper opens a closed
                // connection for the call and closes it afterwards. Rows are matched by
                // instance.UUID as stored, and TotalOtrosCargos, idGuidAerolinea and Procedencia
                // are all overwritten.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs
                                                                    , instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // True when at least one row had that UUID; two rows sharing the UUID are both updated
            // and still give true.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // Stays 0 on failure, so a logged exception returns false.
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL_DELETE_WHERE ends in a space, so the concatenation reads "WHERE UUID =
                    // @UUID AND Procedencia = @Procedencia"; without that space the two conditions
                    // would run together. No transaction is opened here, and the UUID is passed
                    // through ConvertToLower.UUID.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // Only the general catch is used here, so timeouts and SQL errors get the same log
                // message; nothing is logged on success, and with no finally _Connection is not
                // touched.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public OtroCargo findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            // Stays null when no row matches or when an exception was logged.
            OtroCargo resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL narrows the rows by UUID only, and Procedencia is then matched in memory
                    // with ==. Example: if the UUID has rows with Procedencia "A" and "B", passing
                    // "B" returns the "B" row and passing "C" returns null.
                    resultado = connection.Query<OtroCargo>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }).FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }
    }
}
