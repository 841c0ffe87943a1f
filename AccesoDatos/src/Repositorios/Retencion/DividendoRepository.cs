/*
 * Reads and writes rows of the Dividendos table as Dividendo entities, with Dapper for fixed SQL
 * and SqlKata for one built query. The constructor keeps the injected connection and the
 * configuration, and derives the database kind from configuracion.Server.GestorBd. Most methods
 * then open their own connection through DBConnection.GetConnection with that configuration and
 * kind, while delete works on the injected connection. Every data method catches and logs its
 * exceptions instead of throwing them, so a failure reaches the caller only as 0, false or null.
 * Rows are matched by UUID, by Procedencia or by both; findOne and the two UUID-and-Procedencia
 * methods lowercase the UUID before querying.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos.Retencion;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Dapper;
using SqlKata.Execution;
using static AccesoDatos.Utilerias.Messages;

namespace AccesoDatos.src.Repositorios.Retencion
{
    public partial class DividendoRepository : IDividendoRepository
    {
        #region CAMPOS
        /// <summary>
        /// Injected connection. Only delete opens it and runs a command on it, though several
        /// finally blocks also close it.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Operation name passed to every log message helper, so each log line names this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "Dividendos";
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as Sqlite, but the constructor always replaces it with the parsed GestorBd value;
        /// it picks both the connection kind and the SqlKata compiler.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /**
         * Table Campos
         * 
         * Version,
	     * CveTipDivOUtil,  
	     * MontISRAcredRetMexico,
	     * MontISRAcredRetExtranjero,
	     * MontRetExtDivExt,
	     * TipoSocDistrDiv,
	     * MontISRAcredNal,
	     * MontDivAcumNal,
	     * MontDivAcumExt,
	     * ProporcionRem,
	     * UUID,
         * Procedencia
        * */

        #region SQLS_STATEMENTS

        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT  *  FROM Dividendos  WHERE Procedencia = @Procedencia";


        /// <summary>
        /// Parameter names match Dividendo property names, which Dapper binds from the object
        /// passed to Execute; adding a column means changing the column list, the values list and
        /// the property together.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO Dividendos (Version,CveTipDivOUtil,MontISRAcredRetMexico,MontISRAcredRetExtranjero,MontRetExtDivExt,TipoSocDistrDiv,MontISRAcredNal,MontDivAcumNal,MontDivAcumExt,ProporcionRem,UUID,Procedencia)" +
                                            "values(@Version,@CveTipDivOUtil,@MontISRAcredRetMexico,@MontISRAcredRetExtranjero,@MontRetExtDivExt,@TipoSocDistrDiv,@MontISRAcredNal,@MontDivAcumNal,@MontDivAcumExt,@ProporcionRem,@UUID,@Procedencia); ";

        /// <summary>
        /// Every column except Version and UUID is overwritten. Version keeps its stored value, and
        /// UUID only selects the row.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE Dividendos SET "
                                                                                          + "CveTipDivOUtil= @CveTipDivOUtil, "
                                                                                          + "MontISRAcredRetMexico = @MontISRAcredRetMexico, "
                                                                                          + "MontISRAcredRetExtranjero = @MontISRAcredRetExtranjero, "
                                                                                          + "MontRetExtDivExt= @MontRetExtDivExt, "
                                                                                          + "TipoSocDistrDiv = @TipoSocDistrDiv, "
                                                                                          + "MontISRAcredNal = @MontISRAcredNal, "
                                                                                          + "MontDivAcumNal= @MontDivAcumNal, "
                                                                                          + "MontDivAcumExt = @MontDivAcumExt, "
                                                                                          + "ProporcionRem = @ProporcionRem, "
                                                                                          + "Procedencia = @Procedencia WHERE  "
                                                                                          + "UUID = @UUID";


        /// <summary>
        /// The trailing space matters, because deleteWhereUUIDAndProcedencia appends its extra
        /// condition directly to this text.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM Dividendos WHERE UUID = @UUID ";

        /// <summary>
        /// No WHERE clause, so it removes every row of the table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM Dividendos";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Dividendos"
            + " WHERE " + " Procedencia = @Procedencia ";

        private static string SQL_SELECT_All = "Select * From Dividendos";

        /// <summary>
        /// Shared by findOne and findAnByUUIDAndProcedencia, which both lowercase the UUID first.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Dividendos WHERE UUID = @UUID";
        #endregion
        #endregion CONSTRUCTORES
        /// <summary>
        /// Only Connection is checked for null. A null configuracion fails as soon as its Server is
        /// read.
        /// </summary>
        public DividendoRepository(IDbConnection Connection , Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required"); ;

            this._Connection = Connection;
            this._configuracion = configuracion;
            // The database kind is parsed once here; later changes to GestorBd do not reach
            // _TypeDB.
            this._TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #region INSERCION DE DATOS
        /// <summary>
        /// Inserts one row on its own connection and transaction and returns Dapper's affected-row
        /// count, normally 1. Any exception is logged and 0 is returned, so callers detect a failed
        /// insert only through the result.
        /// </summary>
        public int add(Dividendo value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped, and disposing the transaction rolls
                    // the insert back before the catch runs.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, commandType: CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Logged only after Commit; a failure jumps to a catch and skips this success
                // message.
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                // Exception must stay the last clause. Placed earlier, it would make the narrower
                // catches after it unreachable, and the compiler would reject them.
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {               
                // The using block has already disposed the connection, so this step only logs.
                LoggerService.LogDebug(CONEXION_CLOSE());
            }
            return resultado;
        }
        /// <summary>
        /// Async form of add, with the same insert, transaction and result. Only the open and the
        /// execute are awaited; BeginTransaction and Commit run synchronously.
        /// </summary>
        public async Task<int> addAsync(Dividendo value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, commandType: CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {
                // Closes the injected connection. The connection this method used was already
                // disposed by its using.
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE());
            }
            return resultado;
        }
        #endregion INSERCION DE DATOS
        #region ELIMINACION DE DATOS
        /// <summary>
        /// Unlike the other methods, this runs on the injected connection with no transaction. It
        /// also passes UUIDs as given, whereas findOne lowercases the value first.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                _Connection.Open();
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs }, commandType: CommandType.Text);
                LoggerService.LogDebug(DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE());
            }

            // Several rows sharing the UUID still give true. Zero rows or a logged error give
            // false.
            return resultado >= 1;
        }

        /// <summary>
        /// Clears the table in one committed statement. An already empty table returns false, the
        /// same as a failure, so the result cannot tell the two apart.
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
                        resultado = connection.Execute(SQL_DELETE_All, commandType: CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE());
            }

            return resultado >= 1;
        }
        /// <summary>
        /// As in the sibling methods, timeouts, SqlException and any other exception are logged,
        /// and the method returns false.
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
                        // Procedencia is passed as given, and every row holding that value is
                        // removed by one committed statement.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, commandType: CommandType.Text, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE());
            }

            return resultado >= 1;
        }


        #endregion ELIMINACION DE DATOS
        #region BUSQUEDA DE DATOS
        /// <summary>
        /// Returns every row as a list. An empty table gives an empty list, while a logged error
        /// leaves the result null, so callers must handle both.
        /// </summary>
        public IEnumerable<Dividendo> findAll()
        {
            IEnumerable<Dividendo> Dividendos = default;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // buffered: true reads every row before Commit and before the connection
                        // is disposed, so the returned list does not depend on the closed
                        // connection.
                        Dividendos = connection.Query<Dividendo>(SQL_SELECT_All, commandType: CommandType.Text, buffered: true, transaction: transaction).ToList();
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE());
            }
            return Dividendos;
        }
        /// <summary>
        /// Same as findAll but restricted to one Procedencia value, with the same empty-list versus
        /// null results. It logs the same SELECT_ALL message.
        /// </summary>
        public IEnumerable<Dividendo> findAllProcedencia(string procedencia)
        {
            IEnumerable<Dividendo> Dividendos = default;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Rows whose Procedencia differs only in letter case are kept or dropped
                        // according to the database's own string comparison.
                        Dividendos = connection.Query<Dividendo>(SQL_SELECT_WHERE_PROCEDENCIA, new {Procedencia = procedencia},commandType: CommandType.Text, buffered: true, transaction: transaction).ToList();
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE());
            }
            return Dividendos;
        }     
        /// <summary>
        /// Returns the first row for the lowercased UUID. The result is null both when nothing
        /// matches and when an error was logged. If two rows share the UUID, only the first one the
        /// database returns is kept.
        /// </summary>
        public Dividendo findOne(string UUIDs)
        {
            Dividendo d = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Lowercasing here lets mixed-case input find rows whose stored UUID is
                        // lowercase.
                        d = connection.Query<Dividendo>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, commandType: CommandType.Text, buffered: true, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                    
                }
                LoggerService.LogDebug(FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return d;
        }
        /// <summary>
        /// Builds the Procedencia filter with SqlKata instead of a fixed SQL string. The compiler
        /// is chosen from _TypeDB so the generated SQL fits the configured database. Returns null
        /// when an error was logged.
        /// </summary>
        public IEnumerable<Dividendo> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Dividendo> Dividendos = default;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    // The factory is bound to the connection before it is opened. Building the
                    // query sends nothing; the statement runs only at Get.
                    QueryFactory queryFactory = new QueryFactory(connection: connection, compiler: KataCompilerFactory.selectDB(_TypeDB), timeout: 30);


                    // The alias keeps the qualified column name Dividendos.Procedencia valid in
                    // the generated WHERE clause.
                    var query = queryFactory.Query("Dividendos as Dividendos")
                        .Where(column: "Dividendos.Procedencia", value: procedencia);                      

                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Get runs the read under the transaction. Because nothing is written, the
                        // transaction is disposed without a Commit.
                        Dividendos = query.Get<Dividendo>(transaction, timeout: 100000000);
                    }
                }
                LoggerService.LogDebug(SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }

            #region catch exception          
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                LoggerService.LogError(SQL_EXCEPTION(sqlException, OPERACION_ACTUAL));
            }
            catch (Exception exception)
            {
                LoggerService.LogError(EXCEPTION(exception, OPERACION_ACTUAL));
            }
            #endregion
            finally
            {              
                LoggerService.LogDebug(CONEXION_CLOSE());
            }
            return Dividendos;
        }




        #endregion BUSQUEDA DE DATOS

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public Dividendo findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            Dividendo resultado = null;
            try
            {
                // This method and the two below use no transaction, catch only Exception, and log
                // no success message.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Only the UUID is filtered in SQL. Every row with that UUID is fetched, and
                    // Procedencia is matched in memory with an exact, case-sensitive comparison.
                    // For rows with Procedencia "A" and "B", asking for "b" returns null.
                    resultado = connection.Query<Dividendo>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) })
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
        public bool update(Dividendo instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Dapper binds every property of instance, including UUID as given. Unlike
                    // findOne, the UUID is not lowercased here.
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
                    // Thanks to the trailing space in SQL_DELETE_WHERE, the statement becomes
                    // "DELETE FROM Dividendos WHERE UUID = @UUID AND Procedencia = @Procedencia",
                    // so rows with the same UUID but another Procedencia are kept.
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
