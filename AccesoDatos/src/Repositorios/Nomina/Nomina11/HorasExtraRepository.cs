/*
 * Stores and reads overtime rows of the V11HorasExtra table through Dapper, keyed by UUID and
 * grouped by Procedencia and by IdGuidNomina. Most methods take a fresh connection from
 * DBConnection.GetConnection, using the configuration and database type captured by the
 * constructor, then run one statement inside a transaction and commit it. delete, findOne, update
 * and findAllProcedencia use the injected connection instead. Every data method's finally block
 * closes that injected connection and logs it. Failures are logged and swallowed, leaving callers
 * with 0, false or null. The one exception is findAnyByUUIRelacionAndUUIDAndProcedencia, which
 * lets exceptions other than timeouts and SqlException escape.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina11
{
    public class HorasExtraRepository : IHorasExtraRepository
    {
        /// <summary>
        /// Name of the table or view that every statement below targets. It is also passed to
        /// Messages, so log lines identify this repository.
        /// </summary>
        private static string OPERACION_ACTUAL = "V11HorasExtra"; 
        private static string SQL_SELECT_All = $"SELECT * FROM {OPERACION_ACTUAL}";
        private static string SQL_SELECT_WHERE_UUIDs = $"SELECT * FROM {OPERACION_ACTUAL} WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = $"SELECT * FROM {OPERACION_ACTUAL} WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Narrows the rows to one payroll (IdGuidNomina) and to the row's own UUID and origin; all
        /// three must match.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = $"SELECT * FROM {OPERACION_ACTUAL}  WHERE IdGuidNomina = @IdGuidNomina  and  UUID = @UUID  and  Procedencia = @Procedencia";
        private static string SQL_DELETE_All = $"DELETE FROM {OPERACION_ACTUAL}";
        private static string SQL_DELETE_WHERE = $"DELETE FROM {OPERACION_ACTUAL} WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = $"DELETE FROM {OPERACION_ACTUAL} WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = $"DELETE FROM {OPERACION_ACTUAL} WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_INSERT = $"INSERT INTO {OPERACION_ACTUAL} (Dias,TipoHoras,HoraExtra,Procedencia,ImportePagado,IdGuidNomina,UUID) VALUES (@Dias,@TipoHoras,@HoraExtra,@Procedencia,@ImportePagado,@IdGuidNomina,@UUID);  ";
        /// <summary>
        /// UUID is the lookup key and is not in the SET list, so an update never changes a row's
        /// UUID. Every other column is overwritten with whatever the instance holds.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = $"UPDATE {OPERACION_ACTUAL} SET Dias = @Dias, TipoHoras = @TipoHoras, Procedencia = @Procedencia, HoraExtra = @HoraExtra, ImportePagado = @ImportePagado,  IdGuidNomina = @IdGuidNomina  WHERE  UUID = @UUID";

        /// <summary>
        /// Used directly by delete, findOne, update and findAllProcedencia. It is closed in the
        /// finally block of every method, even those that work on their own per-call connection.
        /// </summary>
        private System.Data.IDbConnection _Connection = null;
        private Configuracion _configuracion;
        /// <summary>
        /// The constructor always replaces this default. It is passed with _configuracion to
        /// DBConnection.GetConnection for each per-call connection.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public HorasExtraRepository(System.Data.IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here. A null configuracion fails with a
            // NullReferenceException when its Server is read below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once from the configured database manager name and reused by every later
            // call, so changing the configuration afterwards has no effect on this instance.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row and returns Dapper's affected-row count, normally 1. On any logged
        /// exception it returns 0. If the insert throws before Commit, the transaction is disposed
        /// uncommitted and nothing is kept.
        /// </summary>
        public int add(HorasExtra value)
        {
            int resultado = 0;

            try
            {
        
              // Each call gets its own connection, disposed by the using block, so the insert does
              // not depend on the open or closed state of _Connection.
              using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
              {
                  connection.Open();
                  using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                  {
                    // Dapper fills the parameters of SQL_INSERT from the HorasExtra properties of
                    // the same names, so renaming a property breaks the insert.
                    resultado = connection.Execute(SQL_INSERT, value, transaction);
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
                // Closes the injected connection, not the one created above, which its using block
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Asynchronous twin of add with the same return rules. Only opening the connection and
        /// executing the insert are awaited; BeginTransaction and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(HorasExtra value)
        {
            int resultado = 0;

            try
            {

                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }


            return resultado;
        }

        /// <summary>
        /// Deletes by UUID on the injected connection without a transaction, and Dapper opens a
        /// closed connection for the call. The string is bound as given, whereas findOne first
        /// passes it through ConvertToLower.UUID.
        /// </summary>
        public bool delete(string instance)
        {
            bool result = false;

            int exec = 0;

            try
            {
                exec = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });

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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Any count of at least 1 means success. Deleting 3 rows gives exec = 3 and true; no
            // match, or a caught exception, leaves exec at 0 and gives false.
            result = (exec >= 1);

            return result;
        }

        /// <summary>
        /// Empties the whole table in one committed transaction. An already empty table yields 0
        /// rows and therefore false, the same result as a failure.
        /// </summary>
        public bool deleteAll()
        {
            bool result = false;

            int exec = 0;

            try
            {

                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // No parameters are needed, so null is passed and the transaction still
                        // goes in third position.
                        exec = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            result = (exec >= 1);

            return result;
        }

        /// <summary>
        /// Timeouts, SQL exceptions and any other exception are logged here, and the method returns
        /// false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            bool result = false;

            int exec = 0;

            try
            {

                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Removes every row of that origin at once. For example, two matching rows
                        // give exec = 2 and the method returns true.
                        exec = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }

                }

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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // A procedencia with no rows returns false even though nothing failed.
            result = (exec >= 1);

            return result;
        }
 
        /// <summary>
        /// A row goes only when both UUID and Procedencia match. Timeouts, SQL and any other
        /// exceptions are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            bool result = false;

            int exec = 0;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID is bound as given, without ConvertToLower.UUID, so it must
                        // match the stored value exactly as the database compares it.
                        exec = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }

                }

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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            result = (exec >= 1);

            return result;
        }
 
        /// <summary>
        /// Returns every row, or null when an exception was logged. An empty table gives an empty
        /// sequence, not null.
        /// </summary>
        public IEnumerable<HorasExtra> findAll()
        {
            IEnumerable<HorasExtra> resultado = null;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper buffers rows by default, so the sequence is already filled when
                        // the using block disposes the connection.
                        resultado = connection.Query<HorasExtra>(SQL_SELECT_All, null, transaction);
                        transaction.Commit();
                    }

                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Unlike the other finders, this one works on the injected connection: it opens it
        /// explicitly and relies on the finally block to close it again. It returns null after a
        /// logged exception and an empty list when nothing matches.
        /// </summary>
        public IEnumerable<HorasExtra> findAllProcedencia(string procedencia)
        {
            IEnumerable<HorasExtra> resultado = null;

            try
            {
                _Connection.Open();
                using (System.Data.IDbTransaction transaction = _Connection.BeginTransaction())
                {
                    // ToList materialises the rows before the finally block closes the connection
                    // they were read from.
                    resultado = _Connection.Query<HorasExtra>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
                    transaction.Commit();
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Both identifiers go through ConvertToLower.UUID before binding, while procedencia is
        /// passed as given. The result is a list, possibly empty, and is null only after a logged
        /// timeout or SqlException. Any other exception is not caught here and reaches the caller
        /// after the finally block runs.
        /// </summary>
        public IEnumerable<HorasExtra> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<HorasExtra> resultado = null;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // UUIDRelacion is bound to the IdGuidNomina column, so it selects the
                        // owning payroll rather than the row itself.
                        resultado = connection.Query<HorasExtra>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidNomina = Common.src.Utilerias.ConvertToLower.UUID(UUIDRelacion), UUID = Common.src.Utilerias.ConvertToLower.UUID(UUID), Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }

                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Looks up one row by UUID on the injected connection, with no transaction, and returns
        /// the first match or null. Null also comes back after a logged exception, so callers
        /// cannot tell "not found" from a failure.
        /// </summary>
        public HorasExtra findOne(string UUIDs)
        {
            HorasExtra resultado = null;

            try
            {
                // FirstOrDefault keeps only the first row if more than one shares the UUID; the
                // rest are silently ignored.
                resultado = _Connection.Query<HorasExtra>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }, null).FirstOrDefault();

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

            return resultado;
        }
 
        /// <summary>
        /// Rewrites the row whose UUID equals instance.UUID on the injected connection, with no
        /// transaction. It returns true when at least one row changed, and false when no row has
        /// that UUID or an exception was logged.
        /// </summary>
        public bool update(HorasExtra instance)
        {
            bool result = false;

            int exec = 0;

            try
            {
                // The whole instance is the parameter object, so every property named in
                // SQL_UPDATE_SET_UUIDs, UUID included, must be readable on HorasExtra.
                exec = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);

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

            // Same rule as the deletes: for example, an update touching 1 row gives true, and a
            // missing UUID gives exec = 0 and false.
            result = (exec >= 1);

            return result;
        }

    }
}
