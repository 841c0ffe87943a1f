/*
 * Keeps payment-tracking rows of invoices in ComprobantesPagos and, for an invoice UUID, reads the
 * payment documents and related CFDIs that point to it. Plain inserts, updates, deletes and
 * lookups run fixed SQL strings through Dapper. The listing search builds a SqlKata query,
 * choosing a filter builder, an ordering and an optional row limit from ParametrosBusquedaSQL.
 * Each operation opens its own connection with the database type parsed in the constructor and
 * runs inside a committed local transaction. Exceptions are logged and swallowed, so failures
 * surface as 0, false or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Pagos;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.Pago;
using Common.src.Model.Configuraciones;
using Common.src.Model.Pago;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas.BusquedaAlias;
using Common.src.Utilerias.Consultas.Pagos;
using Common.src.Utilerias.Consultas.Pagos.Limite;
using Common.src.Utilerias.Consultas.Pagos.Ordenar;
using Dapper;
using SqlKata;
using SqlKata.Execution;

namespace AccesoDatos.src.Repositorios.Pagos
{
    /// <summary>
    /// Invoices paid in parts (PPD) and their payment state, table ComprobantesPagos (DataMigrations
    /// migrations), one row per invoice UUID. The related payments come from
    /// PagoDocumentosRelacionados and the related CFDIs from CFDIRelacionado, each joined with the
    /// stored receipt that holds them (Comprobantes, Emisores, Receptores).
    /// </summary>
    public class ComprobantePagosRepository : IComprobantePagosRepository
    {
        /// <summary>
        /// Tag passed to each Messages call that takes an operation name, shared by all log lines
        /// of this repository.
        /// </summary>
        private static string OPERACION_ACTUAL = "ComprobantesPagos";

        /// <summary>
        /// Used by findAll and as the prefix that findWHereAsync extends with caller text.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM ComprobantesPagos";
        /// <summary>
        /// Every method here that takes a uuid string binds it after ConvertToLower.UUID. add and
        /// update instead bind the entity's own UUID property as it is.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM ComprobantesPagos WHERE UUID = @UUID";
        /// <summary>
        /// OrigenProcedencia is compared exactly, with no case change applied in this class.
        /// </summary>
        private static string SQL_SELECT_WHERE_ORIGEN_PROCEDENCIA = "SELECT * FROM ComprobantesPagos WHERE OrigenProcedencia = @OrigenProcedencia";
        /// <summary>
        /// Selects only the Status column, so QueryFirstOrDefault&lt;string&gt; yields the status
        /// text, or null when no row has the UUID.
        /// </summary>
        private static string SQL_SELECT_ESTATUS = "SELECT Status FROM ComprobantesPagos WHERE UUID = @UUID";
        private static string SQL_DELETE_All = "DELETE FROM ComprobantesPagos";
        /// <summary>
        /// Removes at most the rows of one invoice UUID; the returned count tells delete whether
        /// the invoice existed.
        /// </summary>
        private static string SQL_DELETE_WHERE_UUID = "DELETE FROM ComprobantesPagos WHERE UUID = @UUID";
        /// <summary>
        /// Removes every row of one origin, which may be many invoices at once.
        /// </summary>
        private static string SQL_DELETE_WHERE_ORIGEN_PROCEDENCIA = "DELETE FROM ComprobantesPagos WHERE OrigenProcedencia = @OrigenProcedencia";
        /// <summary>
        /// Each placeholder is read from the ComprobantePago property of the same name. UUID,
        /// inserted last, is the key that every UUID-based statement here matches on.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO ComprobantesPagos (RFCEmisor,RazonSocialEmisor,RFCReceptor,RazonSocialReceptor,Serie,Folio,MetodoPago,FormaPago,CondicionPago,Subtotal,Total,Fecha,TipoComprobante,Status,Moneda,TipoCambio,TipoComprobantePago,OrigenProcedencia,Movimiento,UUID) VALUES (@RFCEmisor,@RazonSocialEmisor,@RFCReceptor,@RazonSocialReceptor,@Serie,@Folio,@MetodoPago,@FormaPago,@CondicionPago,@Subtotal,@Total,@Fecha,@TipoComprobante,@Status,@Moneda,@TipoCambio,@TipoComprobantePago,@OrigenProcedencia,@Movimiento,@UUID)";
        /// <summary>
        /// Every column except UUID is overwritten. The instance must therefore carry all fields,
        /// not only the changed ones: a null property writes NULL into its column.
        /// </summary>
        private static string SQL_UPDATE_SET_UUID = "UPDATE ComprobantesPagos SET RFCEmisor = @RFCEmisor, RazonSocialEmisor = @RazonSocialEmisor, RFCReceptor = @RFCReceptor, RazonSocialReceptor = @RazonSocialReceptor, Serie = @Serie, Folio = @Folio, MetodoPago = @MetodoPago, FormaPago = @FormaPago, CondicionPago = @CondicionPago, Subtotal = @Subtotal, Total = @Total, Fecha = @Fecha, TipoComprobante = @TipoComprobante, Status = @Status, Moneda = @Moneda, TipoCambio = @TipoCambio, TipoComprobantePago = @TipoComprobantePago, OrigenProcedencia = @OrigenProcedencia, Movimiento = @Movimiento WHERE UUID = @UUID";
        /// <summary>
        /// Touches only Status, leaving every other column of the row as it was.
        /// </summary>
        private static string SQL_UPDATE_SET_ESTATUS = "UPDATE ComprobantesPagos SET Status = @Status WHERE UUID = @UUID";
        /// <summary>
        /// Touches only Movimiento for one UUID.
        /// </summary>
        private static string SQL_UPDATE_SET_MOVIMIENTO = "UPDATE ComprobantesPagos SET Movimiento = @Movimiento WHERE UUID = @UUID";
        /// <summary>
        /// Touches only TipoComprobantePago for one UUID.
        /// </summary>
        private static string SQL_UPDATE_SET_TIPO_COMPROBANTE_PAGO = "UPDATE ComprobantesPagos SET TipoComprobantePago = @TipoComprobantePago WHERE UUID = @UUID";
        private static string SQL_UPDATE_SET_OrigenProcedencia = "UPDATE ComprobantesPagos SET OrigenProcedencia = @OrigenProcedencia WHERE OrigenProcedencia = @OrigenProcedenciaTodos";
        /// <summary>
        /// Starts from PagoDocumentosRelacionados, so an entry is returned even when its payment
        /// receipt is not stored. In that case the LEFT JOINs on UUID plus Procedencia leave the
        /// receipt, issuer and receiver columns NULL. FechaPago falls back from the document's own
        /// date to the Pago row's date. DISTINCT drops identical rows that the joins can produce.
        /// </summary>
        private static string SQL_SELECT_DOCUMENTOS_RELACIONADOS = "SELECT DISTINCT dr.UUID AS UUIDComprobante, dr.IdDocumento AS UUIDDocumentoRelacionado, COALESCE(dr.FechaPago, p.FechaPago) AS FechaPago, dr.ImportePagado, dr.ObjetoImpDR, dr.EquivalenciaDR, e.RFC AS RFCEmisor, e.Nombre AS NombreEmisor, r.RFC AS RFCReceptor, r.Nombre AS NombreReceptor, COALESCE(c.Status, '') AS Status, c.Serie, c.Folio, c.MetodoPago, c.FormaPago, c.CondicionesPago, c.Fecha, c.SubTotal AS Subtotal, c.Total, c.Moneda, c.TipoCambio, c.TipoComprobante FROM PagoDocumentosRelacionados dr LEFT JOIN Pago p ON p.IdGuidPago = dr.IdGuidPago LEFT JOIN Comprobantes c ON c.UUID = dr.UUID AND c.Procedencia = dr.Procedencia LEFT JOIN Emisores e ON e.UUID = dr.UUID AND e.Procedencia = dr.Procedencia LEFT JOIN Receptores r ON r.UUID = dr.UUID AND r.Procedencia = dr.Procedencia";
        /// <summary>
        /// Filters on UPPER(dr.IdDocumento), the document being paid, rather than on dr.UUID, which
        /// identifies the payment receipt.
        /// </summary>
        private static string SQL_SELECT_DOCUMENTOS_RELACIONADOS_WHERE_UUID = SQL_SELECT_DOCUMENTOS_RELACIONADOS + " WHERE UPPER(dr.IdDocumento) = @UUID";
        /// <summary>
        /// The INNER JOIN keeps only CFDIRelacionado rows that belong to a CFDIRelacionados group,
        /// which supplies TipoRelacion. The LEFT JOINs then describe the CFDI that makes the
        /// relation (cr.UUID), with Status defaulting to '' when that CFDI is not stored.
        /// </summary>
        private static string SQL_SELECT_CFDI_RELACIONADOS = "SELECT DISTINCT cr.UUIDRelacionado AS UUIDCFDIRelacionado, cr.UUID AS UUIDComprobante, rs.TipoRelacion, c.Total, c.TipoComprobante, r.RFC AS RFCReceptor, r.Nombre AS RazonSocialReceptor, e.RFC AS RFCEmisor, e.Nombre AS RazonSocialEmisor, COALESCE(c.Status, '') AS Status, c.Serie, c.Folio, c.MetodoPago, c.FormaPago, c.CondicionesPago AS CondicionPago, c.Fecha, c.SubTotal AS Subtotal, c.Moneda, c.TipoCambio FROM CFDIRelacionado cr INNER JOIN CFDIRelacionados rs ON rs.IdGuidRelacionados = cr.IdGuidRelacionados LEFT JOIN Comprobantes c ON c.UUID = cr.UUID AND c.Procedencia = cr.Procedencia LEFT JOIN Emisores e ON e.UUID = cr.UUID AND e.Procedencia = cr.Procedencia LEFT JOIN Receptores r ON r.UUID = cr.UUID AND r.Procedencia = cr.Procedencia";
        /// <summary>
        /// Matches the related UUID, so the result lists the CFDIs that reference the given
        /// invoice, not the ones the invoice itself references.
        /// </summary>
        private static string SQL_SELECT_CFDI_RELACIONADOS_WHERE_UUID = SQL_SELECT_CFDI_RELACIONADOS + " WHERE UPPER(cr.UUIDRelacionado) = @UUID";

        /// <summary>
        /// No statement runs on this connection; it is only closed in the finally block of each
        /// operation.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Only an initializer; the constructor replaces it with the type parsed from the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Connection must be non-null or ArgumentNullException is thrown. configuracion is
        /// dereferenced without a check, so a null configuration or Server fails here with
        /// NullReferenceException.
        /// </summary>
        public ComprobantePagosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed type is stored once and reused for every GetConnection call and for
            // choosing the SqlKata compiler.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row and returns Dapper's affected count: 1 after a committed insert, or 0
        /// when an exception was logged.
        /// </summary>
        public int add(ComprobantePago value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // Reached only if Execute succeeded. On an exception the using block
                        // disposes the uncommitted transaction, which rolls it back.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // Only SqlClient raises SqlException; errors from another provider, such as
                // Sqlite, land in the general catch.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the constructor's connection on both paths; the per-call connection was
                // already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Async insert with the same result as add: 1 on success, 0 after a logged error.
        /// </summary>
        public async Task<int> addAsync(ComprobantePago value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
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
            catch (SqlException ex)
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
        /// Deletes the row of one invoice. It returns true only if a row matched the converted
        /// UUID; an unknown UUID and a logged error both give false.
        /// </summary>
        public bool delete(string uuid)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The anonymous member is named UUID to match the @UUID placeholder; a
                        // different member name would leave the parameter unbound.
                        resultado = connection.Execute(SQL_DELETE_WHERE_UUID, new { UUID = ConvertToLower.UUID(uuid) }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Async form of delete with the same true/false rule.
        /// </summary>
        public async Task<bool> deleteAsync(string uuid)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE_UUID, new { UUID = ConvertToLower.UUID(uuid) }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Empties the table. An already empty table deletes 0 rows and returns false, the same
        /// result as a failure.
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
            catch (SqlException ex)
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
        /// Removes all rows of one origin. Three deleted rows give 3 &gt;= 1 and true, while an
        /// origin with no rows gives false.
        /// </summary>
        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_ORIGEN_PROCEDENCIA, new { OrigenProcedencia = origenProcedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Moves every row whose origin is origenProcedenciaTodos to origenProcedencia.
        /// </summary>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            // Holds the number of rows moved, so the result is true when at least one row had the
            // old origin.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both anonymous members must keep these exact names, because the
                        // statement uses two placeholders for the same column.
                        resultado = connection.Execute(SQL_UPDATE_SET_OrigenProcedencia, new { OrigenProcedencia = origenProcedencia, OrigenProcedenciaTodos = origenProcedenciaTodos }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Full overwrite of the row whose UUID equals instance.UUID. It returns false when no row
        /// matches, so update never inserts a missing invoice.
        /// </summary>
        public bool update(ComprobantePago instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // instance.UUID is bound as it is, without passing through
                        // ConvertToLower.UUID as the string-key methods do.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID, instance, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Sets only the status of one invoice. It returns true when the row exists and was
        /// updated; otherwise, or after an error, false.
        /// </summary>
        public bool updateEstatus(string uuid, string estatus)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both values come from the arguments; only the UUID goes through
                        // ConvertToLower.UUID, and estatus is stored exactly as given.
                        resultado = connection.Execute(SQL_UPDATE_SET_ESTATUS, new { UUID = ConvertToLower.UUID(uuid), Status = estatus }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Async form of updateEstatus with the same result rule.
        /// </summary>
        public async Task<bool> updateEstatusAsync(string uuid, string estatus)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_ESTATUS, new { UUID = ConvertToLower.UUID(uuid), Status = estatus }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Sets only Movimiento for one invoice. It returns false when the UUID has no row or an
        /// error was logged.
        /// </summary>
        public bool updateMovimientoComprobantePago(string uuid, string movimiento)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_UPDATE_SET_MOVIMIENTO, new { UUID = ConvertToLower.UUID(uuid), Movimiento = movimiento }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// The argument order here is type first, uuid second, the reverse of updateEstatus. Since
        /// both are strings, swapped arguments still compile, and the type would then be looked up
        /// as a UUID.
        /// </summary>
        public async Task<bool> updateByTipoComprobantePagoAsync(string tipoComprobantePago, string uuid)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_TIPO_COMPROBANTE_PAGO, new { UUID = ConvertToLower.UUID(uuid), TipoComprobantePago = tipoComprobantePago }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Returns all rows as a list. An empty table gives an empty list, while a logged error
        /// gives null.
        /// </summary>
        public IEnumerable<ComprobantePago> findAll()
        {
            IEnumerable<ComprobantePago> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The query is given the open transaction because SqlClient rejects a
                        // command that is not enlisted in the connection's pending local
                        // transaction.
                        resultado = connection.Query<ComprobantePago>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Async form of findAll with the same empty-list and null-on-error results.
        /// </summary>
        public async Task<IEnumerable<ComprobantePago>> findAllAsync()
        {
            IEnumerable<ComprobantePago> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = (await connection.QueryAsync<ComprobantePago>(SQL_SELECT_All, null, transaction)).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Returns only rows whose OrigenProcedencia equals procedencia exactly, or an empty list
        /// when that origin has none.
        /// </summary>
        public IEnumerable<ComprobantePago> findAllProcedencia(string procedencia)
        {
            IEnumerable<ComprobantePago> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<ComprobantePago>(SQL_SELECT_WHERE_ORIGEN_PROCEDENCIA, new { OrigenProcedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// whereConditions is appended directly to "SELECT * FROM ComprobantesPagos", so it must
        /// begin with a space and its own WHERE. For example, " WHERE Status = 'X'" gives a
        /// filtered query, and null adds nothing.
        /// </summary>
        public async Task<IEnumerable<ComprobantePago>> findWHereAsync(string whereConditions)
        {
            IEnumerable<ComprobantePago> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = (await connection.QueryAsync<ComprobantePago>(SQL_SELECT_All + whereConditions, null, transaction)).ToList();
                        transaction.Commit();
                    }
                }
                // Logs the SELECT_ALL message even when the query is filtered.
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Returns the invoice row, or null when the converted UUID matches nothing. Null also
        /// follows a logged error, so callers cannot tell a missing invoice from a failure.
        /// </summary>
        public ComprobantePago findOne(string uuid)
        {
            ComprobantePago resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // If more than one row had the UUID, only the first would be mapped.
                        resultado = connection.QueryFirstOrDefault<ComprobantePago>(SQL_SELECT_WHERE_UUID, new { UUID = ConvertToLower.UUID(uuid) }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Async form of findOne with the same null cases.
        /// </summary>
        public async Task<ComprobantePago> findOneAsync(string uuid)
        {
            ComprobantePago resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.QueryFirstOrDefaultAsync<ComprobantePago>(SQL_SELECT_WHERE_UUID, new { UUID = ConvertToLower.UUID(uuid) }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Returns the Status text. Null comes back when the UUID has no row, when the row's Status
        /// is NULL, or after a logged error.
        /// </summary>
        public string findWhereEstatus(string uuid)
        {
            string resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.QueryFirstOrDefault<string>(SQL_SELECT_ESTATUS, new { UUID = ConvertToLower.UUID(uuid) }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Async form of findWhereEstatus with the same null cases.
        /// </summary>
        public async Task<string> findWhereEstatusAsync(string uuid)
        {
            string resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.QueryFirstOrDefaultAsync<string>(SQL_SELECT_ESTATUS, new { UUID = ConvertToLower.UUID(uuid) }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Payments made to the invoice uuid: each related document of a payment receipt whose
        /// IdDocumento is uuid, with the receipt's own data and status (an empty status when the
        /// receipt is not stored).
        /// </summary>
        public IEnumerable<ComprobanteDocumentoRelacionadoResult> findUUIDDocumentoRelacionadoComprobante(string uuid)
        {
            IEnumerable<ComprobanteDocumentoRelacionadoResult> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Each result row is one related-document entry. An invoice paid in three
                        // partial payments yields three rows, unless identical rows collapse under
                        // DISTINCT.
                        resultado = connection.Query<ComprobanteDocumentoRelacionadoResult>(SQL_SELECT_DOCUMENTOS_RELACIONADOS_WHERE_UUID, new { UUID = ConvertToLower.UUID(uuid) }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logs under the ComprobantesPagos tag although the rows come from the
                // payment-document tables.
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Async form of the filtered related-document lookup. It returns an empty list when no
        /// payment names the invoice and null after a logged error.
        /// </summary>
        public async Task<IEnumerable<ComprobanteDocumentoRelacionadoResult>> findUUIDDocumentoRelacionadoComprobanteAsync(string uuid)
        {
            IEnumerable<ComprobanteDocumentoRelacionadoResult> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = (await connection.QueryAsync<ComprobanteDocumentoRelacionadoResult>(SQL_SELECT_DOCUMENTOS_RELACIONADOS_WHERE_UUID, new { UUID = ConvertToLower.UUID(uuid) }, transaction)).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// With no filter, returns the related-document rows of every stored payment, across all
        /// invoices.
        /// </summary>
        public IEnumerable<ComprobanteDocumentoRelacionadoResult> findUUIDDocumentoRelacionadoComprobante()
        {
            IEnumerable<ComprobanteDocumentoRelacionadoResult> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Runs the unfiltered base statement, so no parameters are bound.
                        resultado = connection.Query<ComprobanteDocumentoRelacionadoResult>(SQL_SELECT_DOCUMENTOS_RELACIONADOS, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// CFDIs that name the invoice uuid among their related CFDIs, with the relation type and the
        /// relating CFDI's total and status.
        /// </summary>
        public IEnumerable<ComprobanteCFDIRelacionadoResult> findUUIDCFDIRelacionadoComprobante(string uuid)
        {
            // One row is produced per relating CFDI and relation group. The row carries
            // TipoRelacion and the relating CFDI's total and status; an empty list means no stored
            // CFDI references the invoice.
            IEnumerable<ComprobanteCFDIRelacionadoResult> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The uuid passes through ConvertToLower.UUID before it is compared with
                        // UPPER(cr.UUIDRelacionado).
                        resultado = connection.Query<ComprobanteCFDIRelacionadoResult>(SQL_SELECT_CFDI_RELACIONADOS_WHERE_UUID, new { UUID = ConvertToLower.UUID(uuid) }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Async form of the filtered related-CFDI lookup, with the same empty-list and
        /// null-on-error results.
        /// </summary>
        public async Task<IEnumerable<ComprobanteCFDIRelacionadoResult>> findUUIDCFDIRelacionadoComprobanteAsync(string uuid)
        {
            IEnumerable<ComprobanteCFDIRelacionadoResult> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = (await connection.QueryAsync<ComprobanteCFDIRelacionadoResult>(SQL_SELECT_CFDI_RELACIONADOS_WHERE_UUID, new { UUID = ConvertToLower.UUID(uuid) }, transaction)).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// With no filter, returns every related-CFDI row for all invoices.
        /// </summary>
        public IEnumerable<ComprobanteCFDIRelacionadoResult> findUUIDCFDIRelacionadoComprobante()
        {
            IEnumerable<ComprobanteCFDIRelacionadoResult> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<ComprobanteCFDIRelacionadoResult>(SQL_SELECT_CFDI_RELACIONADOS, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Search of the listing. As in the cfdi_local repository the first number is how many rows to
        /// take and the second how many to skip; a take of 0 returns every matching row.
        /// </summary>
        public async Task<IEnumerable<ComprobantePago>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int take, int skip, string orderBy = "ASC")
        {
            // Remains null if building or running the query throws, and that null is what the
            // caller receives.
            IEnumerable<ComprobantePago> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The SqlKata compiler is chosen from the same database type as the
                    // connection, so the generated SQL matches that engine's dialect. The query is
                    // only compiled when GetAsync runs, after the connection is open.
                    QueryFactory queryFactory = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    // Starts from the source named by AliasTabla.PAGO. Each helper below returns
                    // the query that the next step continues from.
                    Query query = queryFactory.Query(AliasTabla.PAGO);

                    // Filter precedence works as follows. Non-blank BusquedaAvanzada text wins,
                    // then the panel flag, then busquedaSlow. Exactly one builder runs, so text
                    // "ABC" with the panel flag also set still takes the quick path.
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        query = BusquedaPagoUtil.busquedaQuick(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaPanelListado)
                    {
                        query = BusquedaPagoUtil.busquedaPanelPrincipal(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        query = BusquedaPagoUtil.busquedaSlow(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }

                    // When IsOrdernar is set, the column picked by TipoOrderByListados is sorted
                    // in the direction orderBy, which defaults to "ASC". Otherwise orderASCOrDesc
                    // applies its own ordering and orderBy is ignored.
                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        query = OrdernarPagoUtil.orderColumnas(query, new ComprobantePago(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);
                    }
                    else
                    {
                        query = OrdernarPagoUtil.orderASCOrDesc(query, new ComprobantePago());
                    }
                    // A take of 0 or less, including negative values, leaves the query unlimited.
                    if (take > 0)
                    {
                        // The arguments go to limite in the order skip, take, the reverse of this
                        // method's parameters. For example, take 50 and skip 100 call
                        // limite(query, 100, 50).
                        query = LimitePagoUtil.limite(query, skip, take);
                    }

                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The rows are copied into a List before the commit, while the connection
                        // is still open.
                        resultado = (await query.GetAsync<ComprobantePago>(transaction)).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// Synchronous counterpart with no take or skip, so it returns every matching row in the
        /// chosen order.
        /// </summary>
        public IEnumerable<ComprobantePago> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<ComprobantePago> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    QueryFactory queryFactory = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    Query query = queryFactory.Query(AliasTabla.PAGO);

                    // Uses the same precedence as the async search: advanced text first, then the
                    // panel flag, then the slow search.
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        query = BusquedaPagoUtil.busquedaQuick(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaPanelListado)
                    {
                        query = BusquedaPagoUtil.busquedaPanelPrincipal(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        query = BusquedaPagoUtil.busquedaSlow(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }

                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        query = OrdernarPagoUtil.orderColumnas(query, new ComprobantePago(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);
                    }
                    else
                    {
                        query = OrdernarPagoUtil.orderASCOrDesc(query, new ComprobantePago());
                    }

                    // The connection is opened only after the query is fully built, because
                    // SqlKata does not touch the database until Get runs.
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Returns an empty list when nothing matches and null only after a logged
                        // error.
                        resultado = query.Get<ComprobantePago>(transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
        /// The same search with no row limit: take and skip are not applied.
        /// </summary>
        public async Task<IEnumerable<ComprobantePago>> findWHereFullSinLimiteAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int take, int skip, string orderBy = "ASC")
        {
            IEnumerable<ComprobantePago> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    QueryFactory queryFactory = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    Query query = queryFactory.Query(AliasTabla.PAGO);

                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        query = BusquedaPagoUtil.busquedaQuick(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaPanelListado)
                    {
                        query = BusquedaPagoUtil.busquedaPanelPrincipal(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        query = BusquedaPagoUtil.busquedaSlow(query, new ComprobantePago(), parametrosBusquedaSQL);
                    }

                    // Ordering is still applied, so rows come back in the same order as
                    // findWHereFullAsync, only without paging.
                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        query = OrdernarPagoUtil.orderColumnas(query, new ComprobantePago(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);
                    }
                    else
                    {
                        query = OrdernarPagoUtil.orderASCOrDesc(query, new ComprobantePago());
                    }

                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Every row that matches the filter is read into memory at once, so the
                        // result size depends only on the filter.
                        resultado = (await query.GetAsync<ComprobantePago>(transaction)).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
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
    }
}
