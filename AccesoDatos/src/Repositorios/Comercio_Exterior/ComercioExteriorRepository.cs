/*
 * Stores and reads rows of the comercioExterior table with Dapper. Most methods get a new
 * DbConnection from DBConnection.GetConnection, using the stored configuration and the engine type
 * parsed in the constructor. They open it, run one statement inside a transaction, commit, and
 * write a debug log. delete and update instead run directly on the injected _Connection with no
 * transaction. Every data method catches exceptions, logs them, and returns a default value (0,
 * false or null) instead of rethrowing, so callers must treat those defaults as possible failures.
 */
using Common.DataBases;
using Dapper;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Common.Enum;
using Common.src.Enum;
using Common.src.Entidades.Comercio_Exterior;
using AccesoDatos.src.Contratos.Comercio_Exterior;
using System.Collections.Generic;
using System.Linq;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;

/*
 * ComercioExterior
 * */
namespace AccesoDatos.src.Repositorios.Comercio_Exterior
{
    public class ComercioExteriorRepository : IComercioExteriorRepository
    {
        #region CONSTANTES
        private static string SQL_SELECT_All = "Select * From comercioExterior";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM comercioExterior WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM comercioExterior WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM comercioExterior  WHERE UUID = @UUID";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM comercioExterior WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_All = "DELETE FROM comercioExterior";
        private static string SQL_DELETE_WHERE = "DELETE FROM comercioExterior WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM comercioExterior WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_INSERT = @"INSERT INTO comercioExterior (idGuidComercioExterior,version,motivoTraslado,tipoOperacion,claveDePedimento,certificadoOrigen,numeroCertificadoOrigen,numeroExportadorConfiable,incoterm,subdivision,observaciones,tipoCambioUSD,totalUSD,IdGuidComprobante,UUID,Procedencia)values(@idGuidComercioExterior,@version,@motivoTraslado,@tipoOperacion,@claveDePedimento,@certificadoOrigen,@numeroCertificadoOrigen,@numeroExportadorConfiable,@incoterm,@subdivision,@observaciones,@tipoCambioUSD,@totalUSD,@IdGuidComprobante,@UUID,@Procedencia); ";
        /// <summary>
        /// UUID is the only filter, so every row sharing the instance's UUID is overwritten, and
        /// all other listed columns, including Procedencia, are replaced with the instance's
        /// values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE comercioExterior SET idGuidComercioExterior = @idGuidComercioExterior,  version = @version,  motivoTraslado = @motivoTraslado,  tipoOperacion = @tipoOperacion,  claveDePedimento = @claveDePedimento,  certificadoOrigen = @certificadoOrigen,  numeroCertificadoOrigen = @numeroCertificadoOrigen,  numeroExportadorConfiable = @numeroExportadorConfiable,  incoterm = @incoterm,  subdivision = @subdivision,  observaciones = @observaciones,  tipoCambioUSD = @tipoCambioUSD,  totalUSD = @totalUSD,  IdGuidComprobante = @IdGuidComprobante,  Procedencia = @Procedencia WHERE  UUID = @UUID";
        /// <summary>
        /// Operation name passed to every message builder, so log lines for this repository carry
        /// the table name.
        /// </summary>
        private static string OPERACION_ACTUAL = "comercioExterior";
        #endregion
        #region VARIABLES DE CLASE
        /// <summary>
        /// Injected connection. delete and update use it directly, and every finally block except
        /// the one in findAllProcedencia closes it, even in methods that opened their own
        /// connection instead.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The Sqlite default is always overwritten in the constructor. This value is handed to
        /// DBConnection.GetConnection to choose the provider.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;
        #endregion

        public ComercioExteriorRepository(IDbConnection Connection, Configuracion configuracion)
        { 
            // Only Connection is checked. A null configuracion, or one with a null Server, throws
            // NullReferenceException on the next lines instead.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once here, so a change to GestorBd after construction has no effect on this
            // instance.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #region CRUD
        #region CREATE/INSERT
        /// <summary>
        /// Guarda la entidad en la base de datos
        /// </summary>
        /// <param name="value"></param>
        /// <returns>int. database effected rows</returns>
        public int add(ComercioExterior value)
        {
            // Stays 0 when an exception is caught, so callers see 0 affected rows rather than an
            // error.
            int resultado = 0;
            {
                try
                {
                    using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        // The connection is opened before BeginTransaction, which needs an open
                        // connection.
                        connection.Open();
                        using (DbTransaction transaction = connection.BeginTransaction())
                        {
                            // Execute returns the affected-row count, which is 1 for a successful
                            // single-row insert.
                            resultado = connection.Execute(SQL_INSERT, value, transaction);
                            // Without Commit, disposing the transaction at the end of the using
                            // would roll the insert back.
                            transaction.Commit();
                        }
                    }
                    // Reached only after the using blocks finish without throwing, so this debug
                    // line means the insert was committed.
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
                }
                catch (System.TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE()); }
            }
            // Returns 1 after a committed insert and 0 after any logged exception.
            return resultado;
        }
        /// <summary>
        /// Async twin of add with the same statement, transaction, logging and error handling. Only
        /// the open and execute calls are awaited.
        /// </summary>
        public async Task<int> addAsync(ComercioExterior value)
        {
            int resultado = 0;

            {
                try
                {
                    using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {

                        await connection.OpenAsync();
                        using (DbTransaction transaction = connection.BeginTransaction())
                        {
                            // The awaited ExecuteAsync runs within the same transaction object, so
                            // the Commit below covers it.
                            resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                            transaction.Commit();
                        }
                    }
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
                }
                catch (System.TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE()); }
            }
            // Because exceptions are caught inside the method, the returned task completes with 0
            // instead of faulting.
            return resultado;
        }
        #endregion

        #region DELETE
        /// <summary>
        /// Deletes rows whose UUID equals the given string, using the injected connection and no
        /// explicit transaction.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            {
                try
                {
                    // Dapper opens a closed connection for the call and closes it again. The
                    // finally block also closes _Connection afterwards.
                    resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
                }
                catch (System.TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE()); }
            }
            // Converts the row count to a flag. Two rows deleted gives 2 >= 1, which is true. No
            // matching row and a logged exception both give false.
            return resultado >= 1;
        }
        /// <summary>
        /// Removes every row of comercioExterior inside one committed transaction.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            {
                try
                {
                    using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        connection.Open();
                        using (DbTransaction transaction = connection.BeginTransaction())
                        {
                            // No parameters are needed, so null is passed and the transaction is
                            // supplied positionally.
                            resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                            transaction.Commit();
                        }
                    }
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));
                }
                catch (System.TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));

                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));

                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE()); }
            }
            // An already empty table deletes 0 rows and returns false, the same value returned
            // after an error.
            return resultado >= 1;
        }
        /// <summary>
        /// Deletes all rows with the given Procedencia in one transaction. The result is true when
        /// at least one row was removed.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            {
                try
                {
                    using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        connection.Open();
                        using (DbTransaction transaction = connection.BeginTransaction())
                        {
                            resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                            transaction.Commit();
                        }
                    }
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));

                }
                catch (System.TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));

                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE()); }
            }
            return resultado >= 1;
        }


        /// <summary>
        /// Deletes only rows that match both the UUID (passed as instance) and the Procedencia, so
        /// a matching UUID from another Procedencia is kept.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            {
                try
                {
                    using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        connection.Open();
                        using (DbTransaction transaction = connection.BeginTransaction())
                        {
                            // The anonymous object's member names UUID and Procedencia must match
                            // the @UUID and @Procedencia placeholders in the statement.
                            resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                            transaction.Commit();
                        }
                    }
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));

                }
                catch (TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE()); }
            }
            // True when one or more rows matched both conditions, and false for no match or after
            // a logged exception.
            return resultado >= 1;
        }
        #endregion

        #region DISPOSE
        /// <summary>
        /// Libera De memoria La Coneccion
        /// </summary>
        public void Dispose()
        {
            // Releases this instance's resources, then tells the garbage collector no finalization
            // is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// When disposing is true, only the reference to the injected connection is cleared. The
        /// connection is neither closed nor disposed here, so its owner still controls its
        /// lifetime.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    // After this, delete, update and the finally blocks that use _Connection would
                    // throw, and those errors are caught and logged in the try blocks.
                    _Connection = null;
                }
            }
        }
        #endregion

        #region FIND / SELECT
        /// <summary>
        /// Returns all rows as a list, or null when an exception was logged. An empty table gives
        /// an empty list, not null.
        /// </summary>
        public IEnumerable<ComercioExterior> findAll()
        {
            IEnumerable<ComercioExterior> valores = null;
            {
                try
                {
                    using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        connection.Open();
                        using (DbTransaction transaction = connection.BeginTransaction())
                        {
                            // ToList materializes the rows before the transaction and connection
                            // are disposed at the end of the using blocks.
                            valores = connection.Query<ComercioExterior>(SQL_SELECT_All, null, transaction).ToList();
                            // Committing a read-only transaction changes no data. It simply ends
                            // the transaction before disposal.
                            transaction.Commit();
                        }
                    }
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));

                }
                catch (System.TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE()); }
            }
            // Callers must check for null before enumerating, because null signals a logged error.
            return valores;
        }
        /// <summary>
        /// Looks up a single row by UUID, returning the first match or null.
        /// </summary>
        public ComercioExterior findOne(string UUIDs)
        {
            ComercioExterior valor = null;
            {
                try
                {
                    using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        connection.Open();
                        using (DbTransaction transaction = connection.BeginTransaction())
                        {
                            // The UUID is passed through ConvertToLower.UUID before binding.
                            // FirstOrDefault yields null when no row matches and the first row
                            // when several share the UUID.
                            valor = connection.Query<ComercioExterior>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                            transaction.Commit();
                        }
                    }
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
                }
                catch (System.TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL)); }
            }
            // Null means either no matching row or a logged exception, and the two cases cannot be
            // told apart here.
            return valor;
        }
        #endregion

        #region UPDATE
        /// <summary>
        /// Writes every mapped column of instance to the rows matching instance.UUID, on the
        /// injected connection and without a transaction.
        /// </summary>
        public bool update(ComercioExterior instance)
        {

            int resultado = 0;
            {
                try
                {
                    // The instance object itself supplies all parameters, including @UUID for the
                    // WHERE clause. A null or unmatched UUID updates 0 rows.
                    resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                    Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.UPDATE(OPERACION_ACTUAL));

                }
                catch (System.TimeoutException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (SqlException ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
                }
                catch (Exception ex)
                {
                    Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
                }
                finally { _Connection.Close(); Common.Loggin.LoggerService.LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL)); }
            }
            // True when at least one row was updated. An unmatched UUID or a logged exception
            // gives false.
            return resultado >= 1;
        }
        #endregion
        #endregion

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ComercioExterior> findAllProcedencia(string procedencia)
        {
            // Stays null if opening or querying throws. This method has no transaction and no
            // finally block, and it leaves _Connection untouched.
            IEnumerable<ComercioExterior> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // ToList materializes the results while the connection is still open. A
                    // Procedencia with no rows yields an empty list rather than null.
                    resultado = connection.Query<ComercioExterior>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Every exception type is logged with the same generic message here, with no
                // separate timeout or SQL branches.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }
    }
}
