/*
 * Stores and retrieves company FIEL certificate records (password, certificate number, RFC,
 * business name, file paths, processing date) in the EmpresaFIEL table through Dapper, with the
 * RFC as the lookup key. Each CRUD method asks DBConnection.GetConnection for a new connection
 * built from the configuration and the parsed database type, opens it, and runs one statement
 * inside its own transaction. Errors are caught and logged through LoggerService with Messages
 * helpers rather than thrown, so callers see failure only as 0, false or null. In every finally
 * block the connection injected at construction is closed and the close is logged.
 */
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Certificados;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using System.Data.SqlClient;

namespace AccesoDatos.src.Repositorios.Certificados
{
    public class EmpresaFIELRepository : IEmpresaFIELRepository
    {
        /// <summary>
        /// Fails fast with ArgumentNullException when Connection is null, before any field is set.
        /// configuracion must also be non-null and have a Server, because its GestorBd string is
        /// parsed into _TypeDB here. That configuration and database type are then reused by every
        /// method to build its own connection.
        /// </summary>
        public EmpresaFIELRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required");

            this._Connection = Connection;
            this._configuracion = configuracion;
            this._TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        /// <summary>
        /// Passed to every Messages helper so that log entries name the EmpresaFIEL operation.
        /// </summary>
        private static string OPERACION_ACTUAL = "EmpresaFIEL";
        #region SQLs del CRUD
        private static string SQL_SELECT_All =
             "SELECT * FROM EmpresaFIEL";
        /// <summary>
        /// Used by findOne and findOneAsync, which keep only the first row, so when several rows
        /// share an RFC only one of them is returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM EmpresaFIEL" +
            " WHERE RFC = @RFC";

        private static string SQL_DELETE_All =
             "DELETE FROM EmpresaFIEL";
        /// <summary>
        /// Removes every row with the given RFC, not just one; delete reports success for any count
        /// of at least 1.
        /// </summary>
        private static string SQL_DELETE_WHERE =
            "DELETE FROM EmpresaFIEL" +
            " WHERE RFC = @RFC ";

        private static string SQL_INSERT =
            "INSERT INTO EmpresaFIEL (" +
            "IdEmpresaFIEL," +
            "Password," +
            "NumeroCertificado," +
            "RFC," +
            "RazonSocial," +
            "PathCerFull," +
            "PathKeyFull," +
            "PathPxfFull," +
            "FechaProcesado)" +
            "VALUES (" +
            "@IdEmpresaFIEL," +
            "@Password," +
            "@NumeroCertificado," +
            "@RFC," +
            "@RazonSocial," +
            "@PathCerFull," +
            "@PathKeyFull," +
            "@PathPxfFull," +
            "@FechaProcesado);  ";
        /// <summary>
        /// RFC appears both in SET and in WHERE, so it only selects the row and is written back
        /// with the same value. Every other listed column is overwritten from the instance,
        /// including with nulls.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE EmpresaFIEL " +
            "SET " +
            "Password = @Password, " +
            " NumeroCertificado = @NumeroCertificado," +
            " RFC = @RFC," +
            "RazonSocial = @RazonSocial," +
            "PathCerFull = @PathCerFull," +
            "PathKeyFull = @PathKeyFull," +
            "PathPxfFull = @PathPxfFull," +
            "FechaProcesado = @FechaProcesado" +
            " WHERE  RFC = @RFC";

        #endregion SQLs del CRUD

        #region propiedades de conexion
        /// <summary>
        /// Commands never run on this connection; the CRUD methods only close it in their finally
        /// blocks.
        /// </summary>
        private IDbConnection _Connection;

        private Configuracion _configuracion;

        /// <summary>
        /// Parsed once in the constructor and handed to GetConnection on every call to choose the
        /// database engine.
        /// </summary>
        private TypeDB _TypeDB = default(TypeDB);
        #endregion propiedades de conexion

        #region Metodos CRUD
        /// <summary>
        /// Returns the number of inserted rows, 1 for a normal insert, or 0 when an exception was
        /// caught and logged. A null value throws ArgumentNullException before the try, so that
        /// error is not swallowed and still reaches the caller.
        /// </summary>
        public int add(EmpresaFIEL value)
        {
            int Resultado = 0;
            if (value == null)
                throw new ArgumentNullException("value");
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    // BeginTransaction needs the connection opened on the previous line. Commit
                    // only runs after Execute returns; if Execute throws, the using disposes the
                    // transaction without committing it.
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        Resultado =
                     connection.Execute(SQL_INSERT, value, transaction);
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
                // Closes the injected _Connection. The per-call connection has already been
                // disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Runs the same insert as add, but only opening the connection is awaited; Execute itself
        /// runs synchronously. Unlike add, there is no null check on value before the try.
        /// </summary>
        public async Task<int> addAsync(EmpresaFIEL value)
        {
            int Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    await connection.OpenAsync();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        Resultado =
                     connection.Execute(SQL_INSERT, value, transaction);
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

            return Resultado;
        }

        /// <summary>
        /// Returns true when at least one row was removed. For example, an RFC that matches 2 rows
        /// gives Resultado 2 and true, and an RFC with no match gives 0 and false. Only
        /// TimeoutException and SqlException are caught here, so any other exception propagates to
        /// the caller after the finally block runs.
        /// </summary>
        public bool delete(string RFC)
        {
            int Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        Resultado =
                            connection.Execute(SQL_DELETE_WHERE, new
                            {
                                RFC
                            }, transaction);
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
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return Resultado >= 1;
        }

        /// <summary>
        /// Empties the table. It returns false both when the table was already empty and when an
        /// error was logged, so the two cases look the same to the caller.
        /// </summary>
        public bool deleteAll()
        {
            int Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        Resultado =
                                connection.Execute(SQL_DELETE_All, null, transaction);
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
            return Resultado >= 1;
        }

        /// <summary>
        /// Returns a list with all rows, an empty list when the table has none, or null when an
        /// exception was caught. Callers have to handle null separately from an empty result.
        /// </summary>
        public IEnumerable<EmpresaFIEL> findAll()
        {
            IEnumerable<EmpresaFIEL> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList builds the result list before the connection is disposed. Nothing
                        // is written here, so the commit only ends the transaction.
                        Resultado = connection.Query<EmpresaFIEL>(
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
            return Resultado;
        }

        /// <summary>
        /// Returns the first row for the RFC, or null when there is no match or when an error was
        /// logged.
        /// </summary>
        public EmpresaFIEL findOne(string RFC)
        {
            EmpresaFIEL resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<EmpresaFIEL>(SQL_SELECT_WHERE_UUIDs, new { RFC },
                            transaction: transaction).FirstOrDefault();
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
        /// Awaited version of findOne. QueryFirstOrDefaultAsync yields null when no row matches,
        /// and a caught exception also leaves the result null.
        /// </summary>
        public async Task<EmpresaFIEL> findOneAsync(string RFC)
        {
            EmpresaFIEL cfdiRelacionado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    await connection.OpenAsync();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        cfdiRelacionado = await connection.QueryFirstOrDefaultAsync<EmpresaFIEL>(SQL_SELECT_WHERE_UUIDs, new { RFC }, transaction);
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

            return cfdiRelacionado;
        }

        /// <summary>
        /// Returns true when the instance's RFC matched at least one row. It returns false when
        /// nothing matched or when an exception was logged.
        /// </summary>
        public bool update(EmpresaFIEL instance)
        {
            int Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction);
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
            }
            return Resultado >= 1;
        }
        #endregion Metodos CRUD
    }
}
