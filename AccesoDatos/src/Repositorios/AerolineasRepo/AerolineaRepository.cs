/*
 * Stores, reads and deletes rows of the Aerolineas table through Dapper SQL text, plus one SqlKata
 * query that joins AerolineaOtrosCargos. The constructor reads the database type from the
 * configuration. That type picks the connection that DBConnection.GetConnection opens for most
 * methods and the SqlKata compiler for the joined query. delete and update work on the injected
 * connection instead. Each method catches every exception, logs it with OPERACION_ACTUAL and
 * returns false, 0 or null, so callers see a failure only through that return value, never through
 * a thrown error.
 */
using AccesoDatos.src.Contratos.AerolineasR;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.AerolineasE;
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

namespace AccesoDatos.src.Repositorios.AerolineasRepo
{
    /// <summary>
    /// A caller must build a new instance with a non-null connection and a configuration that has
    /// Server set. After that, each public method is independent and needs no call order.
    /// </summary>
    public class AerolineaRepository : IAerolineaRepository
    {
        /// <summary>
        /// Label passed to every Messages helper so the log entries of this repository can be told
        /// apart.
        /// </summary>
        private static String OPERACION_ACTUAL = "AerolineaRepository";
        private static String SQL_SELECT_WHERE_PROCEDENCIA = "SELECT  *  FROM Aerolineas " +
                                                            " WHERE Procedencia = @Procedencia";
        /// <summary>
        /// The parameter names must match property names of Aerolinea, because add and addAsync
        /// pass the entity itself as the Dapper parameter object.
        /// </summary>
        private static String SQL_INSERT =
                                           "INSERT INTO Aerolineas (IdGuidAerolinea,version,TUA,UUID,Procedencia)" +
                                           "values(@IdGuidAerolinea,@version,@TUA,@UUID,@Procedencia); ";
        /// <summary>
        /// Matches the row by UUID and rewrites version, TUA, Nombre and Procedencia. Every
        /// placeholder is read from the Aerolinea given to update.
        /// </summary>
        private static String SQL_UPDATE_SET_UUIDs =
                                           "UPDATE Aerolineas SET " +
                                           "version= @version, TUA = @TUA, Nombre = @Nombre, Procedencia = @Procedencia " +
                                           "WHERE  UUID = @UUID";
        private static String SQL_DELETE_WHERE = "DELETE FROM Aerolineas WHERE UUID = @UUID ";

        /// <summary>
        /// Has no WHERE clause, so it removes every row of the table.
        /// </summary>
        private static String SQL_DELETE_All = "DELETE FROM Aerolineas";

        private static String SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Aerolineas WHERE  Procedencia = @Procedencia ";

        private static String SQL_SELECT_All =
                                           "Select * From Aerolineas";

        private static String SQL_SELECT_WHERE_UUIDs =
                                           "SELECT * FROM Aerolineas " +
                                           "WHERE UUID = @UUID";

        /// <summary>
        /// Injected connection, used directly only by delete and update. The other methods open
        /// their own connection per call.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer but the constructor always overwrites it with the parsed
        /// configuration value.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        public AerolineaRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked. The next lines read configuracion.Server, so a null
            // configuracion or Server throws there instead.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed type decides which kind of connection GetConnection returns and which
            // SqlKata compiler findAllProcedenciaFull uses.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Deletes by UUID on the injected connection and returns true when at least one row was
        /// affected. No rows, or any logged error, gives false.
        /// </summary>
        public bool delete(string UUIDs)
        {
            var resultado = 0;
            try
            {
                // The connection is opened here and closed in finally, so each call leaves the
                // shared connection closed again.
                _Connection.Open();
                // Execute returns the number of affected rows, for example 1 when one row had this
                // UUID and 0 when none did.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // The catch clauses go from specific to general. Putting the Exception clause
                // first would not compile, because it would catch everything the later clauses
                // name.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
            // Any affected-row count of 1 or more means success, so deleting 3 rows also gives
            // true.
            return resultado >= 1;
        }

        /// <summary>
        /// Empties the table inside a transaction on a fresh connection. It returns true only if at
        /// least one row existed and was removed, so an already empty table gives false.
        /// </summary>
        public bool deleteAll()
        {
            int resultado=0;
            try
            {
                // The using blocks dispose the transaction and then the connection. An exception
                // thrown before Commit leaves the transaction uncommitted when it is disposed.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_All, null, commandType: CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// Deletes every row whose Procedencia equals the argument, in its own transaction. It
        /// returns true when one or more rows went.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        
                         resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// Returns every row as a materialised list, or null when an error was logged. An empty
        /// table gives an empty list, not null.
        /// </summary>
        public IEnumerable<Aerolinea> findAll()
        {
            IEnumerable<Aerolinea> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // buffered: true plus ToList reads all rows before Commit and before the
                        // connection is disposed, so the caller can enumerate the result after the
                        // connection is gone.
                        resultado = connection.Query<Aerolinea>(SQL_SELECT_All, null, commandType: CommandType.Text, buffered: true, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// Same flow as findAll, filtered by Procedencia in SQL. No match gives an empty list, and
        /// an error gives null.
        /// </summary>
        public IEnumerable<Aerolinea> findAllProcedencia(string procedencia)
        {
            IEnumerable<Aerolinea> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Aerolinea>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, commandType: CommandType.Text, buffered: true, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// Returns the first row with the given UUID, or null when there is no match or an error
        /// was logged.
        /// </summary>
        public Aerolinea findOne(string UUIDs)
        {
            Aerolinea resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID goes through ConvertToLower.UUID before binding. FirstOrDefault
                        // keeps only the first row if several share the UUID.
                        resultado = connection.Query<Aerolinea>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, commandType: CommandType.Text, buffered: true, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// Método para actualizar
        /// </summary>
        public bool update(Aerolinea instance)
        {
            // Holds the affected-row count. It stays 0 when the statement throws, so the method
            // then returns false.
            var resultado = 0;
            try
            {
                // Runs on the injected connection. Dapper binds the Aerolinea properties to the @
                // placeholders by name, and an instance whose UUID matches no row gives 0 and
                // false.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// Inserts one entity in a transaction and returns the affected-row count: 1 for a stored
        /// row, 0 when an error was logged.
        /// </summary>
        public int add(Aerolinea value)
        {
            int resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The entity is the parameter object, so its IdGuidAerolinea, version,
                        // TUA, UUID and Procedencia properties fill the VALUES list.
                        resultado = connection.Execute(SQL_INSERT, value, commandType: CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {

                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// Asynchronous form of add. The open and the insert are awaited, while BeginTransaction
        /// and Commit run synchronously.
        /// </summary>
        public async Task<int> addAsync(Aerolinea value)
        {
            int resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The awaited count is the same value add returns: 1 for a single inserted
                        // row.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, commandType: CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {

                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// Builds the query with SqlKata instead of fixed SQL. It starts from Aerolineas, lets
        /// JoinUtil add joins chosen from the search parameters and the procedencia, then filters
        /// on Procedencia and inner-joins the other charges by IdGuidAerolinea.
        /// </summary>
        public IEnumerable<Aerolinea> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Aerolinea> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                   
                    // The compiler is picked from _TypeDB so the generated SQL matches the
                    // configured database, and 30 is passed as the factory timeout.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    // The alias equals the table name, so the "Aerolineas." column prefixes used
                    // in the later clauses resolve.
                    var query = db.Query("Aerolineas as Aerolineas");

                    // The join helper returns the query it extends, which is why the result is
                    // reassigned before more clauses are added.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia,"Aerolineas");

                    query.Where("Aerolineas.Procedencia", procedencia);

                    // The inner join drops any airline that has no AerolineaOtrosCargos row with
                    // the same IdGuidAerolinea.
                    query.Join("AerolineaOtrosCargos as AerolineaOtrosCargos", "Aerolineas.IdGuidAerolinea", "AerolineaOtrosCargos.IdGuidAerolinea", "=", "inner join");
                 
                    // The SqlKata query is only described up to this point. No SQL runs until Get
                    // is called below, so opening the connection here is early enough.
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Get runs the compiled query inside the transaction with 100000000 as its
                        // timeout argument. It maps each joined row to an Aerolinea, so columns
                        // that Aerolinea does not declare are not kept.
                        resultado = query.Get<Aerolinea>(transaction, 100000000);
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException exSql)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exSql, OPERACION_ACTUAL));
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
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public Aerolinea findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            Aerolinea resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL filters only by the lowered UUID. The Procedencia match then happens in
                    // memory with ordinal string equality, so "MX" and "mx" differ, and a null
                    // procedencia matches only rows whose Procedencia is null.
                    resultado = connection.Query<Aerolinea>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) })
                        .FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // Stays 0 if opening the connection or the delete throws, so any error gives false.
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Both values are bound as parameters. The UUID is lowered the same way
                    // findOne does before matching, while procedencia is compared as given.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
