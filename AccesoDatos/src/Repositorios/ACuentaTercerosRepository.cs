/*
 * Stores and reads ACuentaTerceros rows with Dapper, building each SQL statement from the entity's
 * property names so that columns and @parameters follow the C# model. Most methods open a fresh
 * connection from DBConnection.GetConnection, using the configuration and database type fixed in
 * the constructor, then run one statement inside a transaction and commit it. delete and update
 * instead run on the injected _Connection. The data methods catch and log failures rather than
 * throwing, so callers see 0, false or null instead of an exception. Each finally block closes the
 * injected connection and logs the close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Repositorios
{
    public class ACuentaTercerosRepository : Contratos.IACuentaTercerosRepository
    {
        /// <summary>
        /// Label passed to the Messages builders so log lines name the entity; it is also the table
        /// name used in every SQL string below.
        /// </summary>
        private static string OPERACION_ACTUAL = nameof(ACuentaTerceros);

        private static string SQL_SELECT_WHERE_PROCEDENCIA =
        $"SELECT " +
        $" * " +
        $" FROM {nameof(ACuentaTerceros)} " +
        $" WHERE {nameof(ACuentaTerceros.Procedencia)} = @{nameof(ACuentaTerceros.Procedencia)}";


        private static string SQL_INSERT =
        $"INSERT INTO {nameof(ACuentaTerceros)} ("
        + $"{nameof(ACuentaTerceros.RfcACuentaTerceros)},"
        + $"{nameof(ACuentaTerceros.NombreACuentaTerceros)},"
        + $"{nameof(ACuentaTerceros.RegimenFiscalACuentaTerceros)},"
        + $"{nameof(ACuentaTerceros.DomicilioFiscalACuentaTerceros)},"
        + $"{nameof(ACuentaTerceros.UUID)},"
        + $"{nameof(ACuentaTerceros.IdGuidConcepto)},"
        + $"{nameof(ACuentaTerceros.Procedencia)})"

        + $"values("
        + $"@{nameof(ACuentaTerceros.RfcACuentaTerceros)},"
        + $"@{nameof(ACuentaTerceros.NombreACuentaTerceros)},"
        + $"@{nameof(ACuentaTerceros.RegimenFiscalACuentaTerceros)},"
        + $"@{nameof(ACuentaTerceros.DomicilioFiscalACuentaTerceros)},"
        + $"@{nameof(ACuentaTerceros.UUID)},"
        + $"@{nameof(ACuentaTerceros.IdGuidConcepto)},"
        + $"@{nameof(ACuentaTerceros.Procedencia)}); ";

        /// <summary>
        /// UUID is the key and is not in the SET list, so an update never changes it; every row
        /// sharing that UUID receives the new values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
         $"UPDATE {nameof(ACuentaTerceros)} SET "
         + $"{nameof(ACuentaTerceros.RfcACuentaTerceros)}= @{nameof(ACuentaTerceros.RfcACuentaTerceros)}, "
         + $"{nameof(ACuentaTerceros.NombreACuentaTerceros)} = @{nameof(ACuentaTerceros.NombreACuentaTerceros)}, "
         + $"{nameof(ACuentaTerceros.RegimenFiscalACuentaTerceros)} = @{nameof(ACuentaTerceros.RegimenFiscalACuentaTerceros)}, "
         + $"{nameof(ACuentaTerceros.DomicilioFiscalACuentaTerceros)} = @{nameof(ACuentaTerceros.DomicilioFiscalACuentaTerceros)}, "
         + $"{nameof(ACuentaTerceros.IdGuidConcepto)} = @{nameof(ACuentaTerceros.IdGuidConcepto)}, "
         + $"{nameof(ACuentaTerceros.Procedencia)} = @{nameof(ACuentaTerceros.Procedencia)} "
         + $"WHERE " + $" {nameof(ACuentaTerceros.UUID)} = @{nameof(ACuentaTerceros.UUID)}";

        /// <summary>
        /// The trailing space lets deleteWhereUUIDAndProcedencia append an AND clause directly to
        /// this text.
        /// </summary>
        private static string SQL_DELETE_WHERE = $"DELETE FROM {nameof(ACuentaTerceros)} WHERE {nameof(ACuentaTerceros.UUID)} = @{nameof(ACuentaTerceros.UUID)} ";
        /// <summary>
        /// No WHERE clause, so it clears the whole table.
        /// </summary>
        private static string SQL_DELETE_All = $"DELETE FROM {nameof(ACuentaTerceros)}";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = $"DELETE FROM {nameof(ACuentaTerceros)} "
        + $"WHERE "
        + $" {nameof(ACuentaTerceros.Procedencia)} = @{nameof(ACuentaTerceros.Procedencia)} ";

        private static string SQL_SELECT_All = $"Select * From {nameof(ACuentaTerceros)}";

        private static string SQL_SELECT_WHERE_UUIDs = $"SELECT * FROM {nameof(ACuentaTerceros)} WHERE {nameof(ACuentaTerceros.UUID)} = @{nameof(ACuentaTerceros.UUID)}";


        /// <summary>
        /// Injected connection used directly by delete and update; it is closed in each finally
        /// block even in methods that opened their own connection.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Sqlite is only the initial value; the constructor always replaces it with the type
        /// parsed from configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public ACuentaTercerosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            // configuracion must be non-null and carry a Server section, since GestorBd is read
            // here; only Connection is checked explicitly.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row and returns the affected-row count from Execute, normally 1; after any
        /// caught error the count stays 0.
        /// </summary>
        public int add(ACuentaTerceros value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The transaction is begun on this same open connection and the insert only
                    // becomes permanent at Commit; if Execute throws, the transaction is disposed
                    // uncommitted and nothing is kept.
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return resultado;
        }

        /// <summary>
        /// Same insert as add, but the connection opens and the statement runs asynchronously; the
        /// transaction itself is begun and committed synchronously.
        /// </summary>
        public async Task<int> addAsync(ACuentaTerceros value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Runs on the injected connection rather than a new one, and binds the UUID as given,
        /// without the ConvertToLower.UUID step findOne applies; returns true when at least one row
        /// was removed.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                _Connection.Open();
                // The anonymous property UUID fills @UUID in SQL_DELETE_WHERE.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// True only when at least one row was deleted, so an already empty table also gives false,
        /// the same result as a logged error.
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Removes every row with this Procedencia; for example, three matching
                        // rows give resultado 3 and a true return.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Returns a list of every row, an empty list when the table is empty, and null only when
        /// an error was logged, so callers can tell the two cases apart by null.
        /// </summary>
        public IEnumerable<ACuentaTerceros> findAll()
        {
            IEnumerable<ACuentaTerceros> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Rows are read into a list while the connection is still open; committing
                        // changes nothing because only a SELECT ran.
                        resultado = connection.Query<ACuentaTerceros>(SQL_SELECT_All, null, transaction).ToList();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return resultado;
        }

        /// <summary>
        /// Like findAll, but filtered on Procedencia in SQL; no match gives an empty list and an
        /// error gives null.
        /// </summary>
        public IEnumerable<ACuentaTerceros> findAllProcedencia(string procedencia)
        {
            IEnumerable<ACuentaTerceros> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<ACuentaTerceros>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Returns the first row with the UUID, or null both when none matches and when an error
        /// was logged.
        /// </summary>
        public ACuentaTerceros findOne(string UUIDs)
        {
            ACuentaTerceros resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The argument passes through ConvertToLower.UUID before binding, and
                        // FirstOrDefault keeps only the first row when several share the UUID.
                        resultado = connection.Query<ACuentaTerceros>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Runs on the injected connection with no explicit Open; Dapper opens a closed connection
        /// for the call, and the finally block closes it. True when at least one row with
        /// instance.UUID was changed.
        /// </summary>
        public bool update(ACuentaTerceros instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Appending to SQL_DELETE_WHERE, whose trailing space keeps the words apart,
                    // gives DELETE FROM ACuentaTerceros WHERE UUID = @UUID AND Procedencia =
                    // @Procedencia; the UUID goes through ConvertToLower.UUID as in findOne, and
                    // no transaction is used here.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // One catch logs every failure type the same way; the using block has already
                // disposed the connection.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public ACuentaTerceros findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            ACuentaTerceros resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Only UUID is filtered in SQL; Procedencia is compared in memory with ==, an
                    // ordinal case-sensitive match. Example: two rows share the UUID with
                    // Procedencia A and B; asking for B skips A and returns B, while asking for b
                    // returns null.
                    resultado = connection.Query<ACuentaTerceros>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }).FirstOrDefault(x => x.Procedencia == procedencia);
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
