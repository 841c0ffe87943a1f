/*
 * Reads and writes rows of the comercioReceptores table through Dapper, with each public method
 * running one of the static SQL strings and returning a row count, a flag or mapped
 * ComercioReceptores entities. Most methods ask DBConnection.GetConnection for a new connection
 * built from the stored configuration and database type, open it, run the statement inside a
 * transaction and commit. delete and update instead run on the connection injected through the
 * constructor, without a transaction. Every method logs exceptions through LoggerService and
 * swallows them, so callers see a failure only as 0, false or null. Every method except
 * findAllProcedencia closes the injected connection in its finally block, whichever connection did
 * the work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Repositorios.Comercio_Exterior
{
    public class ComercioReceptorRepository : IComercioReceptorRepository
    {
        /// <summary>
        /// The queries select all columns so that Dapper can map the returned columns onto
        /// ComercioReceptores properties by name. SQL_SELECT_WHERE_UUIDs and SQL_SELECT_WHERE_UUID
        /// differ only in whitespace, and findOne uses the first.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From comercioReceptores";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM comercioReceptores WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM comercioReceptores WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM comercioReceptores  WHERE UUID = @UUID";

        /// <summary>
        /// The deletes filter on Procedencia, UUID, both, or nothing at all. The unfiltered form
        /// empties the whole table.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM comercioReceptores WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_All = "DELETE FROM comercioReceptores";
        private static string SQL_DELETE_WHERE = "DELETE FROM comercioReceptores WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM comercioReceptores WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        private static string SQL_INSERT = "INSERT INTO comercioReceptores (idGuidComercioReceptor,numeroRegIdTrib,calle,numeroExterior,numeroInterior,colonia,localidad,referencia,municipio,estado,pais,codigoPostal,idGuidComercioExterior,UUID,procedencia)values(@idGuidcomercioReceptor,@numeroRegIdTrib,@calle,@numeroExterior,@numeroInterior,@colonia,@localidad,@referencia,@municipio,@estado,@pais,@codigoPostal,@idGuidComercioExterior,@UUID,@procedencia); ";

        /// <summary>
        /// Rewrites every column except UUID, which serves only as the WHERE key. If an entity's
        /// UUID is changed, the update targets a different row, or none, instead of renaming the
        /// row.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE comercioReceptores SET idGuidComercioReceptor = @idGuidComercioReceptor,  numeroRegIdTrib = @numeroRegIdTrib,  calle = @calle,  numeroExterior = @numeroExterior,  numeroInterior = @numeroInterior,  colonia = @colonia,  localidad = @localidad,  referencia = @referencia,  municipio = @municipio,  estado = @estado,  pais = @pais,  codigoPostal = @codigoPostal,  idGuidComercioExterior = @idGuidComercioExterior,  Procedencia = @Procedencia WHERE  UUID = @UUID";

        /// <summary>
        /// This table name is passed to every Messages helper so that log entries identify the
        /// operation.
        /// </summary>
        private static string OPERACION_ACTUAL = "comercioReceptores";

        /// <summary>
        /// Injected connection. delete and update execute on it directly, and every method except
        /// findAllProcedencia closes it in its finally block.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Holds Sqlite only until the constructor replaces it with the type parsed from
        /// configuracion.Server.GestorBd. Together with _configuracion it decides what
        /// GetConnection builds.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public ComercioReceptorRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked. A null configuracion fails at the GestorBd lookup
            // below with a NullReferenceException.
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one receptor row and returns the number of affected rows, or 0 when the insert
        /// threw and the error was logged.
        /// </summary>
        public int add(ComercioReceptores value)
        {
            int resultado = 0;
            try
            {
                // This using block owns its connection, so the connection is disposed on every
                // exit path. _Connection is handled separately in finally.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, the transaction is disposed without Commit, the insert is
                    // rolled back, and then the catch blocks log the error.
                    using (var transaction = connection.BeginTransaction())
                    {
                        // For this single-row INSERT, Execute normally returns 1. resultado stays
                        // 0 if anything throws before the assignment.
                        resultado = connection.Execute(
                            SQL_INSERT,
                            value,
                            transaction
                          );
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                // Runs on success and on failure alike. It closes the injected connection even
                // though the insert used the connection from GetConnection.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        public async Task<int> addAsync(ComercioReceptores value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Only opening and executing are awaited. BeginTransaction and Commit still
                    // run synchronously on the calling thread.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(
                            SQL_INSERT,
                            value,
                            transaction
                         );
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Deletes the rows whose UUID equals the argument.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                // Runs on the injected connection with no transaction, and Dapper opens that
                // connection for this call if it is closed. The UUID is bound as given, whereas
                // findOne passes its argument through ConvertToLower.UUID first.
                resultado = _Connection.Execute(
                            SQL_DELETE_WHERE,
                            new
                            {
                                UUID = UUIDs
                            }
                            );
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // True when at least one row was removed. Both zero matches and a logged exception
            // give false.
            return resultado >= 1;
        }

        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Passes null for parameters because the statement has no placeholders. On
                        // an empty table Execute returns 0, so deleteAll returns false, the same
                        // result as a failure.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row with this Procedencia in one statement. For example,
                        // three matching rows give resultado 3, and the method returns true.
                        resultado = connection.Execute(
                            SQL_DELETE_WHERE_PROCEDENCIA,
                            new
                            {
                                Procedencia = procedencia
                            },
                            transaction
                            );
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // A row is deleted only when both its UUID and its Procedencia match, so a
                        // UUID stored under another Procedencia is kept and the method returns
                        // false.
                        resultado = connection.Execute(
                            SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                            new
                            {
                                UUID = instance,
                                Procedencia = procedencia
                            },
                            transaction
                            );
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops the reference to the injected connection. The connection object is not closed
        /// or disposed here, and nothing happens when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection = null;
                }
            }
        }

        /// <summary>
        /// Returns every row, an empty list when the table is empty, or null after a logged
        /// exception.
        /// </summary>
        public IEnumerable<ComercioReceptores> findAll()
        {
            IEnumerable<ComercioReceptores> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows into memory before the transaction commits and the
                        // connection is disposed.
                        resultado = connection.Query<ComercioReceptores>(
                         SQL_SELECT_All, null, transaction).ToList();

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Looks up a single receptor by UUID. The result is null either when no row matches or
        /// when an error was logged.
        /// </summary>
        public ComercioReceptores findOne(string UUIDs)
        {
            ComercioReceptores resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID goes through ConvertToLower.UUID before binding. FirstOrDefault
                        // returns the first matching row, so if duplicate UUIDs exist, the rest
                        // are ignored.
                        resultado = connection.Query<ComercioReceptores>(
                            SQL_SELECT_WHERE_UUIDs,
                            new
                            {
                                UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs)
                            }
                            , transaction).FirstOrDefault();

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                // Unlike add and the delete methods, this call to CONEXION_CLOSE also passes the
                // operation name.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Overwrites the stored row that has instance.UUID with every other property of instance.
        /// </summary>
        public bool update(ComercioReceptores instance)
        {
            int resultado = 0;
            try
            {
                // Runs on the injected connection with no transaction. Dapper binds all
                // placeholders from instance, and a UUID with no row gives 0, so the method
                // returns false without logging an error.
                resultado = _Connection.Execute(
                     SQL_UPDATE_SET_UUIDs,
                     instance
                     );
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ComercioReceptores> findAllProcedencia(string procedencia)
        {
            IEnumerable<ComercioReceptores> resultado = null;
            try
            {
                // Uses a new connection with no transaction. Unlike the other methods, this one
                // never closes _Connection and logs no debug message on success.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // An unmatched Procedencia gives an empty list, not null.
                    resultado = connection.Query<ComercioReceptores>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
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
