/*
 * Stores and reads company logo records in the Logos table through Dapper, keyed by the company
 * RFC. Each operation gets a fresh connection from DBConnection.GetConnection, using the
 * configuration and database type resolved in the constructor. It opens that connection, runs one
 * statement inside a local transaction and commits. Exceptions are logged through LoggerService
 * and swallowed, so callers see a failure only as 0, false or null. Each finally block closes the
 * connection injected in the constructor and logs the close, while the per-call connection is
 * released by its using block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Contratos.Logos
{
    /// <summary>
    /// Company logos in the Logos table (DataMigrations migration), one row per company RFC.
    /// </summary>
    public class LogoRepository : ILogosRepository
    {
        /// <summary>
        /// Name passed to each Messages call that takes one, so every log line from this repository
        /// carries the same operation tag.
        /// </summary>
        private static string OPERACION_ACTUAL = "Logos";

        /// <summary>
        /// Used by findAll and as the prefix that findWHere extends with caller text.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM Logos";
        private static string SQL_SELECT_WHERE_RFC = "SELECT * FROM Logos WHERE rfcEmpresa = @RFCEmpresa";
        private static string SQL_DELETE_All = "DELETE FROM Logos";
        /// <summary>
        /// Filters on the same rfcEmpresa column as the lookup, so delete removes every row that
        /// findOne could have returned for that RFC.
        /// </summary>
        private static string SQL_DELETE_WHERE_RFC = "DELETE FROM Logos WHERE rfcEmpresa = @RFCEmpresa";
        /// <summary>
        /// Dapper reads each @ placeholder from the property of the same name on the Logos entity
        /// passed in. A placeholder with no matching property makes the statement fail at execution
        /// time, which is then only logged.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO Logos (rfcEmpresa,nombreLogo,pathFullAppData,pathFullOrigenIcon,fechaCreacion,fechaActualizacion) VALUES (@RFCEmpresa,@NombreLogo,@PathFullAppData,@PathFullOrigenIcon,@FechaCreacion,@FechaActualizacion)";
        /// <summary>
        /// fechaCreacion is left out of the SET list, so an update keeps the original creation
        /// date. rfcEmpresa appears only in WHERE, so update cannot change which company a logo
        /// belongs to.
        /// </summary>
        private static string SQL_UPDATE_SET_RFC = "UPDATE Logos SET nombreLogo = @NombreLogo, pathFullAppData = @PathFullAppData, pathFullOrigenIcon = @PathFullOrigenIcon, fechaActualizacion = @FechaActualizacion WHERE rfcEmpresa = @RFCEmpresa";

        /// <summary>
        /// No statement ever runs on this connection; it is only closed in the finally block of
        /// each operation.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The Sqlite value is only an initializer and is replaced in the constructor by the type
        /// parsed from the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Connection must be non-null or ArgumentNullException is thrown. configuracion is not
        /// checked, but it must be non-null and have a Server, because
        /// configuracion.Server.GestorBd is read here.
        /// </summary>
        public LogoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed type is kept for the lifetime of the instance and passed to GetConnection
            // on every later call, so changing GestorBd afterwards has no effect on this
            // repository.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one logo and returns Dapper's affected-row count. That is 1 after a committed
        /// insert, or 0 when any exception was caught, because resultado keeps its initial value.
        /// </summary>
        public int add(Common.src.Entidades.Catalogos.Logos value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Commit is reached only if Execute did not throw. Otherwise the using block
                    // disposes the uncommitted transaction, which rolls it back before the catch
                    // blocks run.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Logged only on success, after the per-call connection has already been disposed.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // SqlException comes only from the SqlClient provider; errors raised by another
                // provider, such as Sqlite, fall through to the general catch below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on success and failure alike. It closes the constructor's connection, not
                // the one used above, which the using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Same insert as add, but it returns no count, so a caller awaiting it cannot tell a
        /// logged failure from a successful insert.
        /// </summary>
        public async Task addAsync(Common.src.Entidades.Catalogos.Logos logo)
        {
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Only opening and the insert are awaited; BeginTransaction and Commit run
                    // synchronously on the same connection.
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        await connection.ExecuteAsync(SQL_INSERT, logo, transaction);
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
        }

        /// <summary>
        /// Removes the logo of one RFC. It returns true when at least one row was deleted, and
        /// false when the RFC had no row or an error was logged.
        /// </summary>
        public bool delete(string rfcEmpresa)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_RFC, new { RFCEmpresa = rfcEmpresa }, transaction);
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

            // With one row per RFC, a successful delete gives 1, and 1 >= 1 is true; an unknown
            // RFC gives 0 and false.
            return resultado >= 1;
        }

        /// <summary>
        /// Empties the table. An already empty table deletes 0 rows and returns false, the same
        /// result as a logged failure.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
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
        /// Matches on the entity's RFCEmpresa. It returns false when no row has that RFC, so update
        /// never creates a missing logo; add must be used for that.
        /// </summary>
        public bool update(Common.src.Entidades.Catalogos.Logos instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_UPDATE_SET_RFC, instance, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Returns a list of all rows. An empty table gives an empty list, and null is returned
        /// only when an error was logged, so callers must check for null.
        /// </summary>
        public IEnumerable<Common.src.Entidades.Catalogos.Logos> findAll()
        {
            IEnumerable<Common.src.Entidades.Catalogos.Logos> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The rows are copied into a List before the transaction commits and the
                        // connection is disposed.
                        resultado = connection.Query<Common.src.Entidades.Catalogos.Logos>(SQL_SELECT_All, null, transaction).ToList();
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
        /// Async form of findAll with the same result rules: an empty list for an empty table, null
        /// after a logged error.
        /// </summary>
        public async Task<IEnumerable<Common.src.Entidades.Catalogos.Logos>> findAllAsync()
        {
            IEnumerable<Common.src.Entidades.Catalogos.Logos> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = (await connection.QueryAsync<Common.src.Entidades.Catalogos.Logos>(SQL_SELECT_All, null, transaction)).ToList();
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
        /// The Logos table has no procedencia column, so every logo is returned.
        /// </summary>
        public IEnumerable<Common.src.Entidades.Catalogos.Logos> findAllProcedencia(string procedencia)
        {
            return findAll();
        }

        /// <summary>
        /// whereConditions is appended straight after "SELECT * FROM Logos" with no separator, so
        /// it must start with a space and its own WHERE. For example, " WHERE rfcEmpresa = 'X'"
        /// yields "SELECT * FROM Logos WHERE rfcEmpresa = 'X'", and a null argument appends nothing
        /// and returns every row.
        /// </summary>
        public IEnumerable<Common.src.Entidades.Catalogos.Logos> findWHere(string whereConditions)
        {
            IEnumerable<Common.src.Entidades.Catalogos.Logos> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Common.src.Entidades.Catalogos.Logos>(SQL_SELECT_All + whereConditions, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logs the SELECT_ALL message even though the query may be filtered.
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
        /// Async form of findWHere with the same text-appending rule for whereConditions and the
        /// same null result on error.
        /// </summary>
        public async Task<IEnumerable<Common.src.Entidades.Catalogos.Logos>> findWHereAsync(string whereConditions)
        {
            IEnumerable<Common.src.Entidades.Catalogos.Logos> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = (await connection.QueryAsync<Common.src.Entidades.Catalogos.Logos>(SQL_SELECT_All + whereConditions, null, transaction)).ToList();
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
        /// Returns the logo for the RFC, or null when none matches. Null is also returned after a
        /// logged error, so callers cannot tell those two cases apart.
        /// </summary>
        public Common.src.Entidades.Catalogos.Logos findOne(string rfcEmpresa)
        {
            Common.src.Entidades.Catalogos.Logos resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // QueryFirstOrDefault maps only the first row, so if several rows shared
                        // the RFC the rest would be ignored.
                        resultado = connection.QueryFirstOrDefault<Common.src.Entidades.Catalogos.Logos>(SQL_SELECT_WHERE_RFC, new { RFCEmpresa = rfcEmpresa }, transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }
    }
}
