/*
 * Stores and reads TotalesRetencion rows through Dapper and, for one query, SqlKata, with the
 * database engine chosen once in the constructor from the configured GestorBd. Most methods open a
 * new connection from DBConnection.GetConnection on each call and run one SQL text from the static
 * fields, usually inside a transaction that they commit. The delete method instead uses the
 * connection injected at construction. Each method catches its own exceptions and logs them
 * without rethrowing, so a return of 0, false or null can mean an error as well as an empty
 * result.
 */
#region

using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.Utilerias;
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
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace AccesoDatos.src.Repositorios.Retencion
{
    /// <summary>
    /// Holds one injected connection and the configuration needed to open new connections per call,
    /// so instances share no open connection across most methods.
    /// </summary>
    public class TotalesRetencionRepository : ITotalesRetencionRepository
    {
        // Variables estaticas

        private static string OPERACION_ACTUAL = "TotalesRetencion";

        /// <summary>
        /// Selects every column, and Dapper maps the columns onto TotalesRetencion properties by
        /// name.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT " +

            " *" +

            " FROM TotalesRetencion " +

            " WHERE Procedencia = @Procedencia";

        /// <summary>
        /// Each @ parameter is filled by Dapper from the TotalesRetencion property of the same
        /// name, so renaming a property breaks the insert.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO TotalesRetencion " +
            " (IdGuidTotalesRetencion,MontoTotOperacion,MontoTotGrav,MontoTotExent,MontoTotRet,UtilidadBimestral," +
            "ISRCorrespondiente,UUID,Procedencia)" +
            "values" +
            "(@IdGuidTotalesRetencion,@MontoTotOperacion,@MontoTotGrav,@MontoTotExent,@MontoTotRet,@UtilidadBimestral," +
            "@ISRCorrespondiente,@UUID,@Procedencia); ";

        /// <summary>
        /// The row is matched by UUID, and every listed column is overwritten, Procedencia
        /// included. IdGuidTotalesRetencion and UUID are left as they are.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE TotalesRetencion " +

            " SET MontoTotOperacion= @MontoTotOperacion, MontoTotGrav = @MontoTotGrav, MontoTotExent = @MontoTotExent, MontoTotRet = @MontoTotRet, UtilidadBimestral = @UtilidadBimestral, ISRCorrespondiente = @ISRCorrespondiente, Procedencia = @Procedencia" +

            " WHERE  UUID = @UUID";

        private static string SQL_DELETE_WHERE = "DELETE FROM TotalesRetencion " +

            " WHERE UUID = @UUID ";

        /// <summary>
        /// Has no WHERE clause, so it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM TotalesRetencion";


        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM TotalesRetencion" +

            " WHERE" +

            " Procedencia = @Procedencia ";

        private static string SQL_SELECT_All = "Select * From TotalesRetencion";

        /// <summary>
        /// Matches the stored UUID exactly. The find methods pass the UUID through
        /// ConvertToLower.UUID before binding it.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * " +

                                                              "FROM TotalesRetencion " +

                                                              "WHERE UUID = @UUID";

        //dependencias del repositorio
        private readonly IDbConnection _Connection;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Parsed once from configuracion.Server.GestorBd. It picks both the connection kind and
        /// the SqlKata compiler for every later call.
        /// </summary>
        readonly TypeDB _TypeDB;

        /// <summary>
        /// Only the connection is checked for null. A null configuracion fails with a
        /// NullReferenceException when Server is read below.
        /// </summary>
        public TotalesRetencionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)

                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

      

      


        /// <summary>
        /// Returns the affected-row count from Dapper: 1 after a successful insert, 0 when an
        /// exception was logged.
        /// </summary>
        public int add(TotalesRetencion value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    // The insert runs in its own transaction, which is committed before the
                    // connection is disposed by the using block.
                    using (var transaction = connection.BeginTransaction())
                    {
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

        /// <summary>
        /// Async form of add with the same SQL and return values. The open and the execute are
        /// awaited, while the commit stays synchronous.
        /// </summary>
        public async Task<int> addAsync(TotalesRetencion value)
        {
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
        /// Opens the injected _Connection rather than a new one, so it relies on that connection
        /// being closed when the call starts. The finally block closes it again.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;

            try
            {
                _Connection.Open();
                // Binds instance exactly as given, with no ConvertToLower.UUID step, so the UUID
                // must already match the stored text.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });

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

            // Any positive count counts as success. For example, two rows sharing one UUID give 2,
            // which returns true, and no match gives 0, which returns false.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row in one committed transaction. It returns false both for an empty table
        /// and for a logged error.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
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

            return resultado >= 1;
        }

        /// <summary>
        /// Deletes all rows whose Procedencia equals the argument and returns true when at least
        /// one row went.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The anonymous object's Procedencia property binds to @Procedencia in the
                        // SQL text.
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
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Timeout, SQL and any other errors are caught here and logged.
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
        /// Returns an empty list when the table has no rows, but null when an exception was logged,
        /// so callers must check for null.
        /// </summary>
        public IEnumerable<TotalesRetencion> findAll()
        {
            IEnumerable<TotalesRetencion> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materialises the rows before the transaction commits and the
                        // connection is disposed.
                        resultado = connection.Query<TotalesRetencion>(SQL_SELECT_All, null, transaction).ToList();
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
        /// Same flow as findAll, limited by Procedencia. It gives an empty list when nothing
        /// matches and null on a logged error.
        /// </summary>
        public IEnumerable<TotalesRetencion> findAllProcedencia(string procedencia)
        {
            IEnumerable<TotalesRetencion> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<TotalesRetencion>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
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
        /// Builds the query with SqlKata instead of a fixed SQL string. Only procedencia shapes the
        /// query.
        /// </summary>
        public IEnumerable<TotalesRetencion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<TotalesRetencion> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler comes from the same _TypeDB as the connection, so the generated
                    // SQL suits the configured engine.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));

                    // The table is aliased to its own name, so the Where clause can name the
                    // column with a table prefix.
                    var query = db.Query("TotalesRetencion as TotalesRetencion")
                                .Where("TotalesRetencion.Procedencia", procedencia);

                    // The query is only composed above, and nothing reaches the database until Get
                    // runs on the opened connection.
                    connection.Open();

                    using (var transaccion = connection.BeginTransaction())
                    {
                        // Get runs the compiled query within the open transaction, which the using
                        // block then disposes.
                        resultado = query.Get<TotalesRetencion>(transaccion, 100000000);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Looks a row up by UUID. It returns the first match, or null when none exists or an
        /// exception was logged.
        /// </summary>
        public TotalesRetencion findOne(string UUIDs)
        {
            TotalesRetencion resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID is passed through ConvertToLower.UUID before binding, and
                        // FirstOrDefault keeps only the first row returned.
                        resultado = connection.Query<TotalesRetencion>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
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
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public TotalesRetencion findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            TotalesRetencion resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL filters by UUID only; Procedencia is compared afterwards in memory with
                    // ordinal string equality. For example, rows for UUID u with Procedencia "A"
                    // and "B", asked for "B", return the second row.
                    resultado = connection.Query<TotalesRetencion>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) })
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
        /// Overwrites the row of the instance's UUID; true when a row changed, false when none did
        /// or an error was logged.
        /// </summary>
        public bool update(TotalesRetencion instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Dapper takes @UUID and the other values from the instance's properties. The
                    // UUID is bound without the ConvertToLower.UUID step that the find methods
                    // apply.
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
                    // The combined text becomes "DELETE FROM TotalesRetencion WHERE UUID = @UUID
                    // AND Procedencia = @Procedencia", with the UUID passed through
                    // ConvertToLower.UUID first.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
