/*
 * Reads and writes rows of the Parte_InformacionAduanera table through Dapper, keyed by UUID and
 * optionally narrowed by Procedencia. add, addAsync and deleteAll open their own connection from
 * DBConnection.GetConnection for the configured database type, and run the statement inside a
 * transaction that they commit. The remaining methods run directly on the connection passed to the
 * constructor. Each data method logs errors and returns a default value (0, false or null) instead
 * of throwing, except that delete lets non-timeout, non-SQL exceptions escape. Every data method
 * closes the injected connection in its finally block.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace AccesoDatos.Repositorios
{
    public class Parte_InformacionAduaneraRepository : IParte_InformacionAduaneraRepository
    {
        /// <summary>
        /// Table name interpolated into most SQL strings; SQL_SELECT_All and SQL_DELETE_All spell
        /// it literally, so renaming the table means editing both forms.
        /// </summary>
        private static string OPERACION_ACTUAL = "Parte_InformacionAduanera";
        private static string SQL_SELECT_All = @"SELECT * FROM Parte_InformacionAduanera";
        private static string SQL_SELECT_WHERE_UUIDs = $@"SELECT * FROM {OPERACION_ACTUAL} WHERE UUID = @UUID";
        private static string SQL_DELETE_All = @"DELETE FROM Parte_InformacionAduanera";
        private static string SQL_DELETE_WHERE = $@"DELETE FROM {OPERACION_ACTUAL} WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = $@"DELETE FROM {OPERACION_ACTUAL} WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = $@"DELETE FROM {OPERACION_ACTUAL} WHERE  Procedencia = @Procedencia ";
        private static string SQL_INSERT = $@"INSERT INTO {OPERACION_ACTUAL}(Numero,Fecha,Aduana,Procedencia,IdGuidParte,UUID)VALUES(@Numero,@Fecha, @Aduana,@Procedencia,@IdGuidParte,@UUID);  ";
        /// <summary>
        /// Matches on UUID only and rewrites every other column, so an existing row's UUID cannot
        /// be changed through this statement.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = $@"UPDATE {OPERACION_ACTUAL} SET Numero = @Numero, Fecha = @Fecha,  Aduana = @Aduana,  Procedencia = @Procedencia, IdGuidParte = @IdGuidParte WHERE  UUID= @UUID";

        /// <summary>
        /// Injected connection, used by delete, find, update and the Procedencia deletes; every
        /// method closes it afterwards, including those that do their work on a separate
        /// connection.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Sqlite is only the initial value; the constructor always replaces it with the parsed
        /// configuration value.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public Parte_InformacionAduaneraRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuracion fails with a
            // NullReferenceException when Server is read below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed GestorBd value decides which kind of connection GetConnection builds for
            // add, addAsync and deleteAll.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Returns the affected-row count from Execute, normally 1 for a single insert, or 0 when
        /// an exception was caught and logged.
        /// </summary>
        public int add(ParteInformacionAduanera value)
        {
            int retorno = 0;
            try
            {
                // A fresh connection separate from _Connection, disposed by the using block when
                // the insert finishes.
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        retorno = connection.Execute(SQL_INSERT, value, transaction);
                        // Commit must run before the using block disposes the transaction,
                        // otherwise the uncommitted insert is rolled back.
                        transaction.Commit();
                    }
                }
                // Reached only after a successful commit, so the debug message never appears for a
                // failed insert.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return retorno;
        }
        /// <summary>
        /// Asynchronous counterpart of add; the result of GetConnection is held as DbConnection
        /// here because OpenAsync is defined on that type, not on IDbConnection.
        /// </summary>
        public async System.Threading.Tasks.Task<int> addAsync(ParteInformacionAduanera value)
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
                        // Commit is synchronous even though opening and executing are awaited.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return resultado;
        }
        /// <summary>
        /// Returns true only if at least one row was removed, so an already empty table yields
        /// false even though nothing failed.
        /// </summary>
        public bool deleteAll()
        {
            int retorno = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        retorno = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return retorno >= 1;
        }
        public bool delete(string UUIDs)
        {
            int retorno = 0;
            try
            {
                // Runs without a transaction on the injected connection; Dapper opens a closed
                // connection for the call. The UUID is passed exactly as given, whereas findOne
                // normalizes it through ConvertToLower.UUID first.
                retorno = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            // False both when no row had this UUID and when a timeout or SQL error was logged.
            return retorno >= 1;
        }
        public IEnumerable<ParteInformacionAduanera> findAll()
        {
            IEnumerable<ParteInformacionAduanera> retorno = null;
            try
            {
                // ToList materializes the rows inside the try, so read errors are caught here; the
                // caller gets null on error but an empty list when the table has no rows.
                retorno = _Connection.Query<ParteInformacionAduanera>(SQL_SELECT_All).ToList();
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return retorno;
        }
        public ParteInformacionAduanera findOne(string UUIDs)
        {
            ParteInformacionAduanera retorno = null;
            try
            {
                // The UUID is passed through ConvertToLower.UUID before binding; FirstOrDefault
                // yields null when no row matches, the same value returned after a logged error.
                retorno = _Connection.Query<ParteInformacionAduanera>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL)); }
            return retorno;
        }
        public bool update(ParteInformacionAduanera instance)
        {
            int retorno = 0;
            try
            {
                // Dapper binds every property named in SQL_UPDATE_SET_UUIDs from instance, so an
                // instance whose UUID matches no row updates nothing and returns false.
                retorno = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL)); }
            return retorno >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int retorno = 0;
            try
            {
                // A row is removed only when both UUID and Procedencia match; the UUID is not
                // normalized here either.
                retorno = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return retorno >= 1;
        }


        #region Dispose
        /// <summary>
        /// The standard dispose pattern; SuppressFinalize is harmless here because this class
        /// declares no finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing false nothing is released; setting _Connection to null makes a second
        /// Dispose call a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {//Cierra la conexion;
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }

        #endregion


        /// <summary>
        /// Unlike delete, this also logs exceptions other than timeout and SQL errors, and returns
        /// false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int retorno = 0;
            try
            {
                // Removes every row with this Procedencia, whatever its UUID, in one statement
                // with no transaction.
                retorno = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally { _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE()); }
            return retorno >= 1;
        }
    }

}
