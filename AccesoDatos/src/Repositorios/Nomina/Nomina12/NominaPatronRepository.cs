/*
 * Stores and reads the employer rows of payroll documents in the V12Patron table, using Dapper for
 * fixed SQL strings and SqlKata for the one query that needs joins. Most methods get a fresh
 * connection from DBConnection.GetConnection, using the configuration and database type read in
 * the constructor, and run one statement inside a transaction before disposing both. delete,
 * findOne and update instead run on the connection passed to the constructor. Every method except
 * findAllProcedenciaFull closes that shared connection in its finally block, whichever connection
 * it used. No method rethrows: timeouts, SqlException and other errors are logged, and the caller
 * gets 0, false or null.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using static AccesoDatos.Utilerias.Messages;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// NominaPatronRepository
    /// </summary>
    public class NominaPatronRepository : INominaPatronRepository,
        ICRUD_CFDI<Patron>,
        IFindFirstUUIDRelacionAndUUIDAndProcedencia<Patron>,
        IFindListProcedencia<Patron>,
        IAddAsync<Patron>
    {
        #region SQL OPERATIONS

        /// <summary>
        /// Operation label passed to every message builder from Messages, such as add, DELETE,
        /// SELECT_ALL and the exception formatters, so each log line names V12Patron.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12Patron";

        #region SQL SELECT

        /// <summary>
        /// SQL_SELECT_All
        /// </summary>
        private static string SQL_SELECT_All = "Select * From V12Patron";

        /// <summary>
        /// SQL_SELECT_WHERE_UUIDs
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12Patron WHERE UUID = @UUID";

        /// <summary>
        /// SQL_SELECT_WHERE_PROCEDENCIA
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM V12Patron WHERE Procedencia = @Procedencia";

        /// <summary>
        /// SQL_SELECT_WHERE_UUIDAndProcedencia
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM V12Patron  WHERE IdGuidNomina = @IdGuidNomina  and  UUID = @UUID  and  Procedencia = @Procedencia";

        #endregion SQL SELECT

        #region SQL DELETE

        /// <summary>
        /// SQL_DELETE_All
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM V12Patron";

        /// <summary>
        /// SQL_DELETE_WHERE
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM V12Patron WHERE UUID = @UUID ";

        /// <summary>
        /// SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12Patron WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// SQL_DELETE_WHERE_PROCEDENCIA
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12Patron WHERE  Procedencia = @Procedencia ";

        #endregion SQL DELETE

        #region SQL INSERT

        /// <summary>
        /// SQL_INSERT
        /// </summary>
        private static string SQL_INSERT = "" +
                    "INSERT INTO V12Patron " +
                    "(Curp,RegistroPatronal,RFCPatronOrigen,Procedencia,IdGuidPatron,IdGuidNomina,UUID)" +
                    " VALUES " +
                    "(@Curp,@RegistroPatronal,@RFCPatronOrigen,@Procedencia,@IdGuidPatron,@IdGuidNomina,@UUID);";


        #endregion SQL INSERT

        #region SQL UPDATE       

        /// <summary>
        /// SQL_UPDATE_SET_UUIDs
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "" +
                            "UPDATE V12Patron" +
                            " SET " +
                            "Curp = @Curp, " +
                            "RegistroPatronal = @RegistroPatronal,  " +
                            "RFCPatronOrigen = @RFCPatronOrigen,  " +
                            "Procedencia = @Procedencia," +
                            "IdGuidPatron = @IdGuidPatron, " +
                            "IdGuidNomina = @IdGuidNomina " +
                            " WHERE " +
                            " UUID = @UUID";

        #endregion SQL UPDATE

        #endregion SQL OPERATIONS

        /// <summary>
        /// Connection supplied by the caller. delete, findOne and update run on it directly, and
        /// the finally blocks of most other methods close it as well, even though those methods
        /// work on their own connections.
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// Configuration handed to DBConnection.GetConnection whenever a method needs a fresh
        /// connection. Its Server.GestorBd value also sets _TypeDB.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Database engine used to pick the connection and, in findAllProcedenciaFull, the SqlKata
        /// compiler. The constructor always replaces this Sqlite initializer with the value parsed
        /// from configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// NominaPatronRepository
        /// </summary>
        /// <param name="Connection"></param>
        /// <param name="configuracion"></param>
        public NominaPatronRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only Connection is checked here. configuracion must also be non-null, because its
            // Server.GestorBd is read below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required" +
                    " Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // The engine name is parsed once here, and _TypeDB is not recomputed later, so every
            // GetConnection call and compiler choice in this instance uses this value.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// add
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int add(Patron value)
        {
            // Holds the row count reported by the insert. It stays 0 when any exception is caught,
            // so callers see 0 instead of an error.
            int resultado = 0;

            try
            {
                // Uses a fresh connection rather than _Connection; the using block disposes it
                // after the commit.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper binds the Patron properties by name to the seven parameters of
                        // SQL_INSERT (Curp, RegistroPatronal, RFCPatronOrigen, Procedencia,
                        // IdGuidPatron, IdGuidNomina, UUID). Inserting one Patron normally yields
                        // 1.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // If Execute throws, this Commit is skipped and disposing the uncommitted
                        // transaction rolls the insert back before the catch blocks log the error.
                        transaction.Commit();
                    }
                }
                // Reached only after the using block has ended, so this debug line means the
                // insert was committed.
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, which this method never opened. It runs on both
                // success and failure.
                _Connection.Close();

                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            return resultado;
        }

        /// <summary>
        /// addAsync
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public async Task<int> addAsync(Patron value)
        {
            // Same flow as add, except that opening the connection and running the insert are
            // awaited. BeginTransaction and Commit stay synchronous.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                // The shared connection is closed synchronously once the awaited work has
                // finished, whether or not it succeeded.
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            return resultado;
        }

        /// <summary>
        /// delete
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool delete(string instance)
        {
            // Deletes by UUID alone on the injected _Connection, without a transaction, so every
            // row with that UUID is removed, whatever its Procedencia.
            int resultado = 0;

            try
            {
                _Connection.Open();

                // The instance string is bound as given. Unlike findOne, it is not passed through
                // ConvertToLower.UUID.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
            }
            catch (TimeoutException)
            {
                LoggerService.LogDebug(DELETE(OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            // Example: a UUID stored on three rows gives resultado 3 and true. An unknown UUID or
            // a caught error gives false.
            return resultado >= 1;
        }

        /// <summary>
        /// deleteAll
        /// </summary>
        /// <returns></returns>
        public bool deleteAll()
        {
            // SQL_DELETE_All has no WHERE clause, so every V12Patron row is removed in one
            // committed transaction.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            // True only if at least one row was deleted, so on an already empty table this returns
            // false although nothing failed.
            return resultado >= 1;
        }

        /// <summary>
        /// deleteWhereProcedencia
        /// </summary>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Timeout, SQL and any other errors are caught below and logged.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Removes every row whose Procedencia equals the argument. A null
                        // procedencia is bound as NULL, and because SQL '=' never matches NULL, it
                        // deletes nothing.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            // A Procedencia with no rows returns false, the same as a caught failure.
            return resultado >= 1;
        }

        /// <summary>
        /// deleteWhereUUIDAndProcedencia
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            // Timeout, SQL and any other errors are logged, and the method returns false.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both UUID and Procedencia must match, so rows with the same UUID under
                        // another Procedencia are kept. This differs from delete, which ignores
                        // Procedencia.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            return resultado >= 1;
        }

        /// <summary>
        /// findAll
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Patron> findAll()
        {
            // Starts as null and stays null when an error is caught. An empty table yields an
            // empty list instead, so null and empty mean different things to callers.
            IEnumerable<Patron> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // buffered is true and ToList materialises all rows, so the result is
                        // complete before the transaction commits and the connection is disposed.
                        resultado = connection.Query<Patron>(SQL_SELECT_All, null, transaction, true).ToList();
                        // Committing this read changes no data; it only ends the transaction begun
                        // above.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            return resultado;
        }

        /// <summary>
        /// findAllProcedencia
        /// </summary>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public IEnumerable<Patron> findAllProcedencia(string procedencia)
        {
            IEnumerable<Patron> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Same read as findAll, filtered on Procedencia. The value is bound
                        // without case conversion, unlike the UUID lookups.
                        resultado = connection.Query<Patron>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction, true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            return resultado;
        }

        /// <summary>
        /// findByUUIRelacionAndUUIDAndProcedencia
        /// </summary>
        /// <param name="UUIDRelacion"></param>
        /// <param name="UUID"></param>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public Patron findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            Patron resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // UUIDRelacion is matched against the IdGuidNomina column. Both it and
                        // UUID pass through ConvertToLower.UUID before binding, while procedencia
                        // is bound unchanged. FirstOrDefault returns null when nothing matches,
                        // and only the first row when several do.
                        resultado = connection.Query<Patron>(SQL_SELECT_WHERE_UUIDAndProcedencia, new
                        {
                            IdGuidNomina = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia = procedencia
                        }, transaction, true).FirstOrDefault();

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // Null means either no matching row or a caught error; the return value cannot tell
            // these apart.
            return resultado;
        }

        /// <summary>
        /// findAllProcedenciaFull
        /// </summary>
        /// <param name="procedencia"></param>
        /// <param name="parametrosBusquedaSQL"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public IEnumerable<Patron> findAllProcedenciaFull(string procedencia,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            string orderBy = "ASC")
        {
            // Null on a caught error. The orderBy argument is passed on to the join call.
            IEnumerable<Patron> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // SqlKata QueryFactory over the new connection. The compiler is chosen from
                    // _TypeDB so the generated SQL suits that engine, and the command timeout is
                    // 30 seconds.
                    var query = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);

                    // The table is aliased to its own name, so the "V12Patron" passed to JoinUtil
                    // and the qualified V12Patron.Procedencia filter below both refer to this
                    // alias.
                    var consulta = query.Query("V12Patron as V12Patron");

                    //-------------------------------------------- joins utilerias

                    consulta = JoinUtil.joinUUIDCFDISATOrCFDILocal(consulta, parametrosBusquedaSQL, procedencia, "V12Patron", orderBy);

                    // The Procedencia filter is added after JoinUtil has shaped the query.
                    // Qualifying it with the alias keeps the column unambiguous if a joined table
                    // has a column of the same name.
                    consulta = consulta.Where("V12Patron.Procedencia", procedencia);

                    // The connection is opened only here. Building the query above needs no open
                    // connection, and nothing is sent to the database until Get.
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The transaction is passed to Get but never committed. Disposing it rolls
                        // back, which changes no data for this SELECT.
                        resultado = consulta.Get<Patron>(transaction);
                    }
                }
                LoggerService.LogDebug(SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                // This finally block does not close _Connection, unlike the other methods; the
                // fresh connection is closed by its using block.
                LoggerService.LogDebug(CONEXION_CLOSE(null));
            }

            return resultado;
        }

        /// <summary>
        /// findOne
        /// </summary>
        /// <param name="UUIDs"></param>
        /// <returns></returns>
        public Patron findOne(string UUIDs)
        {
            // Looks up a row on the injected _Connection without a transaction. The UUID is
            // lowercased with ConvertToLower.UUID before binding.
            Patron resultado = null;

            try
            {
                _Connection.Open();

                // The null transaction argument runs the query outside any transaction.
                // FirstOrDefault returns null when no row matches, and only the first row when the
                // UUID repeats.
                resultado = _Connection.Query<Patron>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, null, true).FirstOrDefault();

                LoggerService.LogDebug(FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Esta clase no tiene un IDENTITY, no se usara en ninguna consulta ni condiciones Where
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool update(Patron instance)
        {
            // Rewrites every column except UUID on the rows whose UUID equals instance.UUID, so
            // this method can never change a UUID. All rows sharing that UUID receive the same
            // values.
            int resultado = 0;

            try
            {
                // Runs on _Connection without calling Open and without a transaction, relying on
                // Dapper to open a closed connection for the call. A null instance throws
                // NullReferenceException here, which the general catch logs, and the method
                // returns false.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, new
                {
                    UUID = instance.UUID,
                    Curp = instance.Curp,
                    RegistroPatronal = instance.RegistroPatronal,
                    RFCPatronOrigen = instance.RFCPatronOrigen,
                    Procedencia = instance.Procedencia,
                    IdGuidPatron = instance.IdGuidPatron,
                    IdGuidNomina = instance.IdGuidNomina
                });

                LoggerService.LogDebug(UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex_timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex_timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex_sql)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex_sql, OPERACION_ACTUAL));
            }
            catch (Exception ex_exception)
            {
                LoggerService.LogError(EXCEPTION(ex_exception, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // Example: a UUID stored on two rows gives resultado 2 and true. No matching row gives
            // 0 and false.
            return resultado >= 1;
        }
    }
}
