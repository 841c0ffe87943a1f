/*
 * Persists and reads rows of the leyendasFiscales table through Dapper, one SQL statement per
 * public method. Each method gets a fresh connection from DBConnection.GetConnection, built from
 * the configuration and database type set in the constructor. It runs the statement in a
 * transaction, commits, and lets using blocks dispose the connection and transaction. Any
 * exception is caught and logged through LoggerService under OPERACION_ACTUAL, and the method then
 * returns 0, false or null. Lookups and deletes by UUID convert the argument with
 * ConvertToLower.UUID first, while add and update bind the entity's UUID unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Repositorios
{
    /// <summary>
    /// Fiscal legends header of an invoice, table leyendasFiscales (DataMigrations migration); its
    /// legends stand in the leyenda table under IdGuidLeyendasFiscales.
    /// </summary>
    public class LeyendasFiscalesRepository : ILeyendasFiscalesRepository
    {
        /// <summary>
        /// Label passed to every Messages builder so log lines identify this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "leyendasFiscales";

        /// <summary>
        /// Column values are mapped by name onto LeyendasFiscales properties by Dapper; an
        /// unmatched column is ignored.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM leyendasFiscales";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM leyendasFiscales WHERE UUID = @UUID";
        /// <summary>
        /// Used only by findAnByUUIDAndProcedencia; it filters on both keys, so at most the rows of
        /// one origin are candidates.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID_PROCEDENCIA = "SELECT * FROM leyendasFiscales WHERE UUID = @UUID AND Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM leyendasFiscales WHERE Procedencia = @Procedencia";
        /// <summary>
        /// No WHERE clause: removes every header in the table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM leyendasFiscales";
        private static string SQL_DELETE_WHERE_UUID = "DELETE FROM leyendasFiscales WHERE UUID = @UUID";
        /// <summary>
        /// Leaves rows with the same UUID but another Procedencia untouched, unlike
        /// SQL_DELETE_WHERE_UUID.
        /// </summary>
        private static string SQL_DELETE_WHERE_UUID_PROCEDENCIA = "DELETE FROM leyendasFiscales WHERE UUID = @UUID AND Procedencia = @Procedencia";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM leyendasFiscales WHERE Procedencia = @Procedencia";
        private static string SQL_INSERT = "INSERT INTO leyendasFiscales (IdGuidLeyendasFiscales,Version,IdGuidComprobante,UUID,Procedencia) VALUES (@IdGuidLeyendasFiscales,@Version,@IdGuidComprobante,@UUID,@Procedencia)";
        /// <summary>
        /// Keyed on UUID only, so all rows with that UUID receive the same Version,
        /// IdGuidComprobante, Procedencia and IdGuidLeyendasFiscales; the UUID itself is never
        /// changed here.
        /// </summary>
        private static string SQL_UPDATE_SET_UUID = "UPDATE leyendasFiscales SET IdGuidLeyendasFiscales = @IdGuidLeyendasFiscales, Version = @Version, IdGuidComprobante = @IdGuidComprobante, Procedencia = @Procedencia WHERE UUID = @UUID";

        /// <summary>
        /// Held only for the null check in the constructor and the Close in each finally block; no
        /// statement runs on it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Always overwritten by the constructor with the type parsed from
        /// configuracion.Server.GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Throws ArgumentNullException for a null connection. A null configuracion is not rejected
        /// explicitly but throws NullReferenceException when GestorBd is read.
        /// </summary>
        public LeyendasFiscalesRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts value as one row and returns the affected-row count, normally 1. Any caught
        /// exception is logged and the method returns 0 instead of throwing.
        /// </summary>
        public int add(LeyendasFiscales value)
        {
            int resultado = 0;
            try
            {
                // Each call opens and disposes its own connection, so no state is shared between
                // calls except the configuration.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // An insert that throws never reaches Commit, and disposing the open
                    // transaction then rolls it back.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Logged only when the insert and commit both succeeded.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // Only SqlClient's exception type lands here; other providers' errors reach the
                // general Exception branch.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Executes on success and failure alike. It closes the injected connection, not
                // the one just used, which its using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // A result of 0 does not distinguish an insert that affected nothing from a logged
            // failure.
            return resultado;
        }

        /// <summary>
        /// Async counterpart of add: it awaits OpenAsync and ExecuteAsync, while BeginTransaction
        /// and Commit stay synchronous. Database errors yield 0 rather than a faulted Task.
        /// </summary>
        public async Task<int> addAsync(LeyendasFiscales value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The transaction must accompany the command, as in add, because a command
                        // on a connection with a pending local transaction has to be enlisted in
                        // it under SqlClient.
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
        /// Deletes all headers whose UUID equals the converted argument, across every Procedencia.
        /// It returns true if at least one row went, and false when none matched or an exception
        /// was logged.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID passes through ConvertToLower.UUID before binding, unlike in
                        // add and update, so stored values must match that converted form to be
                        // found.
                        resultado = connection.Execute(SQL_DELETE_WHERE_UUID, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction);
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

            // Example: two headers with the UUID under different origins both go, giving resultado
            // 2 and true.
            return resultado >= 1;
        }

        /// <summary>
        /// Clears the table and reports whether any row was removed; an empty table therefore
        /// yields false without any error.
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
        /// Removes every header of one origin, whatever its UUID. A null procedencia binds as SQL
        /// NULL, which equals nothing, so the result is then false.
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
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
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
        /// Removes only the header for one UUID within one origin. Headers with the same UUID under
        /// other origins remain, and the UUID is converted as in delete while procedencia is bound
        /// unchanged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_UUID_PROCEDENCIA, new { UUID = ConvertToLower.UUID(uuid), Procedencia = procedencia }, transaction);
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
        /// Overwrites all rows with instance.UUID using the other properties of instance, and
        /// returns true when at least one row changed. The UUID is bound without
        /// ConvertToLower.UUID, so a value stored in converted form may not be matched if instance
        /// holds it differently.
        /// </summary>
        public bool update(LeyendasFiscales instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Procedencia is part of the SET list, not the WHERE clause, so this can
                        // move rows of every origin sharing the UUID into one origin.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID, instance, transaction);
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
        /// Loads the whole table into a list: an empty list when there are no rows, and null when
        /// an exception was logged, so callers must check for null.
        /// </summary>
        public IEnumerable<LeyendasFiscales> findAll()
        {
            IEnumerable<LeyendasFiscales> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The transaction only wraps the read to keep the same open, execute and
                        // commit sequence as the writes; the commit alters nothing.
                        resultado = connection.Query<LeyendasFiscales>(SQL_SELECT_All, null, transaction).ToList();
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
        /// Like findAll but limited to one Procedencia. No match gives an empty list, a failure
        /// gives null, and a null procedencia matches nothing.
        /// </summary>
        public IEnumerable<LeyendasFiscales> findAllProcedencia(string procedencia)
        {
            IEnumerable<LeyendasFiscales> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<LeyendasFiscales>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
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
        /// Returns the first header with the converted UUID or null. With no ORDER BY, the database
        /// picks among several origins sharing the UUID; use findAnByUUIDAndProcedencia to select a
        /// specific one.
        /// </summary>
        public LeyendasFiscales findOne(string UUIDs)
        {
            LeyendasFiscales resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // QueryFirstOrDefault returns null for a reference type when no row
                        // matches, so a missing header is not treated as an error.
                        resultado = connection.QueryFirstOrDefault<LeyendasFiscales>(SQL_SELECT_WHERE_UUID, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction);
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

            // null means either that nothing matched or that an error was logged.
            return resultado;
        }

        /// <summary>
        /// Looks up one header by converted UUID and unchanged procedencia. The result is null when
        /// none matches, when procedencia is null, or after a logged failure.
        /// </summary>
        public LeyendasFiscales findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            LeyendasFiscales resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // If the table ever holds two rows with the same UUID and Procedencia,
                        // only the first the database returns is used.
                        resultado = connection.QueryFirstOrDefault<LeyendasFiscales>(SQL_SELECT_WHERE_UUID_PROCEDENCIA, new { UUID = ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction);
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

            // As in findOne, the caller cannot distinguish not found from a caught failure.
            return resultado;
        }
    }
}
