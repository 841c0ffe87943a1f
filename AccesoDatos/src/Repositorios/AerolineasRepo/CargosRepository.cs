/*
 * Stores and reads Cargo rows in the AerolineaCargos table through Dapper, with one method per
 * operation: insert, update by UUID, delete by UUID, by Procedencia or everything, and select all,
 * by Procedencia or one by UUID. Most methods get a fresh connection from
 * DBConnection.GetConnection using the configuration and database type fixed in the constructor,
 * run a single statement inside a transaction and commit it. delete and update instead run on the
 * connection passed to the constructor. Every implemented method logs timeout, SQL and other
 * exceptions without rethrowing them, so a failure reaches the caller only as 0, false or null.
 */
using AccesoDatos.src.Contratos.AerolineasR;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.AerolineasE;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.AerolineasRepo
{
    /// <summary>
    /// Implements ICargosRepository; deleteWhereUUIDAndProcedencia, findAnByUUIDAndProcedencia and
    /// findWHere throw NotSupportedException instead of reaching the database.
    /// </summary>
    public class CargosRepository : ICargosRepository
    {
        /// <summary>
        /// Label handed to the Messages helpers so log entries name this repository.
        /// </summary>
        private static string OPERACION_ACTUAL = "CargosRepository";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = @"SELECT " +
                                                   "  *" +
                                                   " " +
                                                   " FROM AerolineaCargos " +
                                                   " " +
                                                   " WHERE Procedencia = @Procedencia";

        private static string SQL_INSERT = @"INSERT INTO AerolineaCargos " +
                                @"(IdGuidCargo,Codigo,Importe,UUID,IdGuidOtroCargo,Procedencia)" +
                                @"values" +
                                @"(@IdGuidCargo,@Codigo,@Importe,@UUID,@IdGuidOtroCargo,@Procedencia); ";

        /// <summary>
        /// Selects the row by UUID and rewrites the other four columns; IdGuidCargo is never
        /// changed by this statement.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE AerolineaCargos " +
                                                    "SET Codigo= @Codigo, " +
                                                    "Importe = @Importe, " +
                                                    "IdGuidOtroCargo = @IdGuidOtroCargo, " +
                                                    "Procedencia = @Procedencia " +
                                                    "WHERE  UUID = @UUID";

        /// <summary>
        /// Removes every row carrying the given UUID; the affected count becomes delete's boolean
        /// result.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM AerolineaCargos WHERE UUID = @UUID "
            ;

        /// <summary>
        /// Has no WHERE clause, so it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM AerolineaCargos";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM AerolineaCargos WHERE  Procedencia = @Procedencia ";
       

        private static string SQL_SELECT_All = "Select * From AerolineaCargos";

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM AerolineaCargos WHERE UUID = @UUID";

        /// <summary>
        /// Connection supplied by the caller; delete and update run on it directly, and most
        /// finally blocks close it after each call.
        /// </summary>
        private IDbConnection _Connection;
        Configuracion _configuracion;
        /// <summary>
        /// The SqlServer default is replaced in the constructor by the value parsed from
        /// configuracion.Server.GestorBd, and that value is handed to DBConnection.GetConnection on
        /// every call.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Only Connection is null-checked; the database type is parsed here once, so a later
        /// change to the configuration's GestorBd does not affect this instance.
        /// </summary>
        public CargosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one Cargo and returns the affected-row count from Execute, 1 for the single
        /// inserted row; any caught exception leaves s at 0, which is then returned.
        /// </summary>
        public int add(Cargo value)
        {
            int s = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The transaction is passed to Execute because a command on a connection with
                    // a pending local transaction must be enlisted in it.
                    using (var transaction = connection.BeginTransaction())
                    {
                        s = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                // Logged only after the using block has disposed the connection, so it marks a
                // committed insert.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Runs on success and on failure, logging the close message with no operation
                // name.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            return s;
        }

        /// <summary>
        /// Same insert and same 0-on-error result as add, but awaits OpenAsync and ExecuteAsync;
        /// Commit remains a synchronous call.
        /// </summary>
        public async Task<int> addAsync(Cargo value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            return resultado;
        }

        /// <summary>
        /// Runs on the injected connection with no transaction, so the delete takes effect as soon
        /// as it executes. Unlike findOne, the UUID is bound exactly as given.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int s = 0;
            try
            {
                _Connection.Open();
                s = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);

            }


            // Example: two rows sharing the UUID give s = 2 and true; an unknown UUID or a caught
            // exception leaves s = 0 and gives false.
            return s > 0 ? true : false;

            
        }

        /// <summary>
        /// Clears the table in one committed transaction; true when at least one row was removed,
        /// so an already empty table returns false just as a failure does.
        /// </summary>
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
                        s = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }


            return s > 0 ? true : false;
        }

        /// <summary>
        /// Removes all rows of one Procedencia inside a committed transaction. Example: three
        /// matching rows give s = 3 and true, none give false.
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
                        s = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                // Logged with the same DELETE message as delete by UUID.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);

            }


            return s > 0 ? true : false;
        }

        /// <summary>
        /// Always throws NotSupportedException; no database work happens.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns every row as a list; no rows give an empty list, while a caught exception leaves
        /// resultado null, so callers must check for null.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Cargo> findAll()
        {
            System.Collections.Generic.IEnumerable<Cargo> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList makes the result a list read in full before the transaction and
                        // connection are disposed.
                        resultado = connection.Query<Cargo>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            return resultado;

        }

        /// <summary>
        /// Same flow as findAll with a Procedencia filter; no matches give an empty list, an error
        /// gives null, and success is logged with the SELECT_ALL message.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Cargo> findAllProcedencia(string procedencia)
        {
            System.Collections.Generic.IEnumerable<Cargo> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Cargo>(SQL_SELECT_WHERE_PROCEDENCIA,new { Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            return resultado;
        }

        /// <summary>
        /// Always throws NotSupportedException, ignoring both arguments.
        /// </summary>
        public Cargo findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the first row whose UUID equals the passed value after ConvertToLower.UUID, or
        /// null when nothing matches or an exception was caught.
        /// </summary>
        public Cargo findOne(string UUIDs)
        {
            Cargo resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault picks the first returned row; with no ORDER BY, which of
                        // several rows sharing a UUID comes first is not fixed.
                        resultado = connection.Query<Cargo>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                // Unlike the other methods, the close message here receives the operation name.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }

            return resultado;
        }

        /// <summary>
        /// Always throws NotSupportedException; whereConditions is never used.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Cargo> findWHere(string whereConditions)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs the UPDATE on the injected connection with no transaction; Dapper opens the
        /// connection for the call when it is closed. A Cargo whose UUID matches no row updates
        /// nothing and is not inserted.
        /// </summary>
        public bool update(Cargo instance)
        {

            

            int s = 0;
            try
            {
                s = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }

            // Example: one row with the instance's UUID gives s = 1 and true; no match or a caught
            // exception leaves s = 0 and gives false.
            return s > 0 ? true : false;
        }
    }
}
