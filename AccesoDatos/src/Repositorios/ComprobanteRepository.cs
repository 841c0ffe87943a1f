/*
 * Reads and writes rows of the Comprobantes table through Dapper, and through SqlKata for two
 * filtered listings. Every public method follows the same path. It gets a DbConnection from
 * DBConnection.GetConnection using the stored configuration and database type, opens it, runs one
 * statement inside a transaction and commits. The using blocks then dispose the transaction and
 * the connection. Most failures are logged and turned into a default result (0, false, null or an
 * empty string); add rethrows instead, and delete lets exceptions other than timeouts and
 * SqlException propagate. The injected connection is only closed in each finally block and
 * released by Dispose; no statement ever runs on it.
 */
using Common.Contratos;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using SqlKata.Execution;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios
{
    public class ComprobanteRepository : IComprobanteRepository, ICRUD_CFDI<Comprobante>, ICRUD<Comprobante>, IFindFirstUUIDAndProcedencia<Comprobante>, IFindListProcedencia<Comprobante>, IAddAsync<Comprobante>, IDisposable
    {
        /// <summary>
        /// Connection supplied by the caller. Every method closes it in its finally block and
        /// Dispose releases it, but all queries run on separate connections taken from
        /// DBConnection.GetConnection.
        /// </summary>
        private IDbConnection _Connection;
        #region PROPIEDADES
        /// <summary>
        /// Label passed to the Utilerias.Messages helpers for every debug and error entry this
        /// repository writes.
        /// </summary>
        private static string OPERACION_ACTUAL = "Comprobantes";
        /// <summary>
        /// Plain full-table read used by findAll; the columns map to Comprobante properties by
        /// name.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM comprobantes";
        /// <summary>
        /// Base text for findWHere. It joins each comprobante to Emisores and Receptores on UUID
        /// with INNER JOINs, so a comprobante lacking either row never appears. The results are
        /// mapped into Comprobante alone, so emisor and receptor columns only fill Comprobante
        /// properties of the same name. The trailing space lets caller text be appended directly.
        /// </summary>
        private static string SQL_SELECT_WHERE = "SELECT   c.*, ce.UUID as idUUID, ce.*, cr.UUID as idUUID, cr.*  FROM Comprobantes c  INNER JOIN Emisores ce ON c.UUID = ce.UUID  INNER JOIN Receptores cr ON c.UUID = cr.UUID  ";
        /// <summary>
        /// Used by both findAnByUUIDAndProcedencia variants; a row must match both the UUID and the
        /// Procedencia.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM Comprobantes "
            + " WHERE UUID = @UUID AND Procedencia = @Procedencia";
        /// <summary>
        /// Full-row lookup by UUID, used by findOne and findOneAsync.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Comprobantes WHERE UUID = @UUID";
        /// <summary>
        /// Reads only the UUID column, so findOneUUID yields either null or an object whose other
        /// properties keep their defaults.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID_IsExiste = "SELECT UUID FROM Comprobantes WHERE UUID = @UUID";
        /// <summary>
        /// Every row of one Procedencia, read by findAllProcedencia.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM Comprobantes WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Selects only UUID and Procedencia, so objects returned by findAllUUIDProcedencia carry
        /// nothing else.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID_PROCEDENCIA = "SELECT UUID, Procedencia FROM Comprobantes WHERE UUID = @UUID and Procedencia = @Procedencia";
        /// <summary>
        /// Single Status column read by findWhereEstatus and findWhereEstatusAsync.
        /// </summary>
        private static string SQL_SELECT_WHERE_ESTATUS = "SELECT Status FROM Comprobantes WHERE UUID = @UUID";
        /// <summary>
        /// No WHERE clause: deleteAll empties the whole table in one statement.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM Comprobantes";
        /// <summary>
        /// Matches on UUID alone, so rows sharing that UUID under any Procedencia are all removed.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM Comprobantes WHERE UUID = @UUID ";
        /// <summary>
        /// Narrower delete: a row is removed only when both its UUID and its Procedencia match.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM Comprobantes WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        /// <summary>
        /// Removes every row carrying the given Procedencia, whatever its UUID.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Comprobantes WHERE  Procedencia = @Procedencia ";
        private static string SQL_INSERT = "INSERT INTO Comprobantes (UUID,IdGuidComprobante,Version,Fecha,Sello,NumeroCertificado,Certificado, SubTotal,TotalRetenidoIVA,TotalRetenidoIEPS,TotalRetenidoISR,TotalRetenidos,TotalTrasladadoIVA,TotalTrasladadoIEPS,TotalTrasladado,Total,TipoComprobante,Serie,Folio,FormaPago,CondicionesPago,Descuento,MotivoDescuento,TipoCambio,Moneda,MetodoPago,LugarExpedicion,NumeroCuentaPago,FolioFiscalOriginal,SerieFolioFiscalOriginal,FechaFolioFiscalOrig,MontoFolioFiscalOrig,Confirmacion,Status,PacCertificador,PathFull,Descripcion,FechaCancelacion,FechaProcesado,Movimiento,TotalTrasladadoIVAExento,TotalTrasladadoIVACero,TotalTrasladadoIVAOcho,TotalTrasladadoIVADieciseis,Exportacion,Motivo,UUIDSutitucion,Cancelable,EstatusCancelacion,Procedencia)VALUES (@UUID,@IdGuidComprobante,@Version,@Fecha,@Sello,@NumeroCertificado,@Certificado,@SubTotal,@TotalRetenidoIVA,@TotalRetenidoIEPS,@TotalRetenidoISR,@TotalRetenidos,@TotalTrasladadoIVA,@TotalTrasladadoIEPS,@TotalTrasladado,@Total,@TipoComprobante,@Serie,@Folio,@FormaPago,@CondicionesPago,@Descuento,@MotivoDescuento,@TipoCambio,@Moneda,@MetodoPago,@LugarExpedicion,@NumeroCuentaPago,@FolioFiscalOriginal,@SerieFolioFiscalOriginal,@FechaFolioFiscalOrig,@MontoFolioFiscalOrig,@Confirmacion, @Status,@PacCertificador,@PathFull,@Descripcion,@FechaCancelacion,@FechaProcesado,@Movimiento,@TotalTrasladadoIVAExento,@TotalTrasladadoIVACero,@TotalTrasladadoIVAOcho,@TotalTrasladadoIVADieciseis,@Exportacion,@Motivo,@UUIDSutitucion,@Cancelable,@EstatusCancelacion,@Procedencia);";

        /// <summary>
        /// Overwrites every listed column, Procedencia included, from the passed instance; UUID
        /// serves only as the key. Any property left unset on the instance is written as its
        /// default value, replacing what was stored.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE Comprobantes SET Version = @Version,  IdGuidComprobante = @IdGuidComprobante,  Fecha = @Fecha,  Sello = @Sello,  NumeroCertificado = @NumeroCertificado,  Certificado = @Certificado,  SubTotal = @SubTotal, TotalRetenidoIVA = @TotalRetenidoIVA,TotalRetenidoIEPS = @TotalRetenidoIEPS,TotalRetenidoISR = @TotalRetenidoISR,TotalRetenidos = @TotalRetenidos,TotalTrasladadoIVA = @TotalTrasladadoIVA,TotalTrasladadoIEPS = @TotalTrasladadoIEPS,TotalTrasladado = @TotalTrasladado, Total = @Total,  TipoComprobante = @TipoComprobante,  Serie = @Serie,  Folio = @Folio,  FormaPago = @FormaPago,  CondicionesPago = @CondicionesPago,  Descuento = @Descuento,  MotivoDescuento = @MotivoDescuento,  TipoCambio = @TipoCambio,  Moneda = @Moneda,  MetodoPago = @MetodoPago,  LugarExpedicion = @LugarExpedicion,  NumeroCuentaPago = @NumeroCuentaPago,  FolioFiscalOriginal = @FolioFiscalOriginal,  SerieFolioFiscalOriginal = @SerieFolioFiscalOriginal,  FechaFolioFiscalOrig = @FechaFolioFiscalOrig,  MontoFolioFiscalOrig = @MontoFolioFiscalOrig,  Confirmacion = @Confirmacion,  Status = @Status,  PacCertificador = @PacCertificador,  PathFull = @PathFull,  Descripcion = @Descripcion,  Procedencia = @Procedencia, FechaProcesado = @FechaProcesado, FechaCancelacion = @FechaCancelacion,  Exportacion=@Exportacion, Motivo=@Motivo, UUIDSutitucion=@UUIDSutitucion, Cancelable=@Cancelable, EstatusCancelacion=@EstatusCancelacion, Movimiento = @Movimiento WHERE  UUID = @UUID";
        /// <summary>
        /// Touches only Descuento and MotivoDescuento of the rows with the given UUID.
        /// </summary>
        private static string SQL_UPDATE_SET_MotivoDescuentoYDescuento = "UPDATE Comprobantes SET Descuento = @Descuento,  MotivoDescuento = @MotivoDescuento  WHERE  UUID = @UUID";
        /// <summary>
        /// Shared by updateEstatusYFechaCancelacion, updateColumnas and updateColumnasAsync; all
        /// three supply values by the placeholder names shown here.
        /// </summary>
        private static string SQL_UPDATE_SET_EstatusYFechaCancelacion = "UPDATE Comprobantes SET FechaCancelacion = @FechaCancelacion,  PacCertificador = @PacCertificador,  Status = @Status  WHERE  UUID = @UUID";
        /// <summary>
        /// Shared by updateEstatus and updateEstatusAsync; sets the three cancellation-related
        /// columns together.
        /// </summary>
        private static string SQL_UPDATE_SET_UUID_Estatus = "UPDATE Comprobantes SET Status = @Status, Cancelable = @Cancelable, EstatusCancelacion = @EstatusCancelacion WHERE  UUID = @UUID";
        /// <summary>
        /// Rewrites the four IVA breakdown columns only. The other totals, such as
        /// TotalTrasladadoIVA, are left as they are.
        /// </summary>
        private static string SQL_UPDATE_SET_UUID_DesgloseImporteTrasladadosIVA = "UPDATE Comprobantes SET TotalTrasladadoIVAExento = @TotalTrasladadoIVAExento, TotalTrasladadoIVACero = @TotalTrasladadoIVACero, TotalTrasladadoIVAOcho = @TotalTrasladadoIVAOcho, TotalTrasladadoIVADieciseis = @TotalTrasladadoIVADieciseis  WHERE  UUID = @UUID";

        /// <summary>
        /// The constructor always assigns this from its BD argument, so the initializer never
        /// survives; when the argument is omitted the field ends up null.
        /// </summary>
        private readonly string _BD = "Sqlite";
        /// <summary>
        /// Parsed once from the configured GestorBd text. It picks the connection kind in every
        /// GetConnection call and the SqlKata compiler in the two builder-based queries.
        /// </summary>
        private readonly TypeDB _typeDB;
        /// <summary>
        /// Passed with _typeDB to every GetConnection call, so each method connects with the same
        /// settings.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        #endregion

        /// <summary>
        /// configuracion must be non-null and carry a Server section, because GestorBd is read
        /// here. A null configuracion fails with NullReferenceException, since only the connection
        /// is checked explicitly.
        /// </summary>
        public ComprobanteRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion, string BD = null)
        {
            // The check matters because every method calls _Connection.Close() in its finally
            // block.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            // Overwrites the "Sqlite" initializer; with the default argument the stored value is
            // null.
            _BD = BD;
            _configuracion = configuracion;
            // Parsed once here and never re-read, so a later change to the configuration's
            // GestorBd does not affect this instance.
            _typeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region PUBLIC

        /// <summary>
        /// Agregar elemento a la cola de la BD
        /// </summary>
        /// <value></value>
        public int add(Comprobante value)
        {
            // Row count reported by the INSERT: 1 when a row is written. It stays 0 only if the
            // insert never runs, and in that case the method throws rather than return.
            int resultado = 0;
            try
            {
                // A null value is rejected before any connection is obtained.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Each call takes its own connection from GetConnection. The using disposes it
                // even when an exception escapes.
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    // The insert becomes visible only at Commit. If Execute throws, Commit is
                    // skipped and disposing the uncommitted transaction rolls it back.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper binds each @placeholder in SQL_INSERT to the property of value
                        // with the same name.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException tout)
            {
                // Rethrown as a new TimeoutException that carries only the message, so the
                // original stack trace is not passed on.
                throw new TimeoutException(tout.Message);
            }
            catch (Exception ex)
            {
                // Every other failure is rethrown as a plain Exception whose message has the row's
                // UUID and PathFull appended.
                throw new Exception(ex.Message + value.UUID + " " + value.PathFull);
            }
            finally
            {
                // Runs on success and on failure. It closes the injected connection, not the one
                // used above, which the using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // Reached only on success, because both catch blocks rethrow.
            return resultado;
        }
        /// <summary>
        /// Agregar elemento
        /// a la cola de la BD Asincrono
        /// </summary>
        /// <value></value>
        public async Task<int> addAsync(Comprobante value)
        {
            // Stays 0 whenever anything fails, because every exception below is logged and
            // swallowed. Unlike add, a caller learns of failure only through this 0.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    // OpenAsync and ExecuteAsync free the calling thread while waiting;
                    // BeginTransaction and Commit still run synchronously.
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        // Commit comes after the awaited insert; an exception before it leaves the
                        // transaction uncommitted, and disposal rolls it back.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            // Example: a successful insert returns 1, while a duplicate-key rejection is logged
            // and returns 0.
            return resultado;
        }
        /// <summary>        
        /// Eliminar donde UUID
        /// </summary>
        /// <param name="sqlCondiction">UUID del comprobante</param>
        /// <returns>TRUE si tuvo exito OR FALSE si fallo</returns>
        public bool delete(string sqlCondiction)
        {
            // Receives the affected-row count; it stays 0 when an exception is caught.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The argument is bound unchanged, without the ConvertToLower.UUID step
                        // the lookup methods apply, so it is compared with stored UUIDs exactly as
                        // passed.
                        resultado = connection.Execute(SQL_DELETE_WHERE, new { UUID = sqlCondiction }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // Example: two rows sharing the UUID give 2 and return true. No matching row gives 0
            // and returns false, the same result as a logged failure.
            return resultado >= 1;
        }
        /// <summary>
        /// Eliminar todos
        /// </summary>
        /// <returns>
        /// TRUE SI se ELIMINO Correctamente
        /// FALSE SI NO se ELIMINO Correctamente
        /// </returns>
        public bool deleteAll()
        {
            // Counts every removed row; a caught failure leaves it at 0.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The null parameter object matches a statement that has no placeholders.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // Example: a table holding 5 rows gives 5 and returns true. An already empty table
            // gives 0 and returns false, even though nothing failed.
            return resultado >= 1;
        }

        /// <summary>
        /// Buscar Todos Encuentra * 
        /// </summary>
        public System.Collections.Generic.IEnumerable<Comprobante> findAll()
        {
            // Null remains the result only when the query fails. A successful query with no rows
            // yields an empty list, so callers can tell the two cases apart.
            System.Collections.Generic.IEnumerable<Comprobante> resultado = null;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList reads every row while the connection and transaction are still
                        // open, so the returned list does not depend on the disposed connection.
                        resultado = connection.Query<Comprobante>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Buscar donde UUID y Procedencia  * 
        /// </summary>
        public System.Collections.Generic.IEnumerable<Comprobante> findAllUUIDProcedencia(string uuid, string procedencia)
        {
            // Null after a logged failure, an empty list when nothing matches.
            System.Collections.Generic.IEnumerable<Comprobante> resultado = null;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // uuid passes through ConvertToLower.UUID before binding, while
                        // procedencia is bound unchanged. Because of the narrow SELECT, only UUID
                        // and Procedencia are populated on each returned object.
                        resultado = connection.Query<Comprobante>(SQL_SELECT_WHERE_UUID_PROCEDENCIA, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logs the same SELECT_ALL message as findAll, so the log does not distinguish
                // this filtered read.
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Encontrar comprobantes por campos 
        /// de la tabla COMPROBANTES con su emisor y receptor
        /// </summary>
        /// <param name="whereConditions">
        /// Condicionales para donde, incluyendo WHERE.
        /// </param>
        public System.Collections.Generic.IEnumerable<Comprobante> findWHere(string whereConditions)
        {
            // Null after a logged failure; a query that matches nothing gives an empty list.
            System.Collections.Generic.IEnumerable<Comprobante> resultado = null;
            try
            {
                // whereConditions is appended verbatim with no parameters, so it must begin with
                // WHERE or another clause valid after the joins. It may refer to the aliases c, ce
                // and cr. An empty string returns every comprobante that has both an emisor and a
                // receptor.
                string sql = SQL_SELECT_WHERE + whereConditions;
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The parameter object is null, so any value used in the condition has to
                        // be written into the text itself.
                        resultado = connection.Query<Comprobante>(sql, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>        
        /// Buscar comprobante por UUID y PROCEDENCIA 
        /// </summary>       
        public Comprobante findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            // Remains null when no row matches or when a failure is logged.
            Comprobante resultado = null;
            try
            {

                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {

                        // FirstOrDefault gives null when no row matches both values, and only the
                        // first row when several do. The uuid is normalized by ConvertToLower.UUID
                        // and procedencia is bound as given.
                        resultado = connection.Query<Comprobante>(SQL_SELECT_WHERE_UUIDAndProcedencia, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                // Uses the CONEXION_CLOSE overload that takes the operation name, as the lookup
                // and update methods do.
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>        
        /// Buscar comprobante por UUID Y Procedencia ASYNC
        /// </summary>       
        public async Task<Comprobante> findAnByUUIDAndProcedenciaAsync(string UUIDs, string procedencia)
        {
            // Null when no row matches or when any exception is logged.
            Comprobante conceptos = null;
            try
            {
                // Declared outside the using so the first row can be taken after the connection
                // and transaction are gone.
                System.Collections.Generic.IEnumerable<Comprobante> result = null;
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The same statement and the same uuid normalization as the synchronous
                        // findAnByUUIDAndProcedencia.
                        result = await connection.QueryAsync<Comprobante>(SQL_SELECT_WHERE_UUIDAndProcedencia, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                // The null check only guards FirstOrDefault; an empty result still leaves
                // conceptos null.
                if (result != null)
                {
                    conceptos = result.FirstOrDefault();
                }
                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return conceptos;
        }

        /// <summary>        
        /// Buscar comprobante donde UUID 
        /// </summary>
        public Comprobante findOne(string UUIDs)
        {
            // Null when the UUID is absent or a failure was logged.
            Comprobante resultado = null;
            try
            {

                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {

                        // The first full row whose UUID equals the normalized argument, or null.
                        // No debug entry is written on success here, only errors and the close
                        // message.
                        resultado = connection.Query<Comprobante>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>        
        /// Buscar comprobante donde UUID ASINCRONO
        /// </summary>        
        public async Task<Comprobante> findOneAsync(string UUIDs)
        {
            // Null when the UUID is absent or a failure was logged.
            Comprobante conceptos = null;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Same statement and normalization as findOne, awaited instead of
                        // blocking.
                        System.Collections.Generic.IEnumerable<Comprobante> response = await connection.QueryAsync<Comprobante>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }, transaction);
                        transaction.Commit();
                        // The first row is taken after Commit but while the connection is still
                        // open.
                        if (response != null)
                        {
                            conceptos = response.FirstOrDefault();
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return conceptos;
        }

        /// <summary>        
        /// Buscar comprobante donde UUID 
        /// </summary>
        public Comprobante findOneUUID(string UUIDs)
        {
            // Null means no row carries the UUID, or a failure was logged.
            Comprobante resultado = null;
            try
            {

                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {

                        // Only the UUID column is read. The returned Comprobante serves as an
                        // existence test: null when absent, otherwise an object whose sole
                        // populated property is UUID.
                        resultado = connection.Query<Comprobante>(SQL_SELECT_WHERE_UUID_IsExiste, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Actualizar comprobante donde UUID
        /// </summary>
        /// <param name="instance">comprobante</param>
        public bool update(Comprobante instance)
        {
            // Count of rows rewritten; 0 when the UUID is not found or a failure is logged.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Every placeholder of SQL_UPDATE_SET_UUIDs is bound from instance. The
                        // stored row is replaced column by column, so properties never loaded into
                        // instance overwrite stored data with null or zero.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // false covers both a missing UUID and a logged failure; callers cannot tell them
            // apart from the result.
            return resultado >= 1;
        }

        /// <summary>
        /// Actualizar descuento y motivo de descuento donde UUID = '"@UUID"'   
        /// </summary>
        /// <param name="uuid">uuid</param>
        /// <param name="motivoDescuento">motivoDescuento</param>
        /// <param name="descuento">descuento</param>
        public bool updateMotivoDescuentoYDescuento(string uuid, string motivoDescuento, double descuento)
        {
            // Rows changed; 0 if none match or the update fails.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Only the two discount columns change. uuid is compared as given, with no
                        // ConvertToLower.UUID step.
                        resultado = connection.Execute(SQL_UPDATE_SET_MotivoDescuentoYDescuento, new { UUID = uuid, MotivoDescuento = motivoDescuento, Descuento = descuento }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // Example: one matching row gives 1 and returns true; a UUID that is not stored gives
            // 0 and returns false.
            return resultado >= 1;
        }

        /// <summary>        
        /// Eliminar todos donde
        /// Procedencia y 
        /// UUID 
        /// </summary>
        /// <param name="uuid">uuid</param>
        /// <param name="procedencia">procedencia</param>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // Rows removed; a caught failure leaves it at 0.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both values must match, so rows with the same UUID under a different
                        // Procedencia stay in place. Neither value is normalized before binding.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // true means at least one row with that UUID and Procedencia was deleted.
            return resultado >= 1;
        }
        /// <summary>
        /// Eliminar filas
        /// donde PROCEDENCIA 
        /// </summary>
        /// <param name="procedencia">procedencia</param>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Rows removed; a caught failure leaves it at 0.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Removes every row of that Procedencia in one statement inside one
                        // transaction; a failure midway rolls the whole delete back.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // Example: a Procedencia with 40 rows gives 40 and returns true; an unused Procedencia
            // gives 0 and returns false.
            return resultado >= 1;
        }
        /// <summary>
        /// Returns every row whose Procedencia equals the argument. The result is null after a
        /// logged failure and an empty list when nothing matches.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Comprobante> findAllProcedencia(string procedencia)
        {
            System.Collections.Generic.IEnumerable<Comprobante> resultado = null;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Comprobante>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Builds a SqlKata query over the table aliased as Comprobantes and hands it, with
        /// parametrosBusquedaSQL, procedencia and orderBy, to JoinUtil.joinUUIDCFDISATOrCFDILocal
        /// to extend. It then restricts the result to the given Procedencia. orderBy defaults to
        /// "ASC" and is passed through unchanged.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Comprobante> findAllProcedenciaFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            // Null after a logged failure; a query with no matches gives an empty sequence.
            System.Collections.Generic.IEnumerable<Comprobante> resultado = null;

            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    // The factory compiles the query with the compiler
                    // KataCompilerFactory.selectDB picks for _typeDB and runs it on this
                    // connection. 30 is its default command timeout in seconds.
                    SqlKata.Execution.QueryFactory db = new SqlKata.Execution.QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_typeDB), 30);
                    // The alias equals the table name, so later clauses can qualify columns as
                    // Comprobantes.X.
                    SqlKata.Query query = db.Query("Comprobantes as Comprobantes");
                    // The query returned by JoinUtil replaces the local one, and the Procedencia
                    // filter below is added to that returned query.
                    query = Common.src.Utilerias.Consultas.JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "Comprobantes", orderBy);
                    // Qualified with the alias so the column name stays unambiguous once joined
                    // tables are present.
                    query = query.Where("Comprobantes.Procedencia", procedencia);
                    // Building the query needs no open connection; the connection is opened only
                    // right before execution.
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The second argument is the command timeout in seconds for this call
                        // only, overriding the factory's 30.
                        resultado = query.Get<Comprobante>(transaction, 10000000);
                        transaction.Commit();
                    }
                    // Logged inside the using, so it is written only when the query completed
                    // without an exception.
                    LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Buscar donde la version es distinta a la indicada
        /// </summary>
        /// <param name="version">version</param>
        /// <returns></returns>
        public async Task<System.Collections.Generic.IEnumerable<Comprobante>> findAllVersionFullAsync(string version)
        {
            // Null after a logged failure, an empty sequence when every row already has the given
            // version.
            System.Collections.Generic.IEnumerable<Comprobante> lista = null;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    // Same factory setup as findAllProcedenciaFull: compiler chosen from _typeDB,
                    // default timeout of 30 seconds.
                    SqlKata.Execution.QueryFactory db = new SqlKata.Execution.QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_typeDB), 30);
                    SqlKata.Query query = db.Query("Comprobantes");
                    // Only these six columns are read; every other property of the returned
                    // objects keeps its default value.
                    query.Select("UUID", "TotalTrasladadoIVAExento", "TotalTrasladadoIVACero", "TotalTrasladadoIVAOcho", "TotalTrasladadoIVADieciseis", "PathFull");
                    // WhereNot compiles to a negated equality. Rows whose Version is NULL are
                    // excluded too, because NOT (NULL = value) does not evaluate to true in SQL.
                    query = query.WhereNot("Version", version);
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The timeout argument applies to this call alone, in seconds.
                        lista = await query.GetAsync<Comprobante>(transaction, 10000000);
                        transaction.Commit();
                    }
                    LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return lista;
        }

        /// <summary>
        /// Actualizar estatus y fecha de cancelacion        
        /// </summary>
        /// <param name="uuid">uuid</param>
        /// <param name="estatus">estatus</param>
        /// <param name="fechaCancelacion">fechaCancelacion</param>
        public bool updateEstatusYFechaCancelacion(string uuid, string estatus, DateTime? fechaCancelacion)
        {
            // Rows changed; 0 when the UUID is missing or the update fails.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // A null fechaCancelacion is bound as a database NULL, clearing any stored
                        // date. uuid is compared as given.
                        resultado = connection.Execute(SQL_UPDATE_SET_EstatusYFechaCancelacion, new { UUID = uuid, Status = estatus, FechaCancelacion = fechaCancelacion }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // false both when no row has the UUID and when an error was logged.
            return resultado >= 1;
        }

        /// <summary>
        /// Actualizar estatus
        /// </summary>
        /// <param name="uuid">uuid</param>
        /// <param name="estatus">estatus</param>
        /// <param name="cancelable">cancelable SI/NO</param>
        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            // Rows changed; 0 on no match or failure.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Sets Status, Cancelable and EstatusCancelacion on every row with that
                        // UUID, in one statement. uuid is compared without normalization.
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUID_Estatus, new { UUID = uuid, Status = estatus, Cancelable = cancelable, EstatusCancelacion = estatusCancelacion }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Unlike most methods, no close message is logged here.
                _Connection.Close();
            }
            return resultado >= 1;
        }
        /// <summary>
        /// Actualizar estatus
        /// </summary>
        /// <param name="uuid">uuid</param>
        /// <param name="estatus">estatus</param>
        /// <param name="cancelable">cancelable SI/NO</param>
        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            // Rows changed; 0 on no match or failure.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The synchronous counterpart of updateEstatusAsync, with the same
                        // statement and the same four parameters.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID_Estatus, new { UUID = uuid, Status = estatus, Cancelable = cancelable, EstatusCancelacion = estatusCancelacion }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Actualizar desglose de importes trasladados de IVA
        /// </summary>
        /// <param name="uuid">uuid</param>
        /// <param name="totalTrasladadoIVAExento">totalTrasladadoIVAExento</param>
        /// <param name="totalTrasladadoIVACero">totalTrasladadoIVACero</param>
        /// <param name="totalTrasladadoIVAOcho">totalTrasladadoIVAOcho</param>
        /// <param name="totalTrasladadoIVADieciseis">totalTrasladadoIVADieciseis</param>
        public async Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis)
        {
            // Rows changed; 0 when the UUID is absent or the update fails.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Writes the four IVA breakdown values in one statement, so they change
                        // together or not at all. These are the same four columns
                        // findAllVersionFullAsync selects alongside UUID.
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUID_DesgloseImporteTrasladadosIVA, 
                            new {   UUID = uuid, 
                                    TotalTrasladadoIVAExento = totalTrasladadoIVAExento, 
                                    TotalTrasladadoIVACero = totalTrasladadoIVACero, 
                                    TotalTrasladadoIVAOcho = totalTrasladadoIVAOcho, 
                                    TotalTrasladadoIVADieciseis = totalTrasladadoIVADieciseis }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }
            // Example: a stored UUID gives 1 and returns true; an unknown UUID gives 0 and returns
            // false.
            return resultado >= 1;
        }

        /// <summary>
        /// Si es nullo -> "" ASYNC
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns>string</returns>
        public async Task<string> findWhereEstatusAsync(string uuid)
        {
            // An empty string is returned for a null uuid, for a missing row and for any failure.
            // A found row whose Status is NULL yields null instead.
            string estatus = "";
            // Declared before the try so the general catch block can see it.
            IDbTransaction transaction = null;
            try
            {
                // A null uuid skips the query and logs an error. The FIND_ONE debug entry below is
                // still written.
                if (!(uuid is null))
                {
                    using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                    {
                        await connection.OpenAsync();
                        using (transaction = connection.BeginTransaction())
                        {
                            // Maps the single Status column into a Comprobante, or gives null when
                            // no row matches. uuid is bound exactly as passed.
                            var result = await connection.QueryFirstOrDefaultAsync<Comprobante>(SQL_SELECT_WHERE_ESTATUS, new { UUID = uuid }, transaction);
                            transaction.Commit();
                            if (result != null) estatus = result?.Status;
                        }
                    }
                }
                else
                {
                    LoggerService.LogError("UUID null en findWhereEstatusAsync comprobantes");
                }

                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Commit();
                }
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, "findWhereEstatusAsync", OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return estatus;
        }

        /// <summary>
        /// Si es nullo -> null
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns>string</returns>
        public string findWhereEstatus(string uuid)
        {
            // Starts as null. Unlike the async variant, a null uuid, a missing row and a failure
            // all return null here.
            string estatus = null;
            Comprobante comprobante = null;
            try
            {
                // A null uuid skips the query without writing any error entry.
                if (!(uuid is null))
                {
                    using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                    {
                        connection.Open();
                        using (DbTransaction transaction = connection.BeginTransaction())
                        {
                            // Only the first matching row is used; its other properties stay at
                            // their defaults because only Status is selected.
                            comprobante = connection.Query<Comprobante>(SQL_SELECT_WHERE_ESTATUS, new { UUID = uuid }, transaction).FirstOrDefault();
                            transaction.Commit();
                        }
                    }
                    // Example: a row with Status "X" returns "X"; no row leaves estatus null.
                    if (comprobante != null) estatus = comprobante.Status;
                }
                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, "findWhereEstatusAsync", OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return estatus;
        }
        /// <summary>
        /// Actualizar estatus
        /// </summary>
        /// <param name="uuid">uuid</param>
        /// <param name="estatus">estatus</param>
        public bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            // Rows changed; 0 on no match or failure.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Binds all four placeholders of SQL_UPDATE_SET_EstatusYFechaCancelacion.
                        // fechaCancelacion is a string here, so the database receives it as text
                        // rather than as a date value.
                        resultado = connection.Execute(SQL_UPDATE_SET_EstatusYFechaCancelacion, new { UUID = uuid, PacCertificador = pacCertificador, Status = estatus, FechaCancelacion = fechaCancelacion }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }
            // true once at least one row with the UUID was updated.
            return resultado >= 1;
        }
        /// <summary>
        /// Actualizar estatus
        /// </summary>
        /// <param name="uuid">uuid</param>
        /// <param name="estatus">estatus</param>
        public async Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            // Rows changed; 0 on no match or failure.
            int resultado = 0;
            try
            {
                using (DbConnection connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _typeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The awaited counterpart of updateColumnas, with the same statement and
                        // parameter names.
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_EstatusYFechaCancelacion, new { UUID = uuid, Status = estatus, PacCertificador = pacCertificador, FechaCancelacion = fechaCancelacion }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }
            return resultado >= 1;
        }
        #endregion

        /// <summary>
        /// Releases the injected connection and sets _Connection to null. No repository method may
        /// be called afterwards, because each one calls _Connection.Close() in its finally block.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Part of the standard dispose pattern; it keeps finalization suppressed should a
            // derived class add a finalizer.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// disposing is true when called from Dispose(). With false nothing happens, since the only
        /// resource held is the managed connection object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check, together with clearing the field, makes a second Dispose call do
                // nothing.
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }
    }
}
