/*
 * Reads and writes rows of the Empresas table, keyed by RFC, through Dapper. Most methods build a
 * fresh connection from the stored configuration and database type, open it, run one statement
 * inside a transaction and commit. delete and update instead run directly on the connection passed
 * to the constructor, with no explicit transaction. Every method catches timeout, SQL and general
 * exceptions, logs them and returns a default (0, false or null) instead of rethrowing, then
 * closes the injected connection in its finally block, so callers must treat those defaults as a
 * possible failure.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.Loggin;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios
{
    public class EmpresasRepository : IEmpresasRepository
    {
        #region Claves
        /// <summary>
        /// Name of the entity type, used as the operation label in the log messages of every
        /// method.
        /// </summary>
        private static string OPERACION_ACTUAL = typeof(Empresas).Name;
        #endregion
        #region Queries
        /// <summary>
        /// Also serves as the prefix to which findWHereAsync appends its condition text, so it must
        /// stay a complete statement ending after the table name.
        /// </summary>
        static string SQL_SELECT_All = "Select * From Empresas";
        static string SQL_SELECT_WHERE_RFC = "SELECT * FROM Empresas WHERE RFC = @RFC";
        static string SQL_DELETE_All = "DELETE FROM Empresas";
        static string SQL_DELETE_WHERE = "DELETE FROM Empresas WHERE RFC = @RFC ";
        /// <summary>
        /// Dapper fills each @ parameter from the same-named property of the Empresas instance
        /// passed in.
        /// </summary>
        static string SQL_INSERT = "INSERT INTO Empresas (RFC,Password,RazonSocial,Credencial,FechaRegistro) VALUES (@RFC,@Password,@RazonSocial,@Credencial,@FechaRegistro)";
        /// <summary>
        /// RFC appears only in the WHERE clause, so this statement rewrites every other column but
        /// cannot change the key itself.
        /// </summary>
        static string SQL_UPDATE_SET_RFC = "UPDATE Empresas SET RazonSocial = @RazonSocial,  Credencial = @Credencial,  FechaRegistro = @FechaRegistro,  Password = @Password  WHERE  RFC = @RFC";
        #endregion


        /// <summary>
        /// Connection supplied by the caller; only delete and update run statements on it, while
        /// every method closes it in its finally block.
        /// </summary>
        private IDbConnection _Connection;
        private System.Data.SqlClient.SqlConnection _connectionSqlite;
        private Configuracion _configuracion;
        /// <summary>
        /// Database engine passed to DBConnection.GetConnection; the parameterized constructor
        /// replaces this default with the value parsed from configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;


        /// <summary>
        /// Leaves the connection and configuration unset and the engine at its SqlServer default.
        /// </summary>
        public EmpresasRepository()
        {
        }

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="Connection">Conexion a la BD</param>
        /// <param name="configuracion">Objeto de configuracion</param>
        public EmpresasRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion fails below when its
            // Server property is read.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            // Turns the configured engine name into a TypeDB so that later calls to
            // DBConnection.GetConnection create the matching connection type.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }



        #region Metodos Sincronos
        /// <summary>
        /// Inserts one company and returns the affected-row count reported by Dapper, normally 1,
        /// or 0 when any exception was caught and logged.
        /// </summary>
        public int add(Empresas value)
        {
            int Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, the transaction is disposed without Commit, which rolls
                    // the insert back before the exception reaches the catch blocks.
                    using (var transaccion = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_INSERT, value, transaccion);
                        transaccion.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the local one, which the using block has
                // already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return Resultado;
        }
        /// <summary>
        /// Removes the row with the given RFC and returns true only when at least one row was
        /// affected; an unknown RFC and a caught exception both yield false.
        /// </summary>
        public bool delete(string RFC)
        {
            int Resultado = 0;
            try
            {
                // Runs on the injected connection without an explicit transaction; Dapper opens
                // the connection for the call if it is closed.
                Resultado = _Connection.Execute(SQL_DELETE_WHERE, new { RFC = RFC });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return Resultado >= 1 ? true : false;
        }
        /// <summary>
        /// Empties the whole table; returns false when the table was already empty, since zero
        /// affected rows is reported the same way as a failure.
        /// </summary>
        public bool deleteAll()
        {
            int Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaccion = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_DELETE_All, null, transaccion);
                        transaccion.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return Resultado >= 1 ? true : false;
        }
        /// <summary>
        /// Returns every row as a list, or null when an exception was caught, so callers must check
        /// for null as well as for an empty list.
        /// </summary>
        public IEnumerable<Empresas> findAll()
        {
            IEnumerable<Empresas> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaccion = connection.BeginTransaction())
                    {
                        // ToList reads all rows into memory before the transaction commits and the
                        // connection is disposed, so the returned list stays usable afterwards.
                        Resultado = connection.Query<Empresas>(SQL_SELECT_All, null, transaccion).ToList();
                        transaccion.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return Resultado;
        }
        /// <summary>
        /// Returns the first row whose RFC matches, or null both when no row matches and when an
        /// exception was caught.
        /// </summary>
        public Empresas findOne(string RFC)
        {
            Empresas Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaccion = connection.BeginTransaction())
                    {
                        Resultado = connection.Query<Empresas>(SQL_SELECT_WHERE_RFC, new { RFC = RFC }, transaccion).FirstOrDefault();
                        transaccion.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
            return Resultado;
        }
        /// <summary>
        /// Overwrites RazonSocial, Credencial, FechaRegistro and Password of the row whose RFC
        /// equals instance.RFC; returns false when no row matches or an exception was caught.
        /// </summary>
        public bool update(Empresas instance)
        {
            int Resultado = 0;
            try
            {
                // Like delete, this runs on the injected connection with no explicit transaction.
                Resultado = _Connection.Execute(SQL_UPDATE_SET_RFC, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
            return Resultado >= 1 ? true : false;
        }
        #endregion

        #region Métodos Asíncronos
        /// <summary>
        /// Asynchronous counterpart of add: returns the inserted-row count, or 0 after a logged
        /// exception.
        /// </summary>
        public async Task<int> addAsyn(Empresas t)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Opening is awaited, and the insert below is awaited before Commit, so the
                    // commit only runs after the statement has finished.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {

                        resultado = await
                        connection.ExecuteAsync(SQL_INSERT, t, transaction);
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
                // Returning here still runs the finally block before the task completes.
                return resultado;
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }
        /// <summary>
        /// Asynchronous counterpart of findAll that returns the sequence from QueryAsync directly,
        /// without ToList; the result is null after a caught exception.
        /// </summary>
        public async Task<IEnumerable<Empresas>> findAllAsync()
        {
            IEnumerable<Empresas> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        lista = await connection.QueryAsync<Empresas>(SQL_SELECT_All, null, transaction);
                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return lista;
        }
        /// <summary>
        /// Runs SQL_SELECT_All followed by caller-supplied text and returns the matching rows, or
        /// null after a caught exception.
        /// </summary>
        public async Task<IEnumerable<Empresas>> findWHereAsync(string whereConditions)
        {
            IEnumerable<Empresas> lista = null;
            try
            {
                // The text is appended exactly as given, with no separator and no parameters, so
                // it must begin with a space and its own keyword; for example " WHERE RFC = 'A'"
                // gives "Select * From Empresas WHERE RFC = 'A'".
                string consulta = SQL_SELECT_All + whereConditions;
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        lista = await connection.QueryAsync<Empresas>(consulta, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return lista;
        }
        #endregion
    }
}
