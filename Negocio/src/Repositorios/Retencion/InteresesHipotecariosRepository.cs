/*
 * Keeps the InteresHipotecario table in step with the mortgage interest data of withholding
 * certificates, using Dapper for fixed SQL strings and SqlKata for one origin-filtered listing.
 * Each public method opens its own connection from DBConnection.GetConnection, built from the
 * Configuracion and the engine parsed in the constructor. It wraps its single statement in a
 * transaction that it commits before the using blocks dispose the transaction and connection.
 * Errors are logged under the InteresHipotecario label and swallowed, leaving 0, false or null as
 * the result. The instance holds no state that changes between calls, so no call order is
 * required.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Retencion;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Dapper;
using SqlKata.Execution;

namespace AccesoDatos.src.Repositorios.Retencion
{
    /// <summary>
    /// The mortgage interest complement of withholding certificates, table InteresHipotecario
    /// (DataMigrations migration), one row per certificate UUID and origin (Procedencia).
    /// </summary>
    public class InteresesHipotecariosRepository : IInteresesHipotecariosRepository
    {
        /// <summary>
        /// Passed to each Messages helper so that log entries identify this table; it matches the
        /// table name used in the SQL below.
        /// </summary>
        private static string OPERACION_ACTUAL = "InteresHipotecario";

        private static string SQL_SELECT_All = "SELECT * FROM InteresHipotecario";
        /// <summary>
        /// A lookup by UUID alone can match one row per origin; findOne returns only the first.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM InteresHipotecario WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_UUID_PROCEDENCIA = "SELECT * FROM InteresHipotecario WHERE UUID = @UUID AND Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM InteresHipotecario WHERE Procedencia = @Procedencia";
        private static string SQL_DELETE_All = "DELETE FROM InteresHipotecario";
        private static string SQL_DELETE_WHERE_UUID = "DELETE FROM InteresHipotecario WHERE UUID = @UUID";
        private static string SQL_DELETE_WHERE_UUID_PROCEDENCIA = "DELETE FROM InteresHipotecario WHERE UUID = @UUID AND Procedencia = @Procedencia";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM InteresHipotecario WHERE Procedencia = @Procedencia";
        private static string SQL_INSERT = "INSERT INTO InteresHipotecario (Version,CreditoDeInstFinanc,SaldoInsoluto,PropDeducDelCredit,MontTotIntNominalesDev,MontTotIntNominalesDevYPag,MontTotIntRealPagDeduc,NumContrato,UUID,Procedencia) VALUES (@Version,@CreditoDeInstFinanc,@SaldoInsoluto,@PropDeducDelCredit,@MontTotIntNominalesDev,@MontTotIntNominalesDevYPag,@MontTotIntRealPagDeduc,@NumContrato,@UUID,@Procedencia)";
        /// <summary>
        /// Filters by UUID without Procedencia, so all origins' rows for that UUID receive the
        /// instance's values and end up with its Procedencia.
        /// </summary>
        private static string SQL_UPDATE_SET_UUID = "UPDATE InteresHipotecario SET Version = @Version, CreditoDeInstFinanc = @CreditoDeInstFinanc, SaldoInsoluto = @SaldoInsoluto, PropDeducDelCredit = @PropDeducDelCredit, MontTotIntNominalesDev = @MontTotIntNominalesDev, MontTotIntNominalesDevYPag = @MontTotIntNominalesDevYPag, MontTotIntRealPagDeduc = @MontTotIntRealPagDeduc, NumContrato = @NumContrato, Procedencia = @Procedencia WHERE UUID = @UUID";

        /// <summary>
        /// Stored from the constructor and closed in every finally block; the queries do not run on
        /// it but on a connection created for each call.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Sqlite is only the starting value. The constructor overwrites it, and the result then
        /// drives DBConnection.GetConnection and KataCompilerFactory.selectDB.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public InteresesHipotecariosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Guards the connection argument only. Reading configuracion.Server.GestorBd two lines
            // down throws NullReferenceException when configuracion is null.
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once per instance, so every method uses the engine named in the configuration
            // at construction time.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Writes one mortgage interest row and returns the affected count, 1 on success. A caught
        /// failure returns 0, and the caller receives no exception.
        /// </summary>
        public int add(InteresesHipotecario value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Properties of value feed the @names directly. The UUID is taken exactly
                        // as stored in value, whereas the lookups and deletes normalise theirs
                        // through ConvertToLower.UUID.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // Commit runs only after Execute returns; an exception skips it, and
                        // disposing the open transaction rolls the insert back.
                        transaction.Commit();
                    }
                }
                // Written only on the success path, after both using blocks have closed normally.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // SqlException belongs to the SQL Server client, so a failure raised by another
                // engine's provider skips this catch and is logged by the general Exception catch.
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
                // Executes whether the statement succeeded or not, so the close message appears
                // once per call.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Async form of add. It awaits the open and the insert but still begins and commits the
        /// transaction synchronously, and a failed insert makes the task complete with 0, not
        /// fault.
        /// </summary>
        public async Task<int> addAsync(InteresesHipotecario value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    // Only this open and the ExecuteAsync below are awaited; the BeginTransaction
                    // that follows blocks as in add.
                    using (DbTransaction transaction = connection.BeginTransaction())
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
        /// Deletes the UUID's rows across all origins. True means at least one row was removed, for
        /// instance 3 rows for a UUID held under three origins; false covers both no match and a
        /// logged error.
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
                        // Normalising through ConvertToLower.UUID here keeps deletes consistent
                        // with findOne and the UUID-and-origin methods, which normalise the same
                        // way.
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

            return resultado >= 1;
        }

        /// <summary>
        /// Clears the whole table. A table that was already empty returns false, indistinguishable
        /// from a caught failure.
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
                        // Null parameters are fine for a statement with no @names. Passing the
                        // transaction keeps the command enlisted, which providers such as
                        // SqlClient demand when a transaction is pending on the connection.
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
        /// Removes every row tagged with the given origin, across all UUIDs. The origin is bound
        /// exactly as passed.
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
                        // Unlike the UUID arguments elsewhere, procedencia is not normalised, so
                        // the caller's value must match the stored form.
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
        /// Narrowest delete: only rows matching both the normalised UUID and the origin go. True
        /// when one or more rows matched.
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
        /// Updates by instance.UUID and returns true when any row changed. A UUID with no row
        /// yields false and inserts nothing, so new rows need add.
        /// </summary>
        public bool update(InteresesHipotecario instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // instance supplies every parameter, its UUID unnormalised, for the
                        // UUID-only WHERE clause.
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
        /// Returns all rows as a list. Null signals a logged failure, while an empty table gives an
        /// empty list.
        /// </summary>
        public IEnumerable<InteresesHipotecario> findAll()
        {
            IEnumerable<InteresesHipotecario> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The list is complete before Commit and before the connection is
                        // disposed, so the caller can use it after the method returns.
                        resultado = connection.Query<InteresesHipotecario>(SQL_SELECT_All, null, transaction).ToList();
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
        /// Same rows as findAllProcedenciaFull, read with a fixed SQL string. An origin with no
        /// rows gives an empty list, and a failure gives null.
        /// </summary>
        public IEnumerable<InteresesHipotecario> findAllProcedencia(string procedencia)
        {
            IEnumerable<InteresesHipotecario> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<InteresesHipotecario>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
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
        /// Null when the UUID has no row or the read failed. With no ORDER BY, a UUID under several
        /// origins returns whichever row the engine yields first.
        /// </summary>
        public InteresesHipotecario findOne(string UUIDs)
        {
            InteresesHipotecario resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.QueryFirstOrDefault<InteresesHipotecario>(SQL_SELECT_WHERE_UUID, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction);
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

        /// <summary>
        /// Returns the row for the given UUID and origin, or null for no match or a logged error.
        /// </summary>
        public InteresesHipotecario findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            InteresesHipotecario resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both conditions are bound as parameters; only the UUID is normalised
                        // first.
                        resultado = connection.QueryFirstOrDefault<InteresesHipotecario>(SQL_SELECT_WHERE_UUID_PROCEDENCIA, new { UUID = ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction);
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

        /// <summary>
        /// Rows of one origin, built with SqlKata so the compiler matches the configured engine.
        /// parametrosBusquedaSQL and orderBy are not read, as in the other withholding complements.
        /// </summary>
        public IEnumerable<InteresesHipotecario> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<InteresesHipotecario> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The SqlKata compiler follows the configured engine so the emitted SQL fits
                    // it. The 30 is a command timeout in seconds.
                    QueryFactory queryFactory = new QueryFactory(connection: connection, compiler: KataCompilerFactory.selectDB(_TypeDB), timeout: 30);
                    // The self-alias lets the Where name the column as
                    // InteresHipotecario.Procedencia. The origin value reaches the database as a
                    // parameter.
                    var query = queryFactory.Query("InteresHipotecario as InteresHipotecario")
                        .Where(column: "InteresHipotecario.Procedencia", value: procedencia);

                    // Composing the query needed no open connection, but beginning the transaction
                    // below does, so the open comes here.
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Get runs the compiled SELECT inside the transaction and maps rows onto
                        // InteresesHipotecario by column name.
                        resultado = query.Get<InteresesHipotecario>(transaction).ToList();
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

            // Null only after a caught failure; an origin with no matching rows gives an empty
            // list instead.
            return resultado;
        }
    }
}
