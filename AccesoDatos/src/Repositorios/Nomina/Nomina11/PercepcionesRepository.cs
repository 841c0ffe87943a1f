/*
 * Reads and writes rows of the V11Percepciones table through Dapper. The SQL text sits in static
 * strings whose @ parameter names must match the Percepciones property names, or the anonymous
 * objects passed in. The constructor stores an injected connection and the configuration, and
 * derives the database type from configuracion.Server.GestorBd. The add, addAsync, deleteAll,
 * deleteWhere and findAll/findBy methods each open a fresh connection from
 * DBConnection.GetConnection and run one statement inside a committed transaction, while delete,
 * findOne and update run directly on the injected connection. Every method catches timeout,
 * SqlClient and all other exceptions, logs them and returns 0, false or null instead of throwing,
 * and every finally block closes the injected connection.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;

namespace AccesoDatos.Repositorios.Nomina.Nomina11
{
    /// <summary>
    /// Patron de diseño UnitOfWork
    /// </summary>
    public class PercepcionesRepository : IPercepcionesRepository
    {
        /// <summary>
        /// Almacenar el nombre de la Operacion Actual para la Capa Datos en los mensajes de Errores.!
        /// </summary>
        private static string OPERACION_ACTUAL = "V11Percepciones";

        /// <summary>
        /// SELECT_ALL
        /// </summary>
        private static string SQL_SELECT_All = $"SELECT * FROM {"V11Percepciones"}";

        /// <summary>
        /// Seleler Where UUIDs
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = $"SELECT * FROM {"V11Percepciones"} WHERE {"UUID"} = @{"UUID"}";

        /// <summary>
        /// Select Where UUIDRelación && UUIDs
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = $"SELECT * FROM {"V11Percepciones"}  " +
                                $"WHERE {"IdGuidNomina"} = @{"IdGuidNomina"}  " +
                                $"and  {"UUID"} = @{"UUID"}  " +
                                $"and  {"Procedencia"} = @{"Procedencia"}";

        /// <summary>
        /// Select Where Procedencia
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = $"SELECT * FROM {"V11Percepciones"} WHERE {"Procedencia"} = @{"Procedencia"}";

        /// <summary>
        /// DELETE_WHERE_CFDI
        /// </summary>
        private static string SQL_DELETE_All = $"DELETE FROM {"V11Percepciones"}";

        /// <summary>
        /// DELETE_WHERE_CFDI
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = $"DELETE FROM {"V11Percepciones"} WHERE" +
                                $"  {"Procedencia"} = @{"Procedencia"} ";

        /// <summary>
        /// DELETE_WHERE_CFDI
        /// </summary>
        private static string SQL_DELETE_WHERE = $"DELETE FROM {"V11Percepciones"} WHERE" +
                                $" {"UUID"} = @{"UUID"} ";

        /// <summary>
        /// DELETE_WHERE_CFDI
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = $"DELETE FROM {"V11Percepciones"} WHERE" +
                                $" {"UUID"} = @{"UUID"} " +
                                $"AND {"Procedencia"} = @{"Procedencia"} ";

        /// <summary>
        /// INSERT
        /// </summary>
        private static string SQL_INSERT = $"INSERT INTO {"V11Percepciones"}" +
                                $" ({"IdGuidPercepciones"}" +
                                $",{"TotalGravado"}" +
                                $",{"TotalExento"}" +
                                $",{"IdGuidNomina"}" +
                                $",{"Procedencia"}" +
                                $",{"UUID"})" +
                                $" VALUES" +
                                $" (@{"IdGuidPercepciones"}" +
                                $",@{"TotalGravado"}" +
                                $",@{"TotalExento"}" +
                                $",@{"IdGuidNomina"}" +
                                $",@{"Procedencia"}" +
                                $",@{"UUID"}); ";

        /// <summary>
        /// UPDATE_SET_UUIDs
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = $"UPDATE {"V11Percepciones"} SET" +
                                $" {"TotalGravado"} = @{"TotalGravado"}" +
                                $", {"TotalExento"} = @{"TotalExento"}" +
                                $",  {"IdGuidNomina"} = @{"IdGuidNomina"}" +
                                $", {"Procedencia"} = @{"Procedencia"} " +
                                $" WHERE  {"UUID"} = @{"UUID"}";

        /// <summary>
        /// Manager de conexiones SQL
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// Configuracion
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Type Data Base
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Inyecta la conexion.
        /// </summary>
        /// <param name="Connection"></param>
        public PercepcionesRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // The injected connection is required even though most methods open their own, because
            // delete, findOne and update run on it and every finally block closes it.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            // Kept for the lifetime of the repository and shared by every call made on this
            // instance.
            _Connection = Connection;

            // Passed to DBConnection.GetConnection by each method that opens its own connection;
            // it must not be null, since the next line reads configuracion.Server.GestorBd.
            _configuracion = configuracion;

            // Replaces the SqlServer default with the type parsed from the configured database
            // manager name; this value selects what GetConnection builds, independent of the
            // injected connection's own type.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserta info
        /// </summary>
        /// <param name="value"></param>
        public int add(Percepciones value)
        {
            // Stays 0 if any exception is caught, so a failed insert and one that affected no rows
            // both give 0.
            var ouput = 0;

            try
            {
                // A new connection per call, built from the stored configuration and database
                // type; the using block disposes it whether the insert succeeds or fails.
                using (var Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Opened explicitly because BeginTransaction needs an open connection.
                    Connection.Open();

                    // If Execute throws, the transaction is disposed without Commit, and ADO.NET
                    // then rolls the insert back.
                    using (var transaction = Connection.BeginTransaction())
                    {
                        // Dapper binds each @name in SQL_INSERT to the property of the same name
                        // on value, so all six columns come from the entity; the result is the
                        // affected row count, 1 for a successful single-row insert.
                        ouput = Connection.Execute(SQL_INSERT, value, transaction);

                        // Nothing is saved until this Commit, which runs only after Execute has
                        // returned.
                        transaction.Commit();
                    }
                }

                // The success message is logged only after the using block has disposed the
                // connection without error.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                // Timeouts are logged and swallowed; the method then returns 0.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx,
                                                OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                // Only System.Data.SqlClient errors land here; errors from other providers
                // selected through _TypeDB fall through to the general handler below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a connection that cannot be opened, is logged here
                // and the method returns 0.
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected connection, not the one used for the insert, which the using
                // block has already disposed; this runs after success and after every caught
                // error.
                _Connection.Close();

                // The close message is logged with null as the operation, whereas the find and
                // update methods pass OPERACION_ACTUAL.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }

            // Rows inserted, or 0 after a caught exception.
            return ouput;
        }

        /// <summary>
        /// Realiza el insert del registro contemplando si se trata de un INSERT compose
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public async Task<int> addAsync(Percepciones value)
        {
            // Same contract as add: 0 after any caught exception.
            var ouput = 0;

            try
            {
                // As in add, a fresh connection per call, disposed by the using block.
                using (var Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Only opening and executing are awaited; BeginTransaction and Commit below
                    // are synchronous calls.
                    await Connection.OpenAsync();

                    using (var transaction = Connection.BeginTransaction())
                    {
                        // Uses the same SQL_INSERT and property-to-parameter binding as add;
                        // awaiting here makes command failures reach the catch blocks below.
                        ouput = await Connection.ExecuteAsync(SQL_INSERT, value, transaction);

                        // Uncommitted work is rolled back when the transaction is disposed, so a
                        // failed insert leaves no row.
                        transaction.Commit();
                    }
                }

                // Success is logged with the same message as the synchronous add.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx,
                                                OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // Runs after the awaited work completes or fails; the connection used for the
                // insert is already disposed at this point.
                _Connection.Close();

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }

            // The affected-row count, or 0 after a caught exception.
            return ouput;
        }

        /// <summary>
        /// Borrar registro
        /// </summary>
        public bool delete(string value)
        {
            // Holds the affected row count; stays 0 on error, which makes the method return false.
            var ouput = 0;

            try
            {
                // Runs on the injected connection with no transaction, so the statement is
                // committed on its own; Dapper opens the connection for the call if it is closed.
                // The UUID is bound as given, while findOne first passes its argument through
                // ConvertToLower.UUID.
                ouput = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = value });

                // Logged only when Execute returned without throwing, including when it deleted
                // zero rows.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // Leaves the injected connection closed after every call, so each later call that
                // uses it starts from a closed connection.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // True when at least one row matched: two rows sharing the UUID give 2 and true, a
            // UUID with no row gives 0 and false, and any caught error also gives false.
            return ouput >= 1;
        }

        /// <summary>
        /// Borrar registro
        /// </summary>
        public bool deleteAll()
        {
            // Stays 0 on error, and also when the table was already empty.
            var ouput = 0;

            try
            {
                // A fresh connection from the stored configuration, independent of the injected
                // one.
                using (var Connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();

                    using (var transaction = Connection.BeginTransaction())
                    {
                        // No parameters are needed, so null is passed; every row of
                        // V11Percepciones is removed in one statement inside the transaction.
                        ouput = Connection.Execute(SQL_DELETE_All, null, transaction);

                        // A failure before this Commit leaves the transaction uncommitted, so it
                        // is rolled back on dispose and no rows are removed.
                        transaction.Commit();
                    }
                }

                // Logged after the commit and after the connection has been disposed.
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected connection; the one used for the delete is already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // An empty table and a caught error both leave the count at 0, so this returns false
            // in either case and callers cannot tell them apart from the result.
            return ouput >= 1;
        }

        /// <summary>
        /// Borrar registro
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Stays 0 when nothing matches the procedencia or an exception is caught.
            var ouput = 0;

            try
            {
                // Opens its own connection, so this delete never touches the injected one apart
                // from the close in finally.
                using (var Connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();

                    using (var transaction = Connection.BeginTransaction())
                    {
                        // TimeoutException, SqlException and any other exception are caught below
                        // and logged.
                        ouput = Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);

                        // Committed only when the delete statement itself succeeded.
                        transaction.Commit();
                    }
                }

                // Shares the DELETE log message with the other single-condition deletes.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected connection regardless of the outcome.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // Example: three rows with the given Procedencia make Execute return 3, so the method
            // returns true; no matching rows return false.
            return ouput >= 1;
        }

        /// <summary>
        /// Borrar registro
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            // Stays 0 when no row has both values or when an exception is caught.
            var ouput = 0;

            try
            {
                // The anonymous object below maps instance to @UUID and procedencia to
                // @Procedencia; neither value is passed through ConvertToLower.UUID first.
                using (var Connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();

                    using (var transaction = Connection.BeginTransaction())
                    {
                        // Timeout, SQL and any other exceptions are logged below, and the method returns
                        // false.
                        ouput = Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);

                        // The delete becomes permanent only here; an earlier failure rolls it
                        // back.
                        transaction.Commit();
                    }
                }

                // Logged with the same DELETE message as delete and deleteWhereProcedencia.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), Common.src.Enum.TipoLog.LOG_INFO);
            }

            // Both conditions must hold: a row with the right UUID but another Procedencia is left
            // in place and, if it is the only candidate, the method returns false.
            return ouput >= 1;
        }

        /// <summary>
        /// Busca los registros en la tabla.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Percepciones> findAll()
        {
            // Stays null if an exception is caught, so callers must treat null as failure and an
            // empty list as no rows.
            IEnumerable<Percepciones> configurations = null;

            try
            {
                using (var Connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Opened explicitly so the transaction can begin on it.
                    Connection.Open();

                    using (var transaction = Connection.BeginTransaction())
                    {
                        // buffered: true plus ToList loads every row into memory before the
                        // connection is disposed, so the returned list stays usable after the
                        // method returns.
                        configurations = Connection.Query<Percepciones>(SQL_SELECT_All, null,
                                                     buffered: true, transaction: transaction).ToList();

                        // Committing changes no data here; it ends the read transaction before the
                        // connection is disposed.
                        transaction.Commit();
                    }
                }

                // Logged only when the query and commit succeeded.
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx,
                                                OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // A list, possibly empty, on success; null after a caught exception.
            return configurations;
        }

        /// <summary>
        /// Busca los registros en la tabla.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Percepciones> findAllProcedencia(string procedencia)
        {
            // Null after a caught exception, otherwise a list that may be empty.
            IEnumerable<Percepciones> configurations = null;

            try
            {
                using (var Connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();

                    using (var transaction = Connection.BeginTransaction())
                    {
                        // Procedencia is compared by equality exactly as passed; ToList
                        // materializes the rows while the connection is still open.
                        configurations = Connection.Query<Percepciones>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia },
                                                     buffered: true, transaction: transaction).ToList();

                        transaction.Commit();
                    }
                }

                // Uses the same SELECT_ALL log message as findAll.
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx,
                                                OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // A materialized list of the matching rows, or null on error.
            return configurations;
        }

        /// <summary>
        /// Busca un registro
        /// </summary>
        /// <param name="UUIDRelacion">Identificador Unico</param>
        /// <returns></returns>
        public Percepciones findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            // Remains null both when no row matches and when an exception is caught; callers
            // cannot distinguish the two from the result.
            Percepciones output = null;

            try
            {
                using (var Connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();

                    using (var transaction = Connection.BeginTransaction())
                    {
                        // UUIDRelacion is bound to the IdGuidNomina column; both identifiers pass
                        // through ConvertToLower.UUID, while procedencia is bound unchanged.
                        // FirstOrDefault keeps the first of several matches and yields null when
                        // none match.
                        output = Connection.Query<Percepciones>(SQL_SELECT_WHERE_UUIDRelacion,
                               new { IdGuidNomina = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia },
                               buffered: true, transaction: transaction).FirstOrDefault();

                        transaction.Commit();
                    }
                }

                // Logged even when no row was found, since an empty result is not an error.
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx,
                                                OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                // This close message names the operation, unlike the add and delete methods.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL),
                                                                     Common.src.Enum.TipoLog.LOG_INFO);
            }
            // The first matching row, or null.
            return output;
        }

        /// <summary>
        /// Buscqueda del registro por identificador unico
        /// </summary>
        /// <param name="UUIDs">Identificador Unico</param>
        /// <returns></returns>
        public Percepciones findOne(string UUIDs)
        {
            // Null when no row has the UUID or an exception is caught.
            Percepciones output = null;

            try
            {
                // Runs on the injected connection without a transaction; Dapper opens it for the
                // query if it is closed. The argument is passed through ConvertToLower.UUID before
                // binding to @UUID, and FirstOrDefault returns null when nothing matches.
                output = _Connection.Query<Percepciones>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) },
                                               buffered: true).FirstOrDefault();
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx,
                                                OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {

                // Closes the injected connection that the query used.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL),
                                                                     Common.src.Enum.TipoLog.LOG_INFO);
            }
            // No success message is logged in this method, only the close in finally.
            return output;
        }

        /// <summary>
        /// Actualiza un registro
        /// </summary>
        /// <param name="instance"></param>
        public bool update(Percepciones instance)
        {
            // Stays 0 when no row has the instance's UUID or an exception is caught.
            var ouput = 0;

            try
            {
                // Binds every @name in SQL_UPDATE_SET_UUIDs to the property of the same name on
                // instance: UUID selects the rows, and TotalGravado, TotalExento, IdGuidNomina and
                // Procedencia are overwritten, while IdGuidPercepciones is left unchanged. It runs
                // on the injected connection without a transaction, and the UUID is not passed
                // through ConvertToLower.UUID.
                ouput = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);

                // Logged whenever Execute returns, even if it updated no rows.
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL),
                                                        Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException TTEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(TTEx,
                                                OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException SqlEx)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(SqlEx, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL),
                                                 Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected connection used by the update.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // True when at least one row had the given UUID; an instance whose UUID matches
            // nothing returns false and no row is inserted in its place.
            return ouput >= 1;
        }
    }
}
