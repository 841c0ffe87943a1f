/*
 * Stores and reads CartaPorte rows through Dapper. Each public method runs one SQL statement from
 * the constant strings at the top and binds parameters by name, either from the entity or from an
 * anonymous object. Most methods open a fresh connection from DBConnection.GetConnection, built
 * from the configuration and the database type parsed in the constructor, while delete and update
 * run on the connection injected at construction. Every data method catches its errors, logs them
 * through LoggerService and returns 0, false or null instead of throwing, so a caller sees a
 * failure only as that default value. Most methods also close the injected connection in a finally
 * block, whether or not they used it.
 */
using AccesoDatos.src.Contratos.Carta_Porte;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Carta_Porte;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Carta_Porte
{
    public partial class CartaPorteRepository : ICartaPorteRepository
    {
        #region "Consultas"

        private static string SQL_SELECT_All = "Select * From CartaPorte";
        /// <summary>
        /// findOne uses this text; the WHERE clause matches on UUID alone, so several rows sharing
        /// a UUID all come back and findOne keeps the first.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CartaPorte" +
                                                        " WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CartaPorte" +
                                                             " WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CartaPorte" +
                                                      "  WHERE UUID = @UUID";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CartaPorte" +
                                                   " WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_All = "DELETE FROM CartaPorte";

        private static string SQL_DELETE_WHERE = "DELETE FROM CartaPorte" +
                                                  " WHERE UUID = @UUID ";


        /// <summary>
        /// Dapper fills the ten @ parameters from the CartaPorte properties of the same names, so a
        /// property renamed on the entity without changing this text leaves that parameter unbound
        /// and the statement fails at the server.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO CartaPorte (IdGuidCartaPorte,Version,TranspInternac,EntradaSalidaMerc,PaisOrigenDestino,ViaEntradaSalida,TotalDistRec,UUID,IdGuidComprobante,Procedencia)" +
                                                             "values(@IdGuidCartaPorte,@Version,@TranspInternac,@EntradaSalidaMerc,@PaisOrigenDestino,@ViaEntradaSalida,@TotalDistRec,@UUID,@IdGuidComprobante,@Procedencia); ";



        /// <summary>
        /// Matches rows by UUID only and rewrites every other listed column, so the instance passed
        /// to update must carry all values, not just the changed ones; UUID itself is never changed
        /// here.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CartaPorte SET Version= @Version," +
                                                             " TranspInternac = @TranspInternac," +
                                                             " EntradaSalidaMerc = @EntradaSalidaMerc," +
                                                             " PaisOrigenDestino = @PaisOrigenDestino," +
                                                             " ViaEntradaSalida = @ViaEntradaSalida," +
                                                             " TotalDistRec = @TotalDistRec," +
                                                             " IdGuidCartaPorte = @IdGuidCartaPorte," +
                                                             " IdGuidComprobante = @IdGuidComprobante," +
                                                             " Procedencia = @Procedencia" +
                                                              " WHERE  UUID = @UUID";
        #endregion
        /// <summary>
        /// Entity name passed to each Messages helper so the log lines say which repository the
        /// operation came from.
        /// </summary>
        private static string OPERACION_ACTUAL =  "CartaPorte";


        /// <summary>
        /// Connection injected by the caller; only delete and update run statements on it, yet most
        /// methods close it in their finally blocks.
        /// </summary>
        private IDbConnection _Connection;
        private Common.src.Model.Configuraciones.Configuracion _configuracion;


        /// <summary>
        /// Starts as SqlServer, but the constructor always replaces it with the value parsed from
        /// the configuration's GestorBd; it is passed with the configuration to every GetConnection
        /// call.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = TypeDB.SqlServer;

        public CartaPorteRepository( IDbConnection Connection,  Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            // Only the connection is checked here; configuracion is dereferenced below, so a null
            // one fails there with a NullReferenceException rather than this
            // ArgumentNullException.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;

             _configuracion = configuracion;

            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        public int add(CartaPorte value)
        {
            int Pregunta = 0;
            try
            {

                // A new connection per call, disposed by the using at the end, so the insert does
                // not depend on the state of the injected connection.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Execute returns the affected row count, 1 for a single successful
                        // insert; Commit is reached only if Execute did not throw, and an
                        // exception leaves the transaction uncommitted when the using disposes it.
                        Pregunta = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                // Logged only after the commit, so a failed insert produces an error entry instead
                // of this one.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {

                // The specific catches come first because C# rejects a catch for a base type
                // placed ahead of its derived type; each one logs and lets the method return 0.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (SqlException ex)
            {

              // SqlException is the System.Data.SqlClient type, so errors from another provider
              // chosen through _TypeDB reach the general catch below instead.
              LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {

                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Closes the injected connection, not the one from GetConnection, which the using
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            // 0 means nothing was inserted or an error was logged; callers cannot tell the two
            // apart from this value.
            return Pregunta;
        }

        public async Task<int> addAsync(CartaPorte value)
        {
            int Pregunta = 0;
            try
            {

                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Opening and executing are awaited, while BeginTransaction and Commit run
                    // synchronously on the same connection.
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        Pregunta = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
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

                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            // Same contract as add: the inserted row count, or 0 after a logged error, because
            // exceptions are not rethrown to the awaiting caller.
            return Pregunta;
        }

        public bool delete(string UUIDs)
        {
            int Pregunta = 0;
            try
            {
                // Runs on the injected connection with no transaction, and the UUID is bound as
                // given, unlike findOne and deleteWhereUUIDAndProcedencia, which pass it through
                // ConvertToLower.UUID first.
                Pregunta = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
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
            catch (Exception ex)
            {

                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }


            // True when at least one row went: two rows with that UUID give 2 and true, while no
            // match gives 0 and false, as does a logged error.
            return Pregunta > 0 ? true : false;
        }

        public bool deleteAll()
        {
            int Pregunta = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // No parameters are bound; every row of the table is removed in one
                        // committed statement.
                        Pregunta = connection.Execute(SQL_DELETE_All, null, transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(),  TipoLog.LOG_INFO);
            }


            // An already empty table deletes 0 rows and so returns false, the same as a failure.
            return Pregunta > 0 ? true : false;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int Pregunta = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Matches on Procedencia alone, so every CartaPorte row from that source
                        // is removed, whatever its UUID.
                        Pregunta = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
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
            catch (Exception ex)
            {

                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }


            return Pregunta > 0 ? true : false;
        }

        #region "Dispose"

        public void Dispose()

        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    // Only drops the reference; Close and Dispose are not called on the connection
                    // here.
                    _Connection = null;

                }
            }
        }
        #endregion

        public IEnumerable<CartaPorte> findAll()
        {
            IEnumerable<CartaPorte> Pregunta = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows while the connection is still open; the
                        // buffered flag true already reads them all, and the list is what survives
                        // after the using disposes the connection.
                        Pregunta = connection.Query<CartaPorte>(SQL_SELECT_All, null, transaction, true).ToList();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }


            // An empty table gives an empty list, while a logged error gives null, so callers must
            // check for null before enumerating.
            return Pregunta;
        }

        public CartaPorte findOne(string UUIDs)
        {
            CartaPorte Pregunta = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID goes through ConvertToLower.UUID before binding; FirstOrDefault
                        // takes the first row if several share it and null if none does.
                        Pregunta = connection.Query<CartaPorte>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction, true).FirstOrDefault();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);;
            }


            // Null here means either no matching row or a logged error.
            return Pregunta;
        }

        public bool update(CartaPorte instance)
        {
            int Pregunta = 0;
            try
            {
                // Like delete, runs on the injected connection with no transaction and binds the
                // UUID without ConvertToLower.UUID.
                Pregunta = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);;
            }


            // True when at least one row with that UUID was rewritten; an unknown UUID gives
            // false.
            return Pregunta > 0 ? true : false;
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
                    // The WHERE clause becomes UUID = @UUID AND Procedencia = @Procedencia, so a
                    // row is removed only when both match; the UUID is passed through
                    // ConvertToLower.UUID, and no transaction is opened around the single
                    // statement.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // One catch covers timeouts and SQL errors alike, and this LogError call passes no
                // TipoLog.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<CartaPorte> findAllProcedencia(string procedencia)
        {
            IEnumerable<CartaPorte> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Runs without a transaction; ToList reads every row before the using disposes
                    // the connection.
                    resultado = connection.Query<CartaPorte>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // An empty list when no row has that Procedencia.
            return resultado;
        }
    }
}
