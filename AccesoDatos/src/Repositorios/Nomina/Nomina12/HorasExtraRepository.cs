/*
 * Stores and reads overtime rows (day, hour type, hours, amount paid, Procedencia, percepción id,
 * UUID) in the V12HorasExtra table, using Dapper with fixed SQL strings and SqlKata for the one
 * joined, filtered search. Most methods open a fresh connection from DBConnection.GetConnection,
 * run one statement inside a transaction and dispose it. delete, findOne and update instead run
 * against the connection injected in the constructor. Every method catches errors and logs them
 * under the V12HorasExtra label. Callers see failure only as 0, false or null, except
 * findAnyByUUIRelacionAndUUIDAndProcedencia, which lets exceptions other than timeout and SQL
 * errors escape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Execution;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    public class HorasExtraRepository  : IHorasExtraRepository
    {
        /// <summary>
        /// Injected connection, used for queries only by delete, findOne and update. Every method
        /// except findAllProcedenciaFull still closes it in its finally block, even when the work
        /// ran on a separate connection.
        /// </summary>
        IDbConnection _Connection;


        Configuracion _configuracion;
        /// <summary>
        /// The Sqlite default is replaced in the constructor, so every query uses the engine named
        /// in the configuration. That choice decides which connection GetConnection builds and
        /// which SqlKata compiler is used.
        /// </summary>
        TypeDB _TypeDB = TypeDB.Sqlite;
        public HorasExtraRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuracion fails one line later with a
            // NullReferenceException when GestorBd is read.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            this._Connection = Connection;
            this._configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        /// <summary>
        /// Label passed to every log message so entries can be traced to this table.
        /// </summary>
        static string OPERACION_ACTUAL = "V12HorasExtra";
        #region Queries
        private static string SQL_SELECT_All = "SELECT * FROM V12HorasExtra";
        private static string SQL_SELECT_WHERE_UUIDs = $"SELECT * FROM V12HorasExtra WHERE UUID = @UUID";
        /// <summary>
        /// Matches on all three columns at once, so a row must share the percepción id, the UUID
        /// and the Procedencia to be returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = $"SELECT *" +
            $" FROM V12HorasExtra " +
            $" WHERE IdGuidPercepcion = @IdGuidPercepcion " +
            $" and  UUID = @UUID " +
            $" and  Procedencia = @Procedencia";

        private static string SQL_DELETE_All = $"DELETE FROM V12HorasExtra";
        private static string SQL_DELETE_WHERE = $"DELETE FROM V12HorasExtra WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = $"DELETE FROM V12HorasExtra WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = $"DELETE FROM V12HorasExtra WHERE  Procedencia = @Procedencia ";
        /// <summary>
        /// Dapper fills each @ parameter from the HorasExtra property of the same name, so the
        /// caller must set UUID before inserting.
        /// </summary>
        private static string SQL_INSERT = $"INSERT INTO V12HorasExtra " +
                "(Dia,TipoHora,HoraExtra,ImportePagado,Procedencia, " +
                "IdGuidPercepcion,UUID) VALUES " +
                "(@Dia,@TipoHora,@HoraExtra,@ImportePagado,@Procedencia," +
                " @IdGuidPercepcion,@UUID); ";
        /// <summary>
        /// The row is located by UUID, which is never changed; every other column is overwritten,
        /// including with null when the instance property is null.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = $"UPDATE V12HorasExtra " +
                $"SET " +
                $"Dia = @Dia, " +
                $"TipoHora = @TipoHora, " +
                $" HoraExtra = @HoraExtra, " +
                $" ImportePagado = @ImportePagado, " +
                $" Procedencia = @Procedencia, " +
                $" IdGuidPercepcion = @IdGuidPercepcion " +
                $"  WHERE " +
                $" UUID = @UUID";


        #endregion
        #region ICRUD
        public int add(HorasExtra value)
        {
            // Stays 0 when anything throws, so a caller cannot tell a failed insert from one that
            // affected no rows.
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion,_TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Returns the affected-row count, which is 1 for a single successful
                        // insert.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // If Execute throws, Commit is never reached and disposing the transaction
                        // rolls the insert back.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        public async Task<int> addAsync(HorasExtra value)
        {
            // Same flow as add; only the open and the insert are awaited, while BeginTransaction
            // and Commit run synchronously.
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        public bool delete(string instance)
        {

            int deleteRow = 0;
            try
            {
                // Runs without an explicit Open or a transaction; Dapper opens the closed injected
                // connection for the call. The UUID is bound exactly as given, with no
                // ConvertToLower step.
                deleteRow = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));

            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // True only when at least one row was removed; a missing UUID and a logged error both
            // give false.
            return deleteRow >= 1;
        }
        public bool deleteAll()
        {

            int deleteRow = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The named transaction argument is needed because no parameter object
                        // precedes it.
                        deleteRow = connection.Execute(SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));

            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Example: on an already empty table the delete succeeds with 0 rows, so the method
            // returns false.
            return deleteRow >= 1;
        }
        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {

            int deleteRow = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row with that Procedencia regardless of UUID.
                        deleteRow = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return deleteRow >= 1;
        }

        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {

            int deleteRow = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both conditions must hold, so rows with the same UUID but a different
                        // Procedencia are kept.
                        deleteRow = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new
                        {
                            UUID = instance,
                            Procedencia = procedencia
                        }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return deleteRow >= 1;
        }

        public IEnumerable<HorasExtra> findAll()
        {

            // Stays null on error; a successful query on an empty table returns an empty list
            // instead, so callers can tell the two cases apart.
            IEnumerable<HorasExtra> finAllResult = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows before the connection is disposed, so the result
                        // is still usable after the using block ends.
                        finAllResult = connection.Query<HorasExtra>(SQL_SELECT_All, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return finAllResult;
        }

        /// <summary>
        /// JoinUtil receives the orderBy argument.
        /// </summary>
        public IEnumerable<HorasExtra> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = Constantes.ASC)
        {
            IEnumerable<HorasExtra> retencionOBJ = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler chosen from _TypeDB makes SqlKata emit SQL in the dialect of
                    // the configured engine.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    // The alias keeps column references such as V12HorasExtra.Procedencia valid
                    // once JoinUtil adds joined tables.
                    var query = db.Query("V12HorasExtra as V12HorasExtra");
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "V12HorasExtra", orderBy);
                    // The Procedencia filter is added after the join, so it narrows the joined
                    // result rather than the join input.
                    query = query.Where("V12HorasExtra.Procedencia", procedencia);
                    // Opening here, after the query is built, keeps the connection closed until
                    // the SQL actually runs.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction is never committed; disposing it at the end of the using
                        // block ends it, which leaves a read unaffected.
                        retencionOBJ = query.Get<HorasExtra>(transaction);
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                // Only logs; this method never touches the injected connection, and the local one
                // is disposed by its using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return retencionOBJ;

        }


        public IEnumerable<HorasExtra> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<HorasExtra> findAnyByUUIDAndUUIDRelacionResult = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUIDRelacion argument is matched against the IdGuidPercepcion
                        // column. Both ids pass through ConvertToLower.UUID, while procedencia is
                        // bound unchanged.
                        findAnyByUUIDAndUUIDRelacionResult = connection.Query<HorasExtra>(SQL_SELECT_WHERE_UUIDRelacion, new
                        {
                            IdGuidPercepcion = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia = procedencia
                        }, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return findAnyByUUIDAndUUIDRelacionResult;
        }

        public HorasExtra findOne(string UUIDs)
        {

            HorasExtra finOneResult = null;
            try
            {
                // Uses the injected connection and opens it explicitly, unlike delete and update,
                // which leave opening to Dapper.
                _Connection.Open();
                // FirstOrDefault yields null when no row matches. When several rows share the
                // UUID, only the first one returned by the database is kept.
                finOneResult = _Connection.Query<HorasExtra>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return finOneResult;
        }

        public bool update(HorasExtra instance)
        {
            int resul = 0;
            try
            {
                // Runs on the injected connection with no transaction; the instance's UUID selects
                // the row to change.
                resul = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exe)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (SqlException exe)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exe, OPERACION_ACTUAL));
            }
            catch (Exception exe)
            {
                LoggerService.LogError(Messages.EXCEPTION(exe, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // Example: an instance whose UUID matches no row updates 0 rows and returns false, the
            // same result as a logged error.
            return resul >= 1;
        }
        #endregion**
    }
}
