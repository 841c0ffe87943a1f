/*
 * Stores, reads, updates and deletes rows of the Arrendamientoenfideicomiso table, which holds
 * ArrendamientoEnFideicomiso records keyed by UUID and grouped by a Procedencia value. All SQL
 * text is built once in static strings from the table name. Most methods open a fresh connection
 * from DBConnection.GetConnection, using the configuration and database type chosen in the
 * constructor, run one Dapper or SqlKata statement and dispose that connection; delete instead
 * uses the connection handed to the constructor. Errors are logged rather than thrown, so callers
 * receive null, 0 or false in place of an exception and must check for those values.
 */
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using System;
using System.Collections.Generic;
using System.Linq;
using AccesoDatos.src.Contratos.Retencion;
using SqlKata.Execution;
using AccesoDatos.Utilerias;
using System.Threading.Tasks;
using System.Data;
using SqlKata;
using Common.src.Utilerias;
using Common.DataBases;
using Dapper;

namespace AccesoDatos.src.Repositorios.Retencion
{
    public class ArrendamientoEnFideicomisoRepository : IArrendamientoEnFideicomisoRepository
    {
        /// <summary>
        /// Serves both as the table name spliced into every SQL string below and as the label
        /// passed to the log messages. Static initializers run in textual order, so it must stay
        /// declared before the strings that concatenate it; placed after them it would still be
        /// null and they would be built without a table name.
        /// </summary>
        private static string OPERACION_ACTUAL = @"Arrendamientoenfideicomiso";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT  *  FROM " + OPERACION_ACTUAL + "  WHERE Procedencia = @Procedencia";
        private static string SQL_INSERT = @"INSERT INTO " + OPERACION_ACTUAL + @" (Version," +
                      "PagProvEfecPorFiduc" +
            ",RendimFideicom" +
            ",DeduccCorresp" +
            ",MontTotRet" +
            ",MontResFiscDistFibras" +
            ",MontOtrosConceptDistr" +
            ",DescrMontOtrosConceptDistr" +
            ",UUID,Procedencia)" +
            "values(@Version,@PagProvEfecPorFiduc,@RendimFideicom" +
            ",@DeduccCorresp,@MontTotRet,@MontResFiscDistFibras,@MontOtrosConceptDistr,@DescrMontOtrosConceptDistr,@UUID,@Procedencia); ";

        /// <summary>
        /// UUID is used only to select the row; every other column, including Version and
        /// Procedencia, is overwritten with the instance's values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = @"UPDATE " + OPERACION_ACTUAL + @" SET PagProvEfecPorFiduc= @PagProvEfecPorFiduc, " +
            "RendimFideicom = @RendimFideicom, " +
            "DeduccCorresp = @DeduccCorresp, " +
            "MontTotRet= @MontTotRet, " +
            "MontResFiscDistFibras= @MontResFiscDistFibras, " +
            "MontOtrosConceptDistr= @MontOtrosConceptDistr, " +
            "DescrMontOtrosConceptDistr= @DescrMontOtrosConceptDistr, " +
            "Version = @Version, Procedencia = @Procedencia WHERE  UUID = @UUID";

        private static string SQL_DELETE_WHERE = @"DELETE FROM " + OPERACION_ACTUAL + " WHERE UUID = @UUID ";

        /// <summary>
        /// Has no WHERE clause, so it removes every row of the table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM " + OPERACION_ACTUAL;

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM " + OPERACION_ACTUAL + " WHERE  Procedencia = @Procedencia ";

        private static string SQL_SELECT_All = "Select * From "+ OPERACION_ACTUAL;

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM " + OPERACION_ACTUAL + " WHERE UUID = @UUID";
        /// <summary>
        /// Connection supplied by the caller. delete opens and uses it, and several other methods
        /// call Close on it in their finally blocks while doing their own work on separate
        /// connections.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer and is replaced in the constructor from the configuration's GestorBd
        /// value; it chooses both the kind of connection created and the SqlKata compiler.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        public ArrendamientoEnFideicomisoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion fails on the next lines
            // with a NullReferenceException when configuracion.Server is read.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        public IEnumerable<ArrendamientoEnFideicomiso> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            // Stays null when any exception is logged, so a null result means an error, while an
            // empty sequence means no rows matched.
            IEnumerable<ArrendamientoEnFideicomiso> resultado = null;
            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The third argument is the factory's command timeout of 30 seconds; the
                    // compiler is picked from _TypeDB so the generated SQL matches the configured
                    // database.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    var query = db.Query("ArrendamientoEnFideicomiso as ArrendamientoEnFideicomiso")
                      .Where("ArrendamientoEnFideicomiso" + ".Procedencia", procedencia);

                    connection.Open();
                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The second argument is the timeout passed to this call. The read runs
                        // inside the transaction, which is disposed without a commit; nothing is
                        // written, so there is nothing to roll back.
                        resultado = query.Get<ArrendamientoEnFideicomiso>(transaction, 100000000);
                    }
                }
            
                // Reached only when the query succeeded; on failure only the error log below is
                // written.
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;

        }

        public bool deleteWhereProcedencia(string procedencia)
        {
            // Timeouts, SqlException and any other error are logged, and the method returns
            // false.
            int valor = 0;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();

                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // valor is the number of rows removed, so three rows with that Procedencia
                        // give 3 and a true result, while none give 0 and false.
                        valor = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA,
                        new { Procedencia = procedencia }, transaction);

                        // Disposing a transaction that was not committed rolls it back, so without
                        // this call the delete would be undone.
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
            return (valor >= 1 ? true : false);
        }

        public int add(ArrendamientoEnFideicomiso value)
        {
            // Holds the affected-row count from Execute: 1 after a successful single insert, and 0
            // when an exception was logged.
            int resultado = 0;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The entity itself is the parameter object, so its properties supply
                        // every @ value in SQL_INSERT.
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        public IEnumerable<ArrendamientoEnFideicomiso> findAll()
        {
            // Stays null when an exception is logged, which callers must treat differently from an
            // empty list.
            IEnumerable<ArrendamientoEnFideicomiso> resultado = null;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows while the connection is still open, so the result
                        // can still be enumerated after the using block disposes it.
                        resultado = connection.Query<ArrendamientoEnFideicomiso>(SQL_SELECT_All, null, transaction).ToList();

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

        public ArrendamientoEnFideicomiso findOne(string UUIDs)
        {
            // Remains null both when no row has the UUID and when an error was logged.
            ArrendamientoEnFideicomiso resultado = null;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<ArrendamientoEnFideicomiso>(SQL_SELECT_WHERE_UUIDs,
                            new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();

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
        /// Works on the injected _Connection instead of creating one, and runs without a
        /// transaction, so the delete takes effect as soon as Execute returns.
        /// </summary>
        public bool delete(string instance)
        {
            int valor = 0;

            try
            {
                // Opening a connection that is already open throws InvalidOperationException; the
                // general catch below logs it and the method returns false.
                _Connection.Open();
                valor = _Connection.Execute(SQL_DELETE_WHERE,
                    new { UUID = instance });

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
            return (valor >= 1 ? true : false);
        }

        /// <summary>
        /// Returns false not only after a logged error but also when the table was already empty,
        /// because then zero rows are affected.
        /// </summary>
        public bool deleteAll()
        {
            int valor = 0;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (System.Data.Common.DbTransaction transaction = connection.BeginTransaction())
                    {
                        valor = connection.Execute(SQL_DELETE_All, null, transaction);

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
            return (valor >= 1 ? true : false);
        }

        /// <summary>
        /// Behaves like add, but awaits opening the connection and executing the insert;
        /// BeginTransaction and Commit still run synchronously.
        /// </summary>
        public async Task<int> addAsync(ArrendamientoEnFideicomiso value)
        {
            int resultado = 0;

            try
            {
                using (System.Data.Common.DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // OpenAsync must finish before BeginTransaction, which requires an open
                    // connection.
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
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public ArrendamientoEnFideicomiso findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            ArrendamientoEnFideicomiso resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // UUID is filtered in SQL and Procedencia in memory with ordinal,
                    // case-sensitive string equality. For example, with two rows sharing a UUID
                    // whose Procedencia values are "A" and "B", asking for "B" skips the first and
                    // returns the second. No transaction is used.
                    resultado = connection.Query<ArrendamientoEnFideicomiso>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) })
                        .FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ArrendamientoEnFideicomiso> findAllProcedencia(string procedencia)
        {
            IEnumerable<ArrendamientoEnFideicomiso> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // ToList reads all matching rows before the connection is disposed; with no
                    // matches the result is an empty list, not null.
                    resultado = connection.Query<ArrendamientoEnFideicomiso>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Overwrites the row of the instance's UUID; true when a row changed, false when none did
        /// or an error was logged.
        /// </summary>
        public bool update(ArrendamientoEnFideicomiso instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The instance's properties supply every @ value, including UUID, which is
                    // bound as given without ConvertToLower.UUID. Execute runs without a
                    // transaction, and the row count it returns decides the result below.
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
                    // Concatenation yields "... WHERE UUID = @UUID AND Procedencia =
                    // @Procedencia", which depends on the trailing space in SQL_DELETE_WHERE. The
                    // UUID is normalized through ConvertToLower.UUID as findOne does, so both
                    // methods match the same stored value.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // A count of 2 or more, from duplicate rows sharing the UUID and Procedencia, still
            // yields true.
            return resultado >= 1;
        }
    }
}
