/*
 * Reads and writes rows of the parcialConstruccionInmueble table through Dapper, with the SQL text
 * held in static fields and entity properties bound to @-parameters by name. Most methods open a
 * fresh connection from DBConnection.GetConnection with the stored configuration and database
 * type, run one statement (often inside a transaction they commit) and dispose that connection.
 * The delete and update methods run on the injected connection instead. Failures are caught and
 * logged rather than thrown, so callers see 0, false or null instead of an exception. Most methods
 * also close the injected connection in a finally block and log that.
 */
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Parciales_Constrsuccion;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Parcial_Construccion
{
    /// <summary>
    /// Represents a repository for managing ParcialConstruccionInmueble entities in the Parcial_Construccion module.
    /// </summary>
    /// <param name="Connection">The database connection.</param>
    /// <param name="configuracion">The configuration.</param>
    public class ParcialConstruccionInmuebleRepository : Contratos.Parcial_Construccion.IParcialConstruccionInmuebleRepository
    {
        #region SQL_QUERYS
        /// <summary>
        /// SQL query to select all records from the parcialConstruccionInmueble table.
        /// </summary>
        private static string SQL_SELECT_All = "Select * " +
                                               "From parcialConstruccionInmueble";

        /// <summary>
        /// SQL query to select a record from the parcialConstruccionInmueble table based on the UUIDs.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs =
                                    "SELECT * " +
                                    "FROM parcialConstruccionInmueble " +
                                    "WHERE UUID = @UUID";

        /// <summary>
        /// SQL query to select a record from the parcialConstruccionInmueble table based on the procedencia.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA =
                                        "SELECT * " +
                                        "FROM parcialConstruccionInmueble " +
                                        "WHERE Procedencia = @Procedencia";

        /// <summary>
        /// SQL query to select a record from the parcialConstruccionInmueble table based on the UUID.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID =
                                        "SELECT * " +
                                        "FROM parcialConstruccionInmueble " +
                                        " WHERE UUID = @UUID";

        /// <summary>
        /// SQL query to delete a record from the parcialConstruccionInmueble table based on the procedencia.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA =
                                         "DELETE FROM parcialConstruccionInmueble " +
                                                              "WHERE  " +
                                            "Procedencia = @Procedencia ";

        /// <summary>
        /// SQL query to delete all records from the parcialConstruccionInmueble table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM parcialConstruccionInmueble";

        /// <summary>
        /// SQL query to delete a record from the parcialConstruccionInmueble table based on the UUIDs.
        /// </summary>
        private static string SQL_DELETE_WHERE =
                                           "DELETE FROM parcialConstruccionInmueble " +
                                                               "WHERE " +
                                              "UUID = @UUID ";

        /// <summary>
        /// Dapper fills the twelve @-parameters from the properties of the same names on the entity
        /// passed as param. No pais column is listed here, so an inserted row gets whatever the
        /// table supplies for it.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO parcialConstruccionInmueble (calle,numeroExterior,numeroInterior,colonia,localidad,referencia,municipio,estado,codigoPostal,idGuidParcialConstruccion,UUID,procedencia)" +
            "values(@calle,@numeroExterior,@numeroInterior,@colonia,@localidad,@referencia,@municipio,@estado,@codigoPostal,@idGuidParcialConstruccion,@UUID,@procedencia); ";

        /// <summary>
        /// Besides the columns the insert writes, this also sets pais. It matches rows by UUID, so
        /// the entity passed in must carry the UUID of an existing row, or zero rows change.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
                                                   "UPDATE parcialConstruccionInmueble SET" +
                                                     " calle = @calle," +
                                                     " numeroExterior = @numeroExterior," +
                                                     " numeroInterior = @numeroInterior," +
                                                     " colonia = @colonia," +
                                                     " localidad = @localidad," +
                                                     " referencia = @referencia," +
                                                     " municipio = @municipio," +
                                                     " estado = @estado," +
                                                     " pais = @pais," +
                                                     " codigoPostal = @codigoPostal," +
                                                     " Procedencia = @Procedencia," +
                                                     " idGuidParcialConstruccion = @idGuidParcialConstruccion" +
                                                     " WHERE " +
                                                     " UUID = @UUID";

        #endregion

        #region OPERACIONESSQL_STRING
        /// <summary>
        /// Only used as the operation name passed into the Messages helpers for log text.
        /// </summary>
        private static string OPERACION_ACTUAL = "parcialConstruccionInmueble";
        #endregion
        #region GESTOR DB
        /// <summary>
        /// The Sqlite initializer is always replaced in the constructor by the value parsed from
        /// configuration, so it never reaches a query.
        /// </summary>
        private readonly TypeDB _TypeDB = TypeDB.Sqlite;
        #endregion

        #region ICONNECTION
        /// <summary>
        /// This is the injected connection. delete and update execute on it directly. Most other
        /// methods only close it in their finally blocks while doing their own work on a separate
        /// connection.
        /// </summary>
        private IDbConnection _Connection;
        #endregion

        #region CONFIGURACION
        private Configuracion _configuracion;
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="ParcialConstruccionInmuebleRepository"/> class.
        /// </summary>
        /// <param name="Connection">The database connection.</param>
        /// <param name="configuracion">The configuration.</param>
        public ParcialConstruccionInmuebleRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is null-checked. A null configuracion fails with
            // NullReferenceException at the parse below, when its Server is read.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // This runs after the fields are stored, so every later GetConnection call uses the
            // database type named by configuracion.Server.GestorBd.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Adds a new ParcialConstruccionInmueble entity to the database.
        /// </summary>
        /// <param name="value">The ParcialConstruccionInmueble entity to add.</param>
        public int add(ParcialConstruccionInmueble value)
        {
            // Stays 0 if any exception is caught, so 0 means either no row inserted or a logged
            // failure.
            var Resultado = 0;
            try
            {
                // The using block disposes this connection when the block exits. It is a different
                // object from _Connection, which the finally block closes.
                using (var conexion = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conexion.Open();
                    using (var transaccion = conexion.BeginTransaction())
                    {
                        // Execute returns the affected-row count, so a successful single insert
                        // normally yields 1. If Execute throws, Commit is skipped and disposing
                        // the transaction discards the insert.
                        Resultado = conexion.Execute(SQL_INSERT, param: value, transaction: transaccion);
                        transaccion.Commit();
                    }
                }
                // This runs only when the insert and commit succeed; any exception jumps straight
                // to a catch.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                // None of the catch blocks rethrow, so the method still returns 0 to the caller
                // after logging.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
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
                // This closes the injected connection, not the one used for the insert. If Dispose
                // has already set _Connection to null, this line throws NullReferenceException out
                // of the method.
                _Connection.Close();
                LoggerService.LogDebug(message: Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Adds a new ParcialConstruccionInmueble entity to the database asynchronously.
        /// </summary>
        /// <param name="value">The ParcialConstruccionInmueble entity to add.</param>
        /// <returns>The result of the asynchronous operation.</returns>
        public async Task<int> addAsync(ParcialConstruccionInmueble value)
        {
            // Same flow as add, but the open and execute steps are awaited. Commit and the
            // surrounding logging remain synchronous.
            var Resultado = 0;
            try
            {
                using (var conexion = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await conexion.OpenAsync();
                    using (var transaccion = conexion.BeginTransaction())
                    {
                        // An exception here skips Commit. It is caught below, so the returned task
                        // completes with 0 rather than faulting.
                        Resultado = await conexion.ExecuteAsync(SQL_INSERT, param: value, transaction: transaccion);
                        transaccion.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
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
                // This is the same finally behaviour as add: the injected connection is closed,
                // and it fails if Dispose has already nulled it.
                _Connection.Close();
                LoggerService.LogDebug(message: Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Deletes a ParcialConstruccionInmueble entity from the database based on the UUIDs.
        /// </summary>
        /// <param name="UUIDs">The UUIDs of the ParcialConstruccionInmueble entity to delete.</param>
        public bool delete(string UUIDs)
        {
            // The parameter is passed to the UUID placeholder as given, without the
            // ConvertToLower.UUID call that findOne applies.
            var resultado = 0;
            try
            {
                // No transaction is used here. The statement runs on the injected connection,
                // which this line opens and the finally block closes.
                _Connection.Open();
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(message: Messages.CONEXION_CLOSE());
            }
            // Returns true when at least one row was removed. For example, a UUID matching two
            // rows gives 2, so true; no match or a logged failure gives 0, so false.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes all ParcialConstruccionInmueble entities from the database.
        /// </summary>
        public bool deleteAll()
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conexion.Open();
                    using (var transaccion = conexion.BeginTransaction())
                    {
                        // A null parameter object is passed because the statement has no
                        // placeholders.
                        resultado = conexion.Execute(SQL_DELETE_All, null, transaction: transaccion);
                        transaccion.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(message: Messages.CONEXION_CLOSE());
            }
            // On an already empty table the count is 0, so this returns false even though nothing
            // failed.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes a ParcialConstruccionInmueble entity from the database based on the procedencia.
        /// </summary>
        /// <param name="procedencia">The procedencia of the ParcialConstruccionInmueble entity to delete.</param>
        public bool deleteWhereProcedencia(string procedencia)
        {
            var resultado = 0;
            try
            {
                using (var conexion = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conexion.Open();
                    using (var transaccion = conexion.BeginTransaction())
                    {
                        // Every row whose Procedencia equals the argument is removed in one
                        // statement, inside a transaction committed right after.
                        resultado = conexion.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction: transaccion);
                        transaccion.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                // Timeouts, SqlException and any other exception are caught in this method and
                // logged.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(message: Messages.CONEXION_CLOSE());
            }
            // Returns true if one or more rows matched the procedencia.
            return resultado >= 1;
        }

        /// <summary>
        /// Finds all ParcialConstruccionInmueble entities in the database.
        /// </summary>
        public IEnumerable<ParcialConstruccionInmueble> findAll()
        {
            // Stays null on a logged failure. A successful query with no rows returns an empty
            // list instead, so callers can tell the two apart.
            IEnumerable<ParcialConstruccionInmueble> resultado = null;
            try
            {
                using (var conexion = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conexion.Open();
                    using (var transaccion = conexion.BeginTransaction())
                    {
                        // ToList materializes the rows before the using block disposes the
                        // connection. The transaction is committed even though it only reads.
                        resultado = conexion.Query<ParcialConstruccionInmueble>(SQL_SELECT_All, null, transaction: transaccion).ToList();
                        transaccion.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(message: Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Finds a ParcialConstruccionInmueble entity in the database based on the UUIDs.
        /// </summary>
        /// <param name="UUIDs">The UUIDs of the ParcialConstruccionInmueble entity to find.</param>
        public ParcialConstruccionInmueble findOne(string UUIDs)
        {
            // Stays null both when no row has the UUID and when an error is logged.
            ParcialConstruccionInmueble resultado = null;
            try
            {
                using (var conexion = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conexion.Open();
                    using (var transaccion = conexion.BeginTransaction())
                    {
                        // The argument is passed through ConvertToLower.UUID before binding.
                        // FirstOrDefault keeps only the first row when several share the UUID.
                        resultado = conexion.Query<ParcialConstruccionInmueble>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction: transaccion).FirstOrDefault();
                        transaccion.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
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
                // Unlike most earlier methods, this passes OPERACION_ACTUAL to CONEXION_CLOSE.
                LoggerService.LogDebug(message: Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Updates a ParcialConstruccionInmueble entity in the database.
        /// </summary>
        /// <param name="instance">The ParcialConstruccionInmueble entity to update.</param>
        public bool update(ParcialConstruccionInmueble instance)
        {
            var resultado = 0;
            try
            {
                // This runs on the injected connection with no explicit Open and no transaction.
                // Dapper opens a closed connection for the call itself and closes it again
                // afterwards.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(message: Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // True when the UUID in instance matched at least one row. A missing UUID gives 0
            // affected rows and false.
            return resultado >= 1;
        }

        #region DISPOSE
        /// <summary>
        /// Releases the resources used by the <see cref="ParcialConstruccionInmuebleRepository"/> class.
        /// </summary>
        public void Dispose()
        {
            // The public Dispose routes to the virtual overload with disposing true, then
            // suppresses finalization.
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="ParcialConstruccionInmuebleRepository"/> class and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">A value indicating whether to release both managed and unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    // This only drops the reference; the connection is not closed or disposed
                    // here. Later calls that touch _Connection then throw NullReferenceException.
                    _Connection = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // No transaction and no finally here. The connection is opened and disposed by the
            // using block alone, and _Connection is not touched.
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL_DELETE_WHERE ends with a space, so appending this text gives "... WHERE
                    // UUID = @UUID AND Procedencia = @Procedencia". Both conditions must hold for
                    // a row to be deleted.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // A single catch handles every exception type, including timeouts, and logs it
                // with the generic message.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ParcialConstruccionInmueble> findAllProcedencia(string procedencia)
        {
            // Stays null if the query fails. A successful query with no matches returns an empty
            // list instead.
            IEnumerable<ParcialConstruccionInmueble> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // ToList runs the query fully while the connection is still open inside the
                    // using block.
                    resultado = connection.Query<ParcialConstruccionInmueble>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public ParcialConstruccionInmueble findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            // Null covers three cases: no row with the UUID, no such row with a matching
            // Procedencia, and a logged error.
            ParcialConstruccionInmueble resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The SQL filters only by UUID, and Procedencia is then checked in memory. For
                    // example, if the UUID matches rows with Procedencia "A" and "B" and the
                    // argument is "B", the "B" row is returned.
                    resultado = connection.Query<ParcialConstruccionInmueble>(SQL_SELECT_WHERE_UUID, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs), Procedencia = procedencia }).FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed here, as in the other methods.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }
    }
}
