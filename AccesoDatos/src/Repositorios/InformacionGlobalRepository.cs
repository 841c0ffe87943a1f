/*
 * Stores and reads InformacionGlobal rows (Periodicidad, Meses, Ano, IdGuidComprobante,
 * Procedencia, keyed by UUID) through Dapper, plus one filtered SqlKata query. Most methods open
 * their own connection from DBConnection.GetConnection with the stored configuration and database
 * type, run one statement, and dispose that connection. The injected connection is used directly
 * only by delete, is closed in many finally blocks, and is released by Dispose. add rethrows
 * failures, while every other method logs them and returns 0/false/null, so callers cannot tell an
 * error from "no rows".
 */
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades;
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
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios
{
    public class InformacionGlobalRepository : Contratos.IInformacionGlobalRepository
    {
        /// <summary>
        /// Passed to every Messages helper so each debug and error log names this table's
        /// operations.
        /// </summary>
        private static string OPERACION_ACTUAL = "InformacionGlobal";

        private static string SQL_SELECT_All =
            "SELECT * FROM InformacionGlobal";

        private static string SQL_SELECT_WHERE_PROCEDENCIA =
            "SELECT * FROM InformacionGlobal WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM InformacionGlobal WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_UUIDAndProcedencia =
            "SELECT * FROM InformacionGlobal " +
            " WHERE UUID = @UUID AND Procedencia = @Procedencia";

        private static string SQL_DELETE_All =
            "DELETE FROM InformacionGlobal";

        private static string SQL_DELETE_WHERE =
            "DELETE FROM InformacionGlobal WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE FROM InformacionGlobal WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID =
            "DELETE FROM InformacionGlobal WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Bound straight from an InformacionGlobal, so the entity's property names must match
        /// these six placeholders.
        /// </summary>
        private static string SQL_INSERT =
            "INSERT INTO InformacionGlobal " +
            "(Periodicidad,Meses,Ano,IdGuidComprobante,Procedencia,UUID) " +
            "VALUES (@Periodicidad,@Meses,@Ano,@IdGuidComprobante,@Procedencia,@UUID); ";

        /// <summary>
        /// UUID appears only in the WHERE clause, so it acts as the row key: the update rewrites
        /// the other five columns and never changes the UUID itself.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE InformacionGlobal SET " +
            "Periodicidad = @Periodicidad, Meses = @Meses,  Ano = @Ano,  " +
            "IdGuidComprobante = @IdGuidComprobante,  Procedencia = @Procedencia " +
            "WHERE  UUID = @UUID";

        /// <summary>
        /// Injected in the constructor and never null until Dispose; delete runs on it directly,
        /// and many finally blocks close it.
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// Source of the connection settings for every per-call connection and of the database
        /// engine name read in the constructor.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// The SqlServer default is always replaced in the constructor by the value parsed from the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        public InformacionGlobalRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuracion fails later with a
            // NullReferenceException when its Server property is read.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            this._Connection = Connection;

            this._configuracion = configuracion;

            // The parsed type chooses both the connection kind from DBConnection and, in
            // findAllProcedenciaFull, the SqlKata compiler.
            this._TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Returns the row count Dapper reports for the INSERT, normally 1, and unlike the other
        /// methods lets failures reach the caller.
        /// </summary>
        public int add(InformacionGlobal value)
        {
            var resultado = 0;
            try
            {
                // This exception is thrown inside the try, so the general catch below wraps it as
                // a plain Exception instead of passing it through unchanged.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The insert runs in its own transaction; a failure before Commit leaves
                    // nothing written because disposing an uncommitted transaction rolls it back.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado =
                            connection.Execute(SQL_INSERT,
                                value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                // Timeouts are rethrown as a new TimeoutException with only the original message,
                // so callers can still catch them by type.
                throw new TimeoutException(e.Message);
            }
            catch (Exception e)
            {
                // The UUID is appended to the message; with a null value the ?. yields null and
                // string concatenation adds nothing.
                throw new Exception(e.Message + value?.UUID);
            }
            finally
            {
                // Closes the injected connection, not the one opened above, which the using block
                // has already disposed.
                this._Connection.Close();
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Asynchronous twin of add, but it has no null check and logs every failure instead of
        /// throwing, returning 0 in that case.
        /// </summary>
        public async Task<int> addAsync(InformacionGlobal value)
        {
            var resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    // Opening is awaited, but the transaction is begun and committed
                    // synchronously; only the INSERT itself is awaited.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado =
                           await connection.ExecuteAsync(SQL_INSERT,
                               value, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Deletes the row whose UUID equals instance, using the injected connection without a
        /// transaction.
        /// </summary>
        public bool delete(string instance)
        {
            var resultado = 0;
            try
            {
                // The string is bound unchanged, whereas findOne and the UUID-and-Procedencia
                // methods lowercase it first with ConvertToLower.UUID.
                resultado = _Connection.Execute(SQL_DELETE_WHERE,
                   new
                   {
                       UUID = instance
                   }
               );
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // True when at least one row was removed, for example 1 or 3; a missing UUID and a
            // logged error both give 0 and so false.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row of the table in one committed transaction.
        /// </summary>
        public bool deleteAll()
        {
            var resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado =
                           connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // An already empty table deletes 0 rows, so it reports false just like a failure.
            return resultado >= 1;
        }

        /// <summary>
        /// Catches TimeoutException, SqlException and any other exception, logs it and returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            var resultado = 0;
            try
            {

                // Same pattern as deleteAll: a fresh connection, one transaction and a commit,
                // with rows matched only by Procedencia.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado =
                           connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA,
                               new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Returns the first row matching both the lowercased UUID and the exact Procedencia, or
        /// null when none matches or an error was logged.
        /// </summary>
        public InformacionGlobal findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            InformacionGlobal resultado = null;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado =
                           connection.Query<InformacionGlobal>(SQL_SELECT_WHERE_UUIDAndProcedencia,
                               new { UUID = ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                // Unlike the other methods, this close message also receives the operation name.
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Standard dispose pattern: disposes the injected connection and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting the field to null after disposing makes a second Dispose call do
                // nothing.
                if (this._Connection != null)
                {
                    this._Connection.Dispose();
                    this._Connection = null;
                }
            }
        }

        /// <summary>
        /// Returns every row, an empty list when the table is empty, and null only when an error
        /// was logged.
        /// </summary>
        public IEnumerable<InformacionGlobal> findAll()
        {
            IEnumerable<InformacionGlobal> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado =
                            connection.Query<InformacionGlobal>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Like findAll but limited to one Procedencia; again empty means no match and null means a
        /// logged error.
        /// </summary>
        public IEnumerable<InformacionGlobal> findAllProcedencia(string procedencia)
        {
            IEnumerable<InformacionGlobal> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado =
                            connection.Query<InformacionGlobal>(SQL_SELECT_WHERE_PROCEDENCIA,
                                new { Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Builds a SqlKata query on InformacionGlobal, lets JoinUtil add joins for the given
        /// search parameters and the orderBy direction, then filters by Procedencia.
        /// </summary>
        public IEnumerable<InformacionGlobal> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<InformacionGlobal> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler must match _TypeDB so the generated SQL fits the configured
                    // engine.
                    var compiler = KataCompilerFactory.selectDB(_TypeDB);

                    // SqlKata's QueryFactory with a 30-second default command timeout.
                    var db = new QueryFactory(connection, compiler, 30);

                    var query = db.Query("InformacionGlobal");

                    // JoinUtil returns the query that is used from here on, so its result must be
                    // reassigned rather than discarded.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "InformacionGlobal", orderBy);

                    // The column is qualified with the table name because the joins may bring in
                    // other tables that also have a Procedencia column.
                    query = query.
                            Where("InformacionGlobal.Procedencia", procedencia);

                    // The query is only built above; it runs on the connection opened here, within
                    // the transaction begun below.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Reading needs no commit, so the transaction is simply disposed after the
                        // rows are fetched.
                        resultado =
                        query.Get<InformacionGlobal>(transaction, 100000000);
                    }
                }

                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Overwrites the row of the instance's UUID; true when a row changed, false when none did
        /// or an error was logged.
        /// </summary>
        public bool update(InformacionGlobal instance)
        {
            // No transaction and no finally block here; the per-call connection is released by its
            // using block alone.
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Dapper binds all six placeholders from the instance's properties, and the
                    // instance's UUID is used as given, without lowercasing.
                    resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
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
                    // The uuid is lowercased so it matches how findOne and
                    // findAnByUUIDAndProcedencia look rows up; procedencia is bound exactly as
                    // given.
                    resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// The row of this UUID, or null when none matches or an error was logged.
        /// </summary>
        public InformacionGlobal findOne(string UUIDs)
        {
            InformacionGlobal resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The argument is lowercased before binding, so mixed-case input finds the
                    // row; FirstOrDefault yields null for no match.
                    resultado = connection.Query<InformacionGlobal>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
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
