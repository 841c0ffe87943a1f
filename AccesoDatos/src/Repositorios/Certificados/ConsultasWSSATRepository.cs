/*
 * Stores, reads, updates and deletes rows of the ConsultasWSSAT table through Dapper, with a
 * synchronous and an asynchronous version of most operations. Every public method follows one
 * pattern: it opens a fresh connection from DBConnection.GetConnection using the configuration and
 * database type fixed in the constructor, runs one SQL statement inside its own transaction,
 * commits, and writes a debug log. Timeouts, SqlExceptions and, outside delete and deleteAsync,
 * any other exception are caught and logged. In those cases the caller gets the method's starting
 * value (0, false or null) instead of an exception. The only exception thrown on purpose is the
 * ArgumentNullException in add. SQL text lives in static string fields, and parameters are bound
 * by name from the entity or from an anonymous object.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.src.Contratos.CRUD;
using System.Data;
using Common.DataBases;
using Common.Enum;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Entidades.Certificados;
using Common.src.Model.Configuraciones;
using System.Data.SqlClient;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Certificados;

namespace AccesoDatos.src.Repositorios.Certificados
{
    /// <summary>
    /// Proporciona acceso a los datos del la tabla ConsultasWSSAT
    /// </summary>
    /// 
    public class ConsultasWSSATRepository : IConsultasWSSATRepository
    {
        #region "Atributos"

        /// <summary>
        /// Connection handed in by the constructor; no method runs a statement on it, each finally
        /// block only calls Close on it, while all queries run on a connection created per call.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Passed to DBConnection.GetConnection on every call to build the per-call connection; the
        /// constructor also reads the database manager name from its Server section.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer, but the constructor always overwrites it with the value parsed from
        /// the configuration, and that value then picks the connection kind in every GetConnection
        /// call.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.SqlServer;

        /// <summary>
        /// Label passed to each Messages helper so that every log line names the table the
        /// operation touched.
        /// </summary>
        private static string OPERACION_ACTUAL = "ConsultasWSSAT";

        /// <summary>
        /// Obtiene datos del la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Query de selección
        /// </remarks>
        /// 
        private static string SQL_SELECT_All = "SELECT * FROM ConsultasWSSAT";

        /// <summary>
        /// Obtiene datos del la tabla ConsultasWSSAT dependiendo de un WHERE
        /// </summary>
        /// <remarks>
        /// Query de selección
        ///</remarks>
        ///  
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM ConsultasWSSAT WHERE UUID = @UUID";


        /// <summary>
        /// Matches only rows whose Estatus equals one of the quoted literals '0', '1' or '2'; a row
        /// with Estatus '3' or NULL is left out. Shared by findAllWhereEstatus and
        /// findAllWhereEstatusAsync.
        /// </summary>
        private static string SQL_SELECT_All_ESTATUS = "SELECT * FROM ConsultasWSSAT where Estatus = '1' OR Estatus = '2' OR Estatus = '0'";


        /// <summary>
        /// Borra todos los elementos  del la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Query de borrado
        /// </remarks>
        /// 
        private static string SQL_DELETE_All = "DELETE FROM ConsultasWSSAT";

        /// <summary>
        /// Borra elementos  del la tabla ConsultasWSSAT dependiendo de un WHERE
        /// </summary>
        /// <remarks>
        /// Query de borrado
        ///</remarks>
        ///  
        private static string SQL_DELETE_WHERE = "DELETE FROM ConsultasWSSAT WHERE UUID = @UUID ";

        /// <summary>
        /// Inserta elementos  del la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Query de insert
        /// </remarks>
        /// 
        private static string SQL_INSERT = "INSERT INTO ConsultasWSSAT (UUID,RFCSolicitante,FechaInicio,FechaFinal,TipoSolicitud,Tipo,RFCEmisor,RFCReceptor,Estatus,Descripcion,PathPfxFull,Password,PathZIP,FechaProcesado,IsDescargaZIP,EstadoComprobante,UUIDBusqueda,Complemento,RfcACuentaTerceros,TipoComprobante,TotalCFDIS,TipoConsulta)" +
                                           "VALUES (@UUID,@RFCSolicitante,@FechaInicio,@FechaFinal,@TipoSolicitud,@Tipo,@RFCEmisor,@RFCReceptor,@Estatus,@Descripcion,@PathPfxFull,@Password,@PathZIP,@FechaProcesado,@IsDescargaZIP,@EstadoComprobante,@UUIDBusqueda,@Complemento,@RfcACuentaTerceros,@TipoComprobante,@TotalCFDIS,@TipoConsulta);  ";


        /// <summary>
        /// edita elementos  del la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Query de update
        /// </remarks>
        /// 
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE ConsultasWSSAT " +
                                                        "SET RFCSolicitante = @RFCSolicitante, " +
                                                        "FechaInicio = @FechaInicio," +
                                                        "FechaFinal = @FechaFinal," +
                                                        "TipoSolicitud = @TipoSolicitud," +
                                                        "Tipo = @Tipo," +
                                                        "RFCEmisor = @RFCEmisor," +
                                                        "RFCReceptor = @RFCReceptor," +
                                                        "Estatus = @Estatus," +
                                                        "Descripcion = @Descripcion," +
                                                        "PathPfxFull = @PathPfxFull," +
                                                        "Password = @Password," +
                                                        "PathZIP = @PathZIP," +
                                                        "FechaProcesado = @FechaProcesado," +
                                                        "IsDescargaZIP = @IsDescargaZIP," +
                                                        "EstadoComprobante= @EstadoComprobante," +
                                                        "UUIDBusqueda=@UUIDBusqueda," +
                                                        "Complemento=@Complemento," +
                                                        "RfcACuentaTerceros=@RfcACuentaTerceros," +
                                                        "TipoComprobante=@TipoComprobante," +
                                                        "TotalCFDIS = @TotalCFDIS," +
                                                        "TipoConsulta = @TipoConsulta, " +
                                                        "WHERE  UUID = @UUID";

        /// <summary>
        /// edita elementos  del la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Query de update
        /// </remarks>
        /// 
        private static string SQL_UPDATE_SET_UUIDs_COLUMNAS = "UPDATE ConsultasWSSAT " +
                                                                    "SET Estatus = @Estatus, " +
                                                                    "Descripcion = @Descripcion," +
                                                                    "PathPfxFull = @PathPfxFull," +
                                                                    "PathZIP = @PathZIP," +
                                                                    "IsDescargaZIP = @IsDescargaZIP," +
                                                                    "TotalCFDIS = @TotalCFDIS " +
                                                                    "WHERE  UUID = @UUID";

        /// <summary>
        /// edita elementos  del la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Query de update
        /// </remarks>
        /// 
        private static string SQL_UPDATE_SET_UUIDs_IsDescargaZIP = "UPDATE ConsultasWSSAT " +
                                                        "SET IsDescargaZIP = @IsDescargaZIP  " +
                                                        "WHERE  UUID = @UUID";

        #endregion

        #region "Constructor"

        /// <summary>
        /// Dereferences configuracion and its Server property right away, so neither may be null
        /// when the repository is built.
        /// </summary>
        public ConsultasWSSATRepository(IDbConnection Connection, Configuracion configuracion)
        {
            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once here and reused by every later call, so a change to GestorBd only
            // affects repositories constructed afterwards.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #endregion

        #region "SQL_TRANSACTION"

        /// <summary>
        /// Ingresa un objeto a la tabla ConsultasWSSAT con transacción
        /// </summary>
        /// <remarks>
        /// Purpose:		Ingresa un objeto a la tabla ConsultasWSSAT
        /// </remarks>
        ///
        /// <returns>Número de filas afectadas</returns>
        /// <param name="value">Objeto del tipo ConsultasWSSAT</param>
        ///         
        public int add(ConsultasWSSAT value)
        {
            // Stays 0 if anything in the try fails, so a 0 return can mean either that nothing was
            // inserted or that an error was logged.
            var resultado = 0;

            // Checked before the try so that this exception reaches the caller instead of being
            // logged and swallowed like the database errors below.
            if (value==null) 
                throw new ArgumentNullException(nameof(value));

            try
            {
                // A new connection per call, disposed by the using block whether the statement
                // succeeds or throws.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    // If Execute throws, the transaction is disposed without a commit, which rolls
                    // the insert back.
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper binds each @name in SQL_INSERT to the property of the same name
                        // on value and returns the affected row count, 1 for a successful
                        // single-row insert.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);

                        // Must run before the using block ends; otherwise disposal rolls the
                        // insert back and the row never persists.
                        transaction.Commit();
                    }
                }

                // Reached only when the using blocks finished without an exception, so this
                // message always follows a committed insert.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                // The catches go from specific to general; TimeoutException and SqlException must
                // come before Exception, because the language rejects a catch already covered by
                // an earlier one.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Runs on success and on failure alike; it closes the injected _Connection, while
                // the per-call connection was already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // Example: a committed insert returns 1; a timeout or SQL error leaves it at 0.
            return resultado;
        }

        /// <summary>
        /// Ingresa un objeto a la tabla ConsultasWSSAT con transacción
        /// </summary>
        /// <remarks>
        /// Purpose:		Ingresa un objeto a la tabla ConsultasWSSAT
        /// </remarks>
        ///
        /// <returns>Número de filas afectadas</returns>
        /// <param name="value">Objeto del tipo ConsultasWSSAT</param>
        ///         
        public async System.Threading.Tasks.Task<int> addAsync(ConsultasWSSAT value)
        {
            // Unlike add, no null check on value comes before the try, so every problem with the
            // argument ends up in one of the catches below.
            var resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // OpenAsync and ExecuteAsync release the calling thread while waiting, whereas
                    // BeginTransaction and Commit stay synchronous.
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Same name-based binding against SQL_INSERT as in add; the awaited value
                        // is the affected row count.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                // Any exception not caught above is logged here, and the method returns 0 instead
                // of faulting the task.
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // 1 after a committed insert, 0 after any logged error.
            return resultado;
        }

        /// <summary>
        /// Borra un objeto a la tabla ConsultasWSSAT con transacción
        /// </summary>
        /// <remarks>
        /// Purpose:		Borra un objeto a la tabla ConsultasWSSAT
        /// </remarks>
        ///
        /// <returns>Booleano si se borrado o no</returns>
        /// <param name="instance">UUID del objeto del tipo ConsultasWSSAT</param>
        ///         
        public bool delete(string instance)
        {
            // Stays 0 both when no row matched and when an error was caught, and both cases give
            // false.
            int resultado = 0;

            // Only TimeoutException and SqlException are caught in this method; any other
            // exception runs the finally block and then propagates to the caller.
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The anonymous object supplies @UUID; the parameter is named instance but
                        // carries the UUID string. Example: a UUID present once yields 1, an
                        // unknown UUID yields 0.
                        resultado = connection.Execute(SQL_DELETE_WHERE, new { UUID = instance }, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // Example: resultado 1 gives true; 0, from no match or from a logged error, gives
            // false. If several rows share the UUID, all of them are deleted and the count is
            // above 1, still true.
            return resultado >= 1;
        }

        /// <summary>
        /// Borra un objeto a la tabla ConsultasWSSAT con transacción
        /// </summary>
        /// <remarks>
        /// Purpose:		Borra un objeto a la tabla ConsultasWSSAT
        /// </remarks>
        ///
        /// <returns>Booleano si se borrado o no</returns>
        /// <param name="instance">UUID del objeto del tipo ConsultasWSSAT</param>
        ///         
        public async System.Threading.Tasks.Task<bool> deleteAsync(string instance)
        {
            // Same meaning as in delete: 0 covers both "no row matched" and "error logged".
            int resultado = 0;

            // As in delete, only timeouts and SqlExceptions are caught; other exceptions fault the
            // returned task after the finally block runs.
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Deletes every row whose UUID equals instance; the awaited count drives
                        // the boolean below.
                        resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE, new { UUID = instance }, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // Example: an awaited count of 2 for a duplicated UUID gives true, as does 1; 0 gives
            // false.
            return resultado >= 1;
        }

        /// <summary>
        /// Borra todo los elementos de la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Purpose:		Borra todo los elementos en la tabla ConsultasWSSAT
        /// </remarks>
        ///
        /// <returns>Booleano si se borrado o no</returns>
        ///         
        public bool deleteAll()
        {
            // Remains 0 when the table was already empty or an error was logged.
            int resultado = 0;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Passes null parameters because SQL_DELETE_All has no placeholders; every
                        // row of the table goes in one transaction, so a failure midway removes
                        // none.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }
            
            // An already empty table deletes 0 rows and so returns false even though nothing
            // failed.
            return resultado >= 1;
        }

        /// <summary>
        /// Obtiene  todo los elementos de la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Purpose:		Obtiene todo los elementos en la tabla ConsultasWSSAT
        /// </remarks>
        /// <returns>Una lista de objetos serializado de la tabla ConsultasWSSAT como IEnumerable</returns>
        ///         
        public IEnumerable<ConsultasWSSAT> findAll()
        {
            // Returned as null when an error is caught, so callers must check before enumerating;
            // an empty table gives an empty sequence instead.
            IEnumerable<ConsultasWSSAT> result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    // The read runs inside a transaction like the writes and is committed right
                    // after the query.
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper's Query buffers all rows into a list by default, so the sequence
                        // is still readable after the connection is disposed.
                        result = connection.Query<ConsultasWSSAT>(SQL_SELECT_All, null, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // Either the full buffered list or null after a logged error.
            return result;
        }

    


        /// <summary>
        /// Obtiene los elementos de la tabla ConsultasWSSAT con Estatus 0, 1 o 2
        /// </summary>
        /// <remarks>
        /// Purpose:		Obtiene los elementos pendientes en la tabla ConsultasWSSAT
        /// </remarks>
        /// <returns>Una lista de objetos serializado de la tabla ConsultasWSSAT como IEnumerable</returns>
        ///         
        public IEnumerable<ConsultasWSSAT> findAllWhereEstatus()
        {
            // Null after a logged error; an empty sequence when no row has Estatus '0', '1' or
            // '2'.
            IEnumerable<ConsultasWSSAT> result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Uses the status filter in SQL_SELECT_All_ESTATUS, so the filtering
                        // happens in the database, not in memory.
                        result = connection.Query<ConsultasWSSAT>(SQL_SELECT_All_ESTATUS, null, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // Either the filtered buffered list or null after a logged error.
            return result;
        }






        /// <summary>
        /// Obtiene los elementos de la tabla ConsultasWSSAT con Estatus 0, 1 o 2
        /// </summary>
        /// <remarks>
        /// Purpose:		Obtiene los elementos pendientes en la tabla ConsultasWSSAT
        /// </remarks>
        /// <returns>Una lista de objetos serializado de la tabla ConsultasWSSAT como IEnumerable</returns>
        ///         
        public async System.Threading.Tasks.Task<IEnumerable<ConsultasWSSAT>> findAllWhereEstatusAsync()
        {
            // Stays null if any of the catches runs, and the task then completes with null rather
            // than faulting.
            IEnumerable<ConsultasWSSAT> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // QueryAsync also buffers by default, so the rows are materialized before
                        // the connection is disposed.
                        lista = await connection.QueryAsync<ConsultasWSSAT>(SQL_SELECT_All_ESTATUS, null, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // Either the filtered list or null after a logged error.
            return lista;
        }

        /// <summary>
        /// Obtiene  todo los elementos de la tabla ConsultasWSSAT
        /// </summary>
        /// <remarks>
        /// Purpose:		Obtiene todo los elementos en la tabla ConsultasWSSAT ordenados por FechaProcesado descendente
        /// </remarks>
        /// <returns>Una lista de objetos serializado de la tabla ConsultasWSSAT como IEnumerable</returns>
        ///         
        public async System.Threading.Tasks.Task<IEnumerable<ConsultasWSSAT>> findAllAsync()
        {
            // Null after a logged error, otherwise all rows sorted by FechaProcesado, newest
            // first.
            IEnumerable<ConsultasWSSAT> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Reads the whole table with no ORDER BY, so the order here is whatever
                        // the database returns.
                        lista = await connection.QueryAsync<ConsultasWSSAT>(SQL_SELECT_All, null, transaction);

                        // Commit runs before the sort because sorting touches no database state.
                        transaction.Commit();

                        // The sort is done in memory and is deferred, so it runs when the caller
                        // enumerates; OrderByDescending is stable, so rows with equal
                        // FechaProcesado keep their read order. Example: values read in the order
                        // A, C, B with A < B < C come back as C, B, A.
                        lista = lista.OrderByDescending(s => s.FechaProcesado);

                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            return lista;
        }





        /// <summary>
        /// Obtiene  un objeto serializado de la tabla ConsultasWSSAT por UUIDs
        /// </summary>
        /// <remarks>
        /// Purpose:		Buscar un objeto serializado de la tabla ConsultasWSSAT
        /// </remarks>
        ///
        /// <returns>Un objeto de tipo ConsultasWSSAT</returns>
        ///         
        public ConsultasWSSAT findOne(string UUIDs)
        {
            // Null both when no row has that UUID and when an error was logged; callers cannot
            // tell the two apart from the return value.
            ConsultasWSSAT result = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Query buffers every matching row and FirstOrDefault keeps the first.
                        // Without ORDER BY, which row comes first among duplicate UUIDs is decided
                        // by the database.
                        result = connection.Query<ConsultasWSSAT>(SQL_SELECT_WHERE_UUIDs, new { UUID = UUIDs }, transaction).FirstOrDefault();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }

            // The first matching row, or null.
            return result;
        }

        /// <summary>
        /// Obtiene  un objeto serializado de la tabla ConsultasWSSAT por UUID asyncrono
        /// </summary>
        /// <remarks>
        /// Purpose:		Buscar un objeto serializado de la tabla ConsultasWSSAT
        /// </remarks>
        ///
        /// <returns>Un objeto de tipo ConsultasWSSAT</returns>
        ///         
        public async System.Threading.Tasks.Task<ConsultasWSSAT> findOneAsync(string UUIDs)
        {
            // Null when no row matches or when an error was logged, as in findOne.
            ConsultasWSSAT cfdiRelacionado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // QueryFirstOrDefaultAsync maps only the first matching row and yields
                        // null when none exists.
                        cfdiRelacionado = await connection.QueryFirstOrDefaultAsync<ConsultasWSSAT>(SQL_SELECT_WHERE_UUIDs, new { UUID = UUIDs }, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();

                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }

            // The first matching row, or null.
            return cfdiRelacionado;
        }

        /// <summary>
        /// Actualiza un objeto en la tabla ConsultasWSSAT a partir del UUIDs
        /// </summary>
        /// <remarks>
        /// Purpose:		Actualizar un objeto en la tabla ConsultasWSSAT apartir del UUIDs en la sentencia SQL
        /// </remarks>
        ///         
        public bool update(ConsultasWSSAT instance)
        {
            // Stays 0 when the UUID matched no row or an error was caught, and both give false.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // SQL_UPDATE_SET_UUIDs_COLUMNAS writes only Estatus, Descripcion,
                        // PathPfxFull, PathZIP, IsDescargaZIP and TotalCFDIS for the row matching
                        // instance.UUID; every other property on instance is ignored.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUIDs_COLUMNAS, instance, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
            }

            // Example: an instance whose UUID is not in the table updates 0 rows and returns
            // false.
            return resultado >= 1;
        }

        /// <summary>
        /// Actualiza un objeto en la tabla ConsultasWSSAT a partir del UUIDs asyncrono
        /// </summary>
        /// <remarks>
        /// Purpose:		Actualizar un objeto en la tabla ConsultasWSSAT apartir del UUIDs en la sentencia SQL
        /// </remarks>
        ///         
        public async System.Threading.Tasks.Task<bool> updateAsync(ConsultasWSSAT instance)
        {
            // Same meaning as in update: 0 means no match or a logged error.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Binds the same six columns plus @UUID from instance's properties as
                        // update does.
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUIDs_COLUMNAS, instance, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
            }

            // True only when at least one row with that UUID was changed.
            return resultado >= 1;
        }

        /// <summary>
        /// Actualiza un objeto en la tabla ConsultasWSSAT a partir del UUIDs
        /// </summary>
        /// <remarks>
        /// Purpose:		Actualizar un objeto en la tabla ConsultasWSSAT apartir del UUIDs en la sentencia SQL
        /// </remarks>
        ///         
        public bool updateIsDescargaZIP(string UUID, string IsDescargaZIP)
        {
            // Stays 0 when no row has that UUID or an error was caught.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Changes only IsDescargaZIP and passes the value as a string; the
                        // anonymous property names must match @UUID and @IsDescargaZIP, or Dapper
                        // sends no value for them.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUIDs_IsDescargaZIP, new { UUID = UUID, IsDescargaZIP = IsDescargaZIP }, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
            }

            // Example: one matching UUID gives 1 and true; an unknown UUID gives 0 and false.
            return resultado >= 1;
        }

        /// <summary>
        /// Actualiza un objeto en la tabla ConsultasWSSAT a partir del UUIDs asyncrono
        /// </summary>
        /// <remarks>
        /// Purpose:		Actualizar un objeto en la tabla ConsultasWSSAT apartir del UUIDs en la sentencia SQL
        /// </remarks>
        ///         
        public async System.Threading.Tasks.Task<bool> updateIsDescargaZIPAsync(string UUID, string IsDescargaZIP)
        {
            // Same meaning as in updateIsDescargaZIP: 0 means no match or a logged error.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Same single-column update as the synchronous version, awaited.
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUIDs_IsDescargaZIP, new { UUID = UUID, IsDescargaZIP = IsDescargaZIP }, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
            }

            // True only when at least one row with that UUID was changed.
            return resultado >= 1;
        }



        /// <summary>
        /// Deletes only rows whose TipoConsulta equals the parameter, while SQL_DELETE_All clears
        /// the whole table.
        /// </summary>
        private static string SQL_DELETE_All_CIEC = "DELETE FROM ConsultasWSSAT WHERE TipoConsulta = @TipoConsulta ";
        /// <summary>
        /// Declared async but contains no await, so it runs synchronously on the caller's thread
        /// with Open and Execute and returns an already completed task.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> deleteAllCIEC(string tipoConsulta)
        {
            int resultado = 0;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Binds @TipoConsulta from tipoConsulta; all matching rows are removed in
                        // one transaction, so a failure removes none.
                        resultado = connection.Execute(SQL_DELETE_All_CIEC,new {TipoConsulta = tipoConsulta}, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Only logs here; the per-call connection was already disposed by its using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // Example: three rows with that TipoConsulta give 3 and true; no matching row gives 0
            // and false, the same as a logged error.
            return resultado >= 1;
        }

        #endregion
    }
}
