/*
 * Inserts, deletes and reads rows of the Retencion table through Dapper and SqlKata. Each data
 * method opens its own connection from DBConnection.GetConnection, using the configuration and
 * database type fixed in the constructor. Each one wraps its single statement in a transaction and
 * commits right after the statement runs. Most methods catch the error, log it through
 * LoggerService and return 0, false or null instead of throwing; delete lets exceptions other than
 * timeouts and SqlException reach the caller. The three search methods share one filter choice: a
 * quick search when BusquedaAvanzada has text, otherwise the main-panel or slow filter picked by
 * isBusquedaAvanzadaListado. The two listing methods then add ordering, and only the async listing
 * narrows the selected columns.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas.Retencion;
using Common.src.Utilerias.Consultas.Retencion.Ordenar;
using Common.src.Utilerias.Consultas.Retencion.Select;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Retencion
{
    using Retencion = Common.src.Entidades.Retencion;

    public partial class RetencionRepository : IRetencionRepository
    {
        /// <summary>
        /// Operation name passed to every Messages helper, so each log line names this table.
        /// </summary>
        static private string OPERACION_ACTUAL = "Retencion";

        /// <summary>
        /// Base query for findAll and the prefix that findWHereAsync appends caller text to with no
        /// separator, so that text must begin with a space to form valid SQL.
        /// </summary>
        static private string SQL_SELECT_All =
            "SELECT * From Retencion";

        /// <summary>
        /// Single-row lookup used by findOne; the bound value is the converted UUID, not the raw
        /// argument.
        /// </summary>
        static private string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM Retencion WHERE UUID = @UUID";

        static private string SQL_DELETE_All =
            "DELETE FROM Retencion";

        static private string SQL_SELECT_WHERE_ESTATUS =
            "SELECT Estatus FROM Retencion WHERE UUID = @UUID";



        /// <summary>
        /// Deletes every row whose Procedencia equals the bound value, which can be many rows at
        /// once.
        /// </summary>
        static private string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE FROM Retencion WHERE " +
            " Procedencia = @Procedencia ";

        static private string SQL_UPDATE_SET_UUID_Estatus =
            "UPDATE Retencion SET " +
            "Estatus = @Estatus, " +
            "Cancelable = @Cancelable, " +
            "EstatusCancelacion = @EstatusCancelacion " +
            "WHERE " +
            " UUID = @UUID";


        /// <summary>
        /// Delete by UUID used by delete; the argument is bound as given, without the conversion
        /// findOne applies.
        /// </summary>
        static private string SQL_DELETE_WHERE =
            "DELETE FROM Retencion WHERE UUID = @UUID ";


        static private string SQL_INSERT =
               "INSERT INTO Retencion (" +
               "UUID,Version,TipoDato,Movimiento,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,PacCertificador,FechaEmision,FechaCertificacion,FechaCancelacion,Tipo,Serie,Folio,CveRetenc,DescRetenc,Certificado,NoCertificado,Sello,Nacionalidad,Curp,Estatus,LugarExpedicion,Subtotal,URL,Descuento,Total,MontoTotalOperacion,MontoTotalGravado,MontoTotalExento,MontoTotalRetenido,UtilidadBimestral,ISRCorrespondiente,TotalTrasladado,MesIni,MesFin,Ejercicio,Path,IndexImagen,FechaProcesado) VALUES " +
               "(" +
               "@UUID,@Version,@TipoDato,@Movimiento,@RFC_Emisor,@RazonSocialEmisor,@RFC_Receptor,@RazonSocialReceptor,@PacCertificador,@FechaEmision,@FechaCertificacion,@FechaCancelacion,@Tipo,@Serie,@Folio,@CveRetenc,@DescRetenc,@Certificado,@NoCertificado,@Sello,@Nacionalidad,@Curp,@Estatus,@LugarExpedicion,@Subtotal,@URL,@Descuento,@Total,@MontoTotalOperacion,@MontoTotalGravado,@MontoTotalExento,@MontoTotalRetenido,@UtilidadBimestral,@ISRCorrespondiente,@TotalTrasladado,@MesIni,@MesFin,@Ejercicio,@Path,@IndexImagen,@FechaProcesado" +
               "); ";

        /// <summary>
        /// Full update keyed by UUID over the listed party, date, amount, period, status and
        /// cancellation columns; columns not listed here, such as Serie, Folio or Path, keep their
        /// stored values.
        /// </summary>
        static private string SQL_UPDATE_SET_UUIDs =
           "UPDATE Retencion SET " +
             "RFC_Emisor = @RFC_Emisor," +
             "RazonSocialEmisor = @RazonSocialEmisor," +
             "RFC_Receptor = @RFC_Receptor," +
             "RazonSocialReceptor = @RazonSocialReceptor," +
             "FechaEmision = @FechaEmision," +
             "FechaCertificacion = @FechaCertificacion," +
             "PACCertificador = @PACCertificador," +
             "Total = @Total," +
             "MontoTotalOperacion = @MontototalOperacion," +
             "MontoTotalGravado = @MontototalGravado," +
             "MontoTotalExento = @MontoTotalExento," +
             "MontoTotalRetenido = @MontoTotalRetenido," +
             "UtilidadBimestral = @UtilidadBimestral," +
             "ISRCorrespondiente = @ISRCorrespondiente," +
             " MesIni= @MesIni," +
             " MesFin = @MesFin," +
             " Ejercicio = @Ejercicio," +
             "Tipo = @Tipo," +
             "TipoDato = @TipoDato," +
             "Estatus = @Estatus," +
             "URL = @URL," +
             "FechaCancelacion = @FechaCancelacion, " +
             "Motivo=@Motivo, " +
             "UUIDSutitucion=@UUIDSutitucion, " +
             "Cancelable=@Cancelable, " +
             "EstatusCancelacion=@EstatusCancelacion, " +
             "Procedencia=@Procedencia " +
             "WHERE " +
             " UUID = @UUID";

        /// <summary>
        /// Connection supplied by the caller; the data methods run their SQL on their own
        /// connections from DBConnection.GetConnection, and this one is only closed in their
        /// finally blocks.
        /// </summary>
        private IDbConnection _Connection = null;

        private Configuracion _configuracion = null;

        /// <summary>
        /// Database engine parsed once from configuration; it selects both the connection in
        /// DBConnection.GetConnection and the SqlKata compiler in the search methods.
        /// </summary>
        private TypeDB _TypeDB = 0;


        /// <summary>
        /// Throws ArgumentNullException only for a null connection; a null configuracion fails on
        /// the configuracion.Server access below with a NullReferenceException.
        /// </summary>
        public RetencionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;

            // GestorBd is parsed only here, so _TypeDB does not follow later changes to that
            // setting on the same instance.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one record in its own transaction and returns the affected row count, normally
        /// 1. A timeout, SQL or other error is logged and yields 0, so callers must check the
        /// result rather than expect an exception; only a null value throws, before the try.
        /// </summary>
        public int add(Retencion value)
        {
            int affectedRows = 0;

            if (value == null)
                throw new ArgumentNullException("value");
            try
            {

                // A new connection per call, disposed at the end of the using block whether or not
                // the insert succeeds.
                using (var Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (var transaction = Connection.BeginTransaction())
                    {
                        // If Execute throws, Commit is skipped and disposing the uncommitted
                        // transaction rolls it back, so no partial insert remains.
                        affectedRows = Connection.Execute(SQL_INSERT, value, transaction: transaction);
                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Runs on success and failure alike and only logs; the connection was already
                // disposed by the using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // 0 here means either that the insert failed or that it affected no row; the two cases
            // are not told apart.
            return affectedRows;
        }

        /// <summary>
        /// Same insert as add, awaited. Returns the affected row count, 0 when an error was
        /// logged.
        /// </summary>
        public async Task<int> addAsync(Retencion value)
        {
            int affectedRows = 0;

            if (value == null)
                throw new ArgumentNullException("value");
            try
            {
                // Opening is asynchronous, but BeginTransaction and Commit remain synchronous
                // calls.
                using (var Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await Connection.OpenAsync();
                    using (var transaction = Connection.BeginTransaction())
                    {
                        affectedRows = await Connection.ExecuteAsync(SQL_INSERT, value, transaction: transaction);
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike add, every exception type goes through this single handler, and there is
                // no finally log.
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return affectedRows;
        }

        /// <summary>
        /// Deletes the row whose UUID equals instance and returns true when at least one row was
        /// removed. A matching UUID gives affectedRows 1 and true; an unknown UUID gives 0 and
        /// false. Only timeouts and SqlException are caught, so any other exception reaches the
        /// caller after the finally block runs.
        /// </summary>
        public bool delete(string instance)
        {
            int affectedRows = 0;

            try
            {

                using (var Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (var transaction = Connection.BeginTransaction())
                    {
                        affectedRows = Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Logged whenever the delete statement completed, including when no row matched.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the constructor-supplied connection; the delete itself ran on the
                // per-call connection already disposed above.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // affectedRows stays 0 when an exception was caught, so a failure also reads as false.
            return affectedRows >= 1 ? true : false;
        }

        /// <summary>
        /// Deletes every row of the table in one transaction. Returns true if at least one row was
        /// removed, so an already empty table returns false, just as a logged failure does.
        /// </summary>
        public bool deleteAll()
        {

            int affectedRows = 0;
            try
            {

                using (var Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (var transaction = Connection.BeginTransaction())
                    {
                        affectedRows = Connection.Execute(SQL_DELETE_All, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return affectedRows >= 1 ? true : false;
        }

        /// <summary>
        /// Loads the whole table into a list; an empty table yields an empty list, while any logged
        /// error yields null, so callers must handle both.
        /// </summary>
        public IEnumerable<Retencion> findAll()
        {
            IEnumerable<Retencion> retencion = null;
            try
            {

                using (var Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (var transaction = Connection.BeginTransaction())
                    {
                        // ToList materializes the rows inside the transaction, before Commit and
                        // before the connection is disposed.
                        retencion = Connection.Query<Retencion>(SQL_SELECT_All, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // Null here signals a logged failure, never an empty table.
            return retencion;
        }

        /// <summary>
        /// Builds a filtered, ordered listing with SqlKata and runs it asynchronously; orderBy
        /// matters only when IsOrdernar is set. A null parametrosBusquedaSQL throws inside the try,
        /// is logged by the general handler and yields null.
        /// </summary>
        public async Task<IEnumerable<Retencion>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {

            IEnumerable<Retencion> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // QueryFactory gets the SQL compiler matching _TypeDB and a default timeout of
                    // 30, which the GetAsync call below overrides.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    // The alias is part of the query the Busqueda, Ordenar and Select helpers
                    // receive; countWHereFull passes them the bare table name instead.
                    var result = db.Query("Retencion as retencion");



                    #region busqueda
                    //si realizaron una búsqueda avanzada, hay que filtrar los resultados
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        // Any non-blank BusquedaAvanzada text selects the quick search. Text made
                        // only of spaces counts as blank: "  " with isBusquedaAvanzadaListado true
                        // falls through to the main-panel filter, and with it false to the slow
                        // filter.
                        result = BusquedaRetencionUtil.busquedaQuick(result, new Retencion(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        #region filtradoxParametros
                        //aqui entra cuando buscan registros sin busqueda avanzada
                        if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                        {
                            //ocupa el filtrado especifico del panel principal
                            result = BusquedaRetencionUtil.busquedaPanelPrincipal(result, new Retencion(), parametrosBusquedaSQL);
                        }
                        else
                        {
                            //ocupa si o si el Fechas de procesado
                            result = BusquedaRetencionUtil.busquedaSlow(result, new Retencion(), parametrosBusquedaSQL);

                        }
                        #endregion
                    }
                    #endregion

                    #region ordenamiento
                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        // The direction string orderBy is applied together with the column choice
                        // in TipoOrderByListados.
                        result = OrdenarRetencionUtil.orderColumnas(result, new Retencion(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);

                    }
                    else
                    {
                        // Used whenever IsOrdernar is false, in which case the orderBy argument is
                        // ignored.
                        result = OrdenarRetencionUtil.orderFechaDESC(result, new Retencion());
                    }
                    #endregion

                    #region select columntas
                    //se agregan la columnas agregadas a el query
                    result = SelectRetencionUtil.selectColumnasListado(result, new Retencion(), this._configuracion);
                    #endregion



                    // The connection is opened only after the whole query, including the
                    // configuration-driven column selection above, is built; building it sends
                    // nothing to the database.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // This per-call timeout replaces the factory's 30 for this query only;
                        // GetAsync has returned its rows before Commit runs.
                        lista = await result.GetAsync<Retencion>(transaction: transaction, timeout: 10000000);
                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the constructor-supplied connection if there is one; the query connection
                // is disposed by its using block.
                if (_Connection != null)
                {
                    _Connection.Close();
                }
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // Null after any logged error; otherwise the rows found, possibly none.
            return lista;
        }

        /// <summary>
        /// Returns the first row whose UUID matches the converted argument, or null both when none
        /// matches and when an error was logged.
        /// </summary>
        public Retencion findOne(string UUIDs)
        {
            Retencion retencion = null;

            try
            {

                using (var Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (var transaction = Connection.BeginTransaction())
                    {
                        // The argument goes through ConvertToLower.UUID before binding, so a
                        // lookup finds a row only if the stored UUID matches that helper's output;
                        // if several rows share a UUID, FirstOrDefault keeps the first.
                        retencion = Connection.Query<Retencion>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
            return retencion;
        }

        /// <summary>
        /// Runs SQL_SELECT_All followed directly by the caller's text; a null argument concatenates
        /// as an empty string and returns the whole table.
        /// </summary>
        public async Task<IEnumerable<Retencion>> findWHereAsync(string wshereConditions = null)
        {

            IEnumerable<Retencion> lista = null;

            try
            {
                // For example " WHERE Estatus = @x" would give "SELECT * From Retencion WHERE
                // Estatus = @x", but no parameters are bound here, so the text must be complete
                // SQL.
                var sql = SQL_SELECT_All + wshereConditions;


                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Awaited before Commit, so the rows are read within the transaction.
                        lista = await connection.QueryAsync<Retencion>(sql, transaction: transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// Counts rows matching the same filter choice as the listing methods, without ordering;
        /// returns 0 both for no match and after a logged error.
        /// </summary>
        public int countWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            int lista = 0;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    // Bare table name, unlike the aliased listing queries.
                    var result = db.Query("Retencion");



                    #region busqueda
                    //si realizaron una búsqueda avanzada, hay que filtrar los resultados
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        result = BusquedaRetencionUtil.busquedaQuick(result, new Retencion(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        #region filtradoxParametros
                        //aqui entra cuando buscan registros sin busqueda avanzada
                        if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                        {
                            //ocupa el filtrado especifico del panel principal
                            result = BusquedaRetencionUtil.busquedaPanelPrincipal(result, new Retencion(), parametrosBusquedaSQL);
                        }
                        else
                        {
                            //ocupa si o si el Fechas de procesado
                            result = BusquedaRetencionUtil.busquedaSlow(result, new Retencion(), parametrosBusquedaSQL);

                        }
                        #endregion
                    }
                    #endregion
                    // Narrows the SELECT to UUID, so each fetched row carries one column while the
                    // filters above stay in place.
                    result.SelectRaw("UUID");//selecciona columnas especificas

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The count is computed client side: every matching UUID row is fetched
                        // and then counted, so 250 matching records mean 250 rows read and a
                        // result of 250.
                        lista = result.Get<Retencion>(transaction: transaction, timeout: 100000000).Count();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// Synchronous twin of findWHereFullAsync, with the same filter and ordering choice but no
        /// selectColumnasListado step, so SqlKata selects every column of the table.
        /// </summary>
        public IEnumerable<Retencion> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Retencion> lista = null;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    var result = db.Query("Retencion as retencion");



                    #region busqueda
                    //si realizaron una búsqueda avanzada, hay que filtrar los resultados
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        result = BusquedaRetencionUtil.busquedaQuick(result, new Retencion(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        #region filtradoxParametros
                        //aqui entra cuando buscan registros sin busqueda avanzada
                        if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                        {
                            //ocupa el filtrado especifico del panel principal
                            result = BusquedaRetencionUtil.busquedaPanelPrincipal(result, new Retencion(), parametrosBusquedaSQL);
                        }
                        else
                        {
                            //ocupa si o si el Fechas de procesado
                            result = BusquedaRetencionUtil.busquedaSlow(result, new Retencion(), parametrosBusquedaSQL);

                        }
                        #endregion
                    }
                    #endregion

                    #region ordenamiento
                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        result = OrdenarRetencionUtil.orderColumnas(result, new Retencion(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);

                    }
                    else
                    {
                        result = OrdenarRetencionUtil.orderFechaDESC(result, new Retencion());
                    }
                    #endregion

                    // Opened only after the query is fully built; Get reads the rows before
                    // Commit.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        lista = result.Get<Retencion>(transaction: transaction, timeout: 100000000);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // Rows found, possibly none, or null after a logged error.
            return lista;
        }

    }
}
