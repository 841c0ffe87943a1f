/*
 * Stores and retrieves Key signing records (PEM text, folio, password, certificate number,
 * processing date) in the FirmaKey table by IdFirma, using Dapper. Unlike the per-call connections
 * in other repositories, every method here works on the single connection passed to the
 * constructor. add opens that connection itself and inserts inside a transaction. The other
 * methods call Dapper directly on the closed connection, and Dapper opens and closes it around the
 * command. Errors are logged rather than thrown, and each finally block closes the shared
 * connection so it is left closed between calls.
 */
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.Utilerias;
using Common.Loggin;
using Common.src.Entidades.Certificados;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace AccesoDatos.src.Repositorios.Certificados
{
    public class KeyRepository : IKeyRepository
    {
        /// <summary>
        /// The connection is optional, and when it is omitted _Connection stays null. Every method
        /// calls _Connection.Close() in its finally block, so a call made on an instance built
        /// without a connection ends in a NullReferenceException.
        /// </summary>
        public KeyRepository(IDbConnection Connection = null)
        {
            if (Connection != null)
                this._Connection = Connection;
        }

        private static string OPERACION_ACTUAL = "FirmaKey";

        #region SQLs del CRUD
        private static string SQL_SELECT_All =
             "SELECT * FROM FirmaKey";
        /// <summary>
        /// findOne keeps only the first row this returns for an IdFirma.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM FirmaKey" +
            " WHERE IdFirma = @IdFirma";

        private static string SQL_DELETE_All =
             "DELETE FROM FirmaKey";
        private static string SQL_DELETE_WHERE =
            "DELETE FROM FirmaKey" +
            " WHERE IdFirma = @IdFirma ";

        private static string SQL_INSERT =
            "INSERT INTO FirmaKey (" +
            " Pem," +
            " Folio," +
            " Password," +
            " NumeroCertificado," +
            " FechaProcesado," +
            "IdFirma)" +
            "VALUES (" +
            " @Pem," +
            " @Folio," +
            " @Password," +
            " @NumeroCertificado," +
            " @FechaProcesado," +
            " @IdFirma);  ";
        /// <summary>
        /// IdFirma is only in the WHERE clause, so an update never changes it. An instance whose
        /// IdFirma matches no row changes nothing.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE FirmaKey " +
            "SET " +
            "Pem = @Pem, " +
            " Folio = @Folio," +
            " Password = @Password," +
            "NumeroCertificado = @NumeroCertificado," +
            "FechaProcesado = @FechaProcesado" +
            " WHERE  IdFirma = @IdFirma";

        #endregion SQLs del CRUD

        #region propiedades de conexion
        /// <summary>
        /// Shared by all methods and all calls on this instance, so concurrent calls on one
        /// repository use the same connection.
        /// </summary>
        private IDbConnection _Connection;
        #endregion propiedades de conexion

        #region Metodos CRUD
        /// <summary>
        /// Opens the connection explicitly because BeginTransaction needs an open connection.
        /// Returns the number of inserted rows, or 0 after a logged exception. A null value throws
        /// before the try and is not caught.
        /// </summary>
        public int add(Key value)
        {
            int Resultado = 0;
            if (value == null)
                throw new ArgumentNullException("value");
            try
            {
                _Connection.Open();
                using (IDbTransaction transaction = _Connection.BeginTransaction())
                {
                    Resultado =
                        _Connection.Execute(SQL_INSERT, value, transaction);
                    transaction.Commit();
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
        /// Runs without a transaction, relying on Dapper to open and close the connection. It
        /// returns true when at least one row was deleted. Only TimeoutException and SqlException
        /// are caught, so other exceptions reach the caller after the finally block.
        /// </summary>
        public bool delete(string IdFirma)
        {
            int Resultado = 0;
            try
            {
                Resultado =
                    _Connection.Execute(SQL_DELETE_WHERE, new
                    {
                        IdFirma
                    });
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
        /// Removes every row. It returns false both when the table was empty and when an error was
        /// logged.
        /// </summary>
        public bool deleteAll()
        {
            int Resultado = 0;
            try
            {
                Resultado = _Connection.Execute(SQL_DELETE_All);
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
        /// Returns every row as a list, an empty list when there are none, or null after a caught
        /// exception.
        /// </summary>
        public IEnumerable<Key> findAll()
        {
            IEnumerable<Key> Resultado = null;
            try
            {
                Resultado = _Connection.Query<Key>(SQL_SELECT_All).ToList();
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
        /// Returns the first matching Key, or null when none matches or the query failed.
        /// </summary>
        public Key findOne(string IdFirma)
        {
            Key Resultado = null;
            try
            {
                Resultado = _Connection.Query<Key>(SQL_SELECT_WHERE_UUIDs, new
                {
                    IdFirma
                }).FirstOrDefault();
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
                LoggerService.LogError(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return Resultado;
        }

        /// <summary>
        /// Runs the single UPDATE without a transaction. It returns true when at least one row
        /// matched the IdFirma.
        /// </summary>
        public bool update(Key instance)
        {
            int Resultado = 0;
            try
            {
                Resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
