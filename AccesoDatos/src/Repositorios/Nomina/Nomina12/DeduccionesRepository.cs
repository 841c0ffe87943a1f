/*
 * Reads and writes rows of the V12Deducciones table, keyed by UUID and grouped by Procedencia.
 * Fixed SQL strings run through Dapper, and one search is built with SqlKata. Most methods open a
 * fresh connection from the stored configuration and engine type, run one statement inside a
 * transaction and commit it. delete, update and findOne use the injected connection instead. Every
 * method catches and logs its exceptions, so a failure reaches the caller as 0, false or null
 * rather than as an exception.
 */
namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    using AccesoDatos.Contratos.Nomina.Nomina12;
    using AccesoDatos.Entities.Nomina.Nomina12;
    using AccesoDatos.Utilerias;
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
    using SqlKata;
    using SqlKata.Execution;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// One instance holds the injected connection, the configuration and the parsed engine type.
    /// Each call builds its own connection from that configuration except where it uses the
    /// injected one, so the instance keeps no per-call state between calls.
    /// </summary>
    public class DeduccionesRepository : IDeduccionesRepository,
        ICRUD_CFDI<Deducciones>, IFindFirstUUIDRelacionAndUUIDAndProcedencia<Deducciones>,
        IFindListProcedencia<Deducciones>, IAddAsync<Deducciones>
    {
        /// <summary>
        /// Only the connection is checked for null. A null configuracion fails with a
        /// NullReferenceException when Server.GestorBd is read, so construction fails either way.
        /// </summary>
        public DeduccionesRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // The engine type is parsed once here. It stays TypeDB.Sqlite only until this
            // assignment.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Used directly by delete, update and findOne. Every method except findAllProcedenciaFull
        /// calls Close on it in its finally block, whether or not that method used it.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Passed with _TypeDB to DBConnection.GetConnection, so every per-call connection is built
        /// from these settings.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Selects both the connection type and, in findAllProcedenciaFull, the SqlKata compiler,
        /// so the SQL dialect follows the configured engine.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        #region Queries

        /// <summary>
        /// Label passed to every Messages helper, so log lines from this class name the table.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12Deducciones";

        private static string SQL_SELECT_All = "SELECT * FROM V12Deducciones";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12Deducciones WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM V12Deducciones WHERE Procedencia = @Procedencia";
        /// <summary>
        /// The UUIDRelacion argument of findByUUIRelacionAndUUIDAndProcedencia binds to
        /// IdGuidNomina here, so the relation is matched on that column.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V12Deducciones " +
            " WHERE IdGuidNomina = @IdGuidNomina " +
            " and  UUID = @UUID " +
            " and  Procedencia = @Procedencia";

        private static string SQL_DELETE_All = "DELETE FROM V12Deducciones";
        /// <summary>
        /// Matches on UUID alone, so rows with that UUID are removed under every Procedencia.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM V12Deducciones WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12Deducciones WHERE  Procedencia = @Procedencia ";
        /// <summary>
        /// Narrower than SQL_DELETE_WHERE: a row goes only if both its UUID and its Procedencia
        /// match.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12Deducciones" +
            " WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        private static string SQL_INSERT = "INSERT INTO V12Deducciones (TotalOtrasDeducciones,TotalImpuestosRetenidos,Procedencia,IdGuidDeducciones,IdGuidNomina,UUID) " +
             "VALUES (@TotalOtrasDeducciones,@TotalImpuestosRetenidos,@Procedencia,@IdGuidDeducciones,@IdGuidNomina,@UUID); ";

        /// <summary>
        /// The WHERE uses UUID only, so every row with that UUID gets the same values, including
        /// Procedencia, and UUID itself cannot be changed by this statement.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE V12Deducciones" +
            " SET TotalOtrasDeducciones = @TotalOtrasDeducciones, " +
            "TotalImpuestosRetenidos = @TotalImpuestosRetenidos, " +
            "Procedencia = @Procedencia," +
            "IdGuidDeducciones = @IdGuidDeducciones, " +
            "IdGuidNomina = @IdGuidNomina " +
            " WHERE " +
            " UUID = @UUID";

        #endregion Queries

        #region CRUD_CFDI

        /// <summary>
        /// Returns the row count reported by Execute, 1 for a single insert, or 0 when any
        /// exception was caught and logged. A 0 therefore means failure, never an empty insert.
        /// </summary>
        public int add(Deducciones value)
        {
            var resultado = 0;

            try
            {
                // A new connection per call, disposed at the end of the using block. The
                // transaction wraps just the one INSERT.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Commit runs only if Execute returns. If Execute throws, the transaction
                        // is disposed without a commit and the catch blocks below log the error.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // The catch blocks go from most to least specific: timeouts first, then
                // SqlException, then anything else. None rethrows, so resultado keeps its starting
                // value.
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
            // 1 after a committed insert, 0 after any logged failure.
            return resultado;
        }

        /// <summary>
        /// Async form of add. The open and the insert are awaited, while BeginTransaction and
        /// Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(Deducciones value)
        {
            var resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ExecuteAsync is awaited inside the transaction's using block, so the
                        // commit comes after the insert has finished.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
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
        /// Deletes by UUID on the injected connection and reports whether any row went. Example: a
        /// UUID with no rows gives 0 and returns false, and so does a logged exception, so false
        /// cannot tell the two apart.
        /// </summary>
        public bool delete(string instance)
        {
            var resultado = 0;

            try
            {
                // No Open call here. Dapper opens a closed connection for the command and closes
                // it afterwards. The UUID goes in as given, without the ConvertToLower.UUID step
                // the finders use.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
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
            // true for one or more deleted rows. For example, three matching rows give 3 and
            // return true.
            return resultado >= 1;
        }

        /// <summary>
        /// Empties the whole table in one committed transaction. On an already empty table Execute
        /// returns 0, so the result is false even though nothing failed.
        /// </summary>
        public bool deleteAll()
        {
            var resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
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

        /// <summary>
        /// Removes every row of one Procedencia. Returns true if at least one row was removed,
        /// false if none matched or an error was logged.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            var resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The anonymous object has a property named procedencia while the SQL uses
                        // @Procedencia. Binding therefore relies on Dapper and the provider
                        // matching names regardless of case.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { procedencia }, transaction);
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

        /// <summary>
        /// Deletes the rows that match both values, usually the one row a UUID has under a given
        /// Procedencia.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            var resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, procedencia }, transaction);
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

        /// <summary>
        /// Returns a fully read list, empty when the table has no rows. null comes back only after
        /// a logged exception, so callers must handle both cases.
        /// </summary>
        public IEnumerable<Deducciones> findAll()
        {
            IEnumerable<Deducciones> resultado = null;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads every row inside the transaction, before the connection is
                        // disposed, so the returned list no longer depends on the connection.
                        resultado = connection.Query<Deducciones>(SQL_SELECT_All, null, transaction, true).ToList();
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
        /// Same shape as findAll, filtered by Procedencia. An empty list means no match and null
        /// means a logged failure.
        /// </summary>
        public IEnumerable<Deducciones> findAllProcedencia(string procedencia)
        {
            IEnumerable<Deducciones> resultado = null;
            try
            {
                _Connection.Open();
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Runs on the fresh connection opened just above, not on _Connection, and
                        // reads all results before the commit.
                        resultado = connection.Query<Deducciones>(SQL_SELECT_WHERE_PROCEDENCIA, new { procedencia }, transaction, true).ToList();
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
        /// Builds the query with SqlKata instead of a fixed string, so the joins can depend on
        /// parametrosBusquedaSQL and the SQL dialect on _TypeDB.
        /// </summary>
        public IEnumerable<Deducciones> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Deducciones> resultado = null;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The QueryFactory wraps the fresh connection, and selectDB picks the compiler
                    // that matches the configured engine.
                    var db = new SqlKata.Execution.QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));

                    // The table is aliased to its own name, so the column prefixes used by the
                    // join helper and the filter resolve against this alias.
                    Query query = db.Query("V12Deducciones as V12Deducciones");

                    // The join helper runs before the Procedencia filter is added. The procedencia
                    // value is passed to it as well as used in the WHERE.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "V12Deducciones");
                    query = query.Where("V12Deducciones.Procedencia", procedencia);

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The statement is compiled and executed here, at Get, on the transaction
                        // of the connection opened just above.
                        resultado = query.Get<Deducciones>(transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Busqueda por UUID y UUID Relacionado
        /// </summary>
        /// <param name="UUIDRelacion">UUIDRelacion</param>
        /// <param name="UUID">UUID</param>
        /// <returns>un elemento o null</returns>
        public Deducciones findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            // Stays null if no row matches or if an exception is logged.
            Deducciones resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both identifiers pass through ConvertToLower.UUID before binding, and
                        // procedencia is bound as given. FirstOrDefault keeps only the first
                        // matching row, in the order the engine returns them.
                        resultado = connection.Query<Deducciones>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidNomina = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), procedencia }, transaction, true).FirstOrDefault();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Looks up one row by UUID on the injected connection. Unlike the other methods, it logs
        /// nothing on success.
        /// </summary>
        public Deducciones findOne(string UUIDs)
        {
            Deducciones resultado = null;

            try
            {
                _Connection.Open();
                // The UUID passes through ConvertToLower.UUID before binding. With several
                // matching rows, for instance one per Procedencia, only the first row returned is
                // kept.
                resultado = _Connection.Query<Deducciones>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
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

            return resultado;
        }

        /// <summary>
        /// Rewrites the row or rows for instance.UUID on the injected connection, without an
        /// explicit transaction.
        /// </summary>
        public bool update(Deducciones instance)
        {
            var resultado = 0;

            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
            // true when at least one row matched the UUID. An unknown UUID returns false, and so
            // does a logged exception.
            return resultado >= 1;
        }

        #endregion CRUD_CFDI
    }
}
