namespace AccesoDatos.src.Repositorios.Retencion
{
    using AccesoDatos.src.Contratos.Retencion;
    using AccesoDatos.Utilerias;
    using Common.Enum;
    using Common.Loggin;
    using Common.src.Contratos.CRUD;
    using Common.src.Contractos.CRUD.Add;
    using Common.src.Contratos.CRUD.Find;
    using Common.src.DataBase.SqlKataUtil;
    using Common.src.Entidades.Retenciones;
    using Common.src.Enum;
    using Common.src.Model.Configuraciones;
    using Common.src.Model.Parametros;
    using Common.src.Utilerias;
    using Dapper;
    using SqlKata.Execution;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading.Tasks;
    using static AccesoDatos.Utilerias.Messages;
    using static Common.DataBases.DBConnection;

    /// <summary>
    /// Detalle Reporetorio: Dapper
    /// implementacion de la interfaz ICRUD utilizando dapper
    /// </summary>
    /// <param name="connection"> object db connection </param>   
    ///
    public class EnajenacionRepositoy : IEnajenacionRepositoy
    {
        // implementamios el constructor de la clase 
        // controlamos que la conecxion nol sea  nula en medida de lo posible
        // y tratos de saberlo cn vaidaciones de codid
        public EnajenacionRepositoy(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the injected connection is null-checked. The configuracion argument is
            // dereferenced two lines below, so a null configuracion throws NullReferenceException
            // instead.
            if (Connection == null)
            {
                throw new ArgumentNullException("A valid database connection is required");
            }
            _Connection = Connection;
            _configuracion = configuracion;
            // The engine type parsed from the configuration selects both the connection type and
            // the SqlKata compiler used by every method.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region VARIABLES

        /// <summary>
        /// Atributo que almacena el identificador de la operacion actual
        /// siempre debe cambiar para cada implementacion de la interfaz
        /// </summary>

        private static string OPERACION_ACTUAL = "Enajenaciones";

        #endregion VARIABLES

        #region CONSULTAS SQL

        /// <summary>
        /// Every statement uses @-named parameters, which Dapper binds from object properties.
        /// Values are never concatenated into the SQL text.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT" +
                                                            "  *" +
                                                            "  FROM Enajenaciones " +
                                                            " WHERE Procedencia = @Procedencia";

        // comando para insertar un registro en el esquema con motor de base de datos  sql server
        private static string SQL_INSERT = "INSERT INTO" +
                                            " Enajenaciones" +
                                            " (Version,ContratoIntermediacion,Ganancia,Perdida,UUID,Procedencia)" +
                                            "values" +
                                            "(@Version,@ContratoIntermediacion,@Ganancia,@Perdida,@UUID,@Procedencia); ";

        private static string SQL_UPDATE_SET_UUIDs = "UPDATE Enajenaciones" +
                                                     " SET ContratoIntermediacion= @ContratoIntermediacion," +
                                                     " Ganancia = @Ganancia," +
                                                     " Perdida = @Perdida," +
                                                     " Version = @Version," +
                                                     " Procedencia = @Procedencia" +
                                                     " WHERE  UUID = @UUID";

        // comando para eliminar un registro en el esquema con motor de base de datos  sql server
        private static string SQL_DELETE_WHERE = "DELETE FROM Enajenaciones WHERE UUID = @UUID ";

        /// <summary>
        /// This statement has no WHERE clause, so it deletes every row in the table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM Enajenaciones";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Enajenaciones " +
                                                             "WHERE  Procedencia = @Procedencia ";

        // comando para seleccionar todos los registros tablas en el esquema con motor de base de datos  sql server
        private static string SQL_SELECT_All = "Select * From Enajenaciones";

        // comando para seleccioar un registro por su id en el esquema con motor de base de datos  sql server
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Enajenaciones WHERE UUID = @UUID";

        #endregion CONSULTAS SQL

        #region PROPIEDADES

        /// <summary>
        /// Conexion a base de datos utilizando cadenas de conexiones en appsettings
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// Objeto de configuracion para cada una de las instancias de logger
        /// </summary>
        private Configuracion _configuracion = null;

        /// <summary>
        /// This default is always overwritten in the constructor. It only matters if the field is
        /// read before the constructor runs.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        #endregion PROPIEDADES

        #region METODOS PUBLICOS

        /// <summary>
        /// The orderBy and parametrosBusquedaSQL parameters are not used in the query built below.
        /// </summary>
        public IEnumerable<Enajenacion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Enajenacion> listA = null;
            try
            {
                using (DbConnection connection = GetConnection(_configuracion, _TypeDB))
                {
                    // Builds the SQL with the SqlKata compiler that matches the configured
                    // database engine, so the same query text works on whichever engine _TypeDB
                    // names. The 30 is the factory's default command timeout in seconds.
                    var ConstruccionSQL = new QueryFactory(connection,
                                                           KataCompilerFactory.selectDB(_TypeDB),
                                                           30);

                   // The table is aliased to its own name so that the qualified column
                   // "Enajenaciones.Procedencia" below resolves the same way on every engine.
                   SqlKata.Query Query = ConstruccionSQL.Query("Enajenaciones as Enajenaciones");

                    // SqlKata sends procedencia as a bound parameter, not as literal text. A null
                    // value is rendered as "IS NULL" rather than "= NULL".
                    Query = Query.Where("Enajenaciones.Procedencia", procedencia);

                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The query runs inside a transaction that is never committed; disposing
                        // it ends the transaction, which is harmless here because the query only
                        // reads. The second argument sets the command timeout to 100000000
                        // seconds, so this query effectively has no timeout, unlike the 30-second
                        // default given to the factory above.
                        listA = Query.Get<Enajenacion>(transaction, 100000000);
                    }
                }
                // The success log entry is written only after the connection has been disposed.
                LoggerService.LogDebug(SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            // On any caught error the result stays null, not empty, so callers must check for null
            // before enumerating.
            return listA;
        }

        public bool deleteWhereProcedencia(string procedencia)
        {
            // As in the other methods, timeouts, SqlException and any other error are logged.
            int resultado = 0;
            try

            {
                using (DbConnection connection = GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Deletes every row with the given origin. An origin with no rows returns
                        // 0, and the method then reports false even though nothing failed.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA,
                                                       new { Procedencia = procedencia },
                                                       transaction);

                        // Without this Commit, disposing the transaction would roll back the
                        // delete.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // This closes the injected _Connection, not the local one, which the using block
                // already disposed. The same pattern appears in the other finally blocks.
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // True only if at least one row was deleted. Failures are logged and also yield false,
            // so "nothing matched" and "error" look the same to the caller.
            return resultado >= 1;
        }

        /// <summary>
        /// Metodo que inserta un registro que se le pasa  con  un objeto Enajenacion en la base datos tabla: Enajenacion con motor de base de datos  sql server
        /// </summary>
        /// <param name="value"> objeto de tipo Enajenacion </param>
        /// <returns> numero de registros afectados en la base de datos</returns>
        public int add(Enajenacion value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper binds @Version, @ContratoIntermediacion, @Ganancia, @Perdida,
                        // @UUID and @Procedencia from the same-named properties of value. Renaming
                        // a property breaks the insert.
                        resultado = connection.Execute(SQL_INSERT,
                                                       value,
                                                       transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // Returns the number of inserted rows, normally 1. A failed insert is logged and
            // returns 0, never an exception.
            return resultado;
        }

        /// <summary>
        /// Metodo que consulta todos los registros de la tabla Enajenacion
        /// </summary>
        /// <returns> coleccion de tipo Enajenacion</returns>
        public IEnumerable<Enajenacion> findAll()
        {
            IEnumerable<Enajenacion> listA = null;
            try
            {
                using (DbConnection connection = GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The buffered argument (true) loads all rows before the connection
                        // closes, and ToList makes that explicit. A lazy sequence would fail after
                        // the using block disposes the connection.
                        listA = connection.Query<Enajenacion>(SQL_SELECT_All,
                                                         null,
                                                         transaction,
                                                         true).ToList();
                        // This Commit only ends a read transaction; it does not change data.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return listA;
        }

        /// <summary>
        /// Metodo que consulta un solo registro de la tabla Enajenacion con criterion: UUID
        /// </summary>
        /// <param name="UUIDs"> identificador del Enajenacion</param>
        /// <returns>  objeto de tipo Enajenacion</returns>
        public Enajenacion findOne(string UUIDs)
        {
            Enajenacion listA = null;
            try
            {
                using (DbConnection connection = GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID is passed through ConvertToLower.UUID before matching. Stored
                        // values must therefore be in the form that helper produces, or no row is
                        // found. The delete method below does not apply this step.
                        listA = connection.Query<Enajenacion>(SQL_SELECT_WHERE_UUIDs,
                                       new { UUID = ConvertToLower.UUID(UUIDs) },
                                       transaction,
                                       true).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }

            // Returns null both when no row matches and when an error is logged.
            return listA;
        }

        /// <summary>
        /// Metodo que elimina un registro por su ID en la tabla Enajenacion  con motor de base de datos  sql server
        /// </summary>
        /// <param name="instance"> identificador unico de un Enajenacion</param>
        /// <returns> true: si se ejecuto la acion correctamente / false si no se ejecuto la accion en la base de datos</returns>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                // Unlike the other methods, this uses the injected shared connection and no
                // transaction. The delete is therefore committed as a single statement, and the
                // caller's connection is opened and closed here.
                _Connection.Open();
                // The identifier is passed as given, without the lowercasing that findOne applies.
                // Callers must supply it in the stored form.
                resultado = _Connection.Execute(SQL_DELETE_WHERE,
                                                new { UUID = instance });

                LoggerService.LogDebug(DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Metodo que elimina todos los registro en la tabla Enajenacion  con motor de base de datos  sql server
        /// </summary>
        /// <returns>true</returns>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Removes every row in the table without any filter. A table that is
                        // already empty returns 0, so the method reports false.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }
        #endregion METODOS PUBLICOS



        public async Task<int> addAsync(Enajenacion value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = GetConnection(_configuracion, _TypeDB))
                {
                    // The connection is opened asynchronously, but the transaction is begun
                    // synchronously because DbConnection on this framework has no async
                    // BeginTransaction.
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT,
                                                       value,
                                                       transaction);
                        // Commits only after the awaited insert completes; an exception before
                        // this point rolls the insert back on dispose.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            // As with add, returns 0 when the insert fails and the error has been logged.
            return resultado;
        }


        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public Enajenacion findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            Enajenacion resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    resultado = connection.Query<Enajenacion>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) })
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
        public IEnumerable<Enajenacion> findAllProcedencia(string procedencia)
        {
            IEnumerable<Enajenacion> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    resultado = connection.Query<Enajenacion>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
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
        public bool update(Enajenacion instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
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
