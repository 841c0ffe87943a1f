/*
 * Reads and writes rows of the cfdi_sat table, through Dapper for fixed SQL text and through
 * SqlKata for the composed listing and count searches. For each database call a method asks
 * DBConnection.GetConnection for a fresh connection built from _configuracion and _TypeDB, opens
 * it, runs its statement inside a transaction that it commits, and lets the using block dispose
 * it; the connection injected in the constructor is only closed in each finally. The composed
 * searches share one pipeline: a filter chosen among three BusquedaSATUtil paths, then ordering in
 * the listings, then paging in one overload. Failures are logged and turned into null, 0 or false,
 * except in add, which rethrows, and in the delete methods that catch only timeouts and SQL
 * errors.
 */
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Dapper;
using System.Threading.Tasks;
using Common.src.DataBase.SqlKataUtil;
using AccesoDatos.Utilerias;
using Common.src.Entidades;
using Common.DataBases;
using Common.Loggin;
using Common.src.Utilerias.Consultas.SAT.Busqueda;
using Common.src.Utilerias.Consultas.SAT.Ordernar;
using Common.src.Utilerias.Consultas.SAT.Limite;
using Common.src.Utilerias;

namespace AccesoDatos.src.Repositorios
{
    /// <summary>
    /// Repository of the cfdi_sat listing (documents downloaded from the SAT): the same operations
    /// as the cfdi_local repository on the SAT table, which also keeps Procedencia, Origen,
    /// TipoDato, TipoDescargaWS and UUIDConsulta.
    /// </summary>
    public class CFDISATRepository : Contratos.ICFDI_SATRepository
    {
        #region Atributos
        /// <summary>
        /// Injected connection; the constructor rejects null, and the methods only close it in
        /// their finally blocks while their statements run on connections from
        /// DBConnection.GetConnection.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Passed to DBConnection.GetConnection on every call; its Server.GestorBd also decides
        /// _TypeDB in the constructor.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// The SqlServer value is replaced in the constructor; the parsed type drives both
        /// DBConnection.GetConnection and KataCompilerFactory.selectDB, so it must match the server
        /// actually reached.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.SqlServer;
        #endregion

        #region Operacion actual
        /// <summary>
        /// Label handed to Messages for the debug and error log lines of this repository.
        /// </summary>
        static private String OPERACION_ACTUAL = "cfdi_sat sat";
        #endregion
        #region Query Select Generales
        /// <summary>
        /// Listing statement used by findAll, findAllAsync, findWHere and findWHereAsync; returned
        /// CFDI_SAT objects get only these columns, the rest keep their defaults. It ends right
        /// after the alias sat, so text appended by findWHere follows it directly and can qualify
        /// columns as sat.Column.
        /// </summary>
        static private String SQL_SELECT_All = "Select UUID,Version,UUID,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,Fecha,TipoComprobante,Serie,Folio,Status,MetodoPago,FormaPago,CondicionesPago,Descripcion,Moneda,TipoCambio,LugarExpedicion,Subtotal, Descuento, Total, TotalRetenidoIVA, TotalRetenidoIEPS, TotalRetenidoISR, TotalRetenidos, TotalTrasladadoIVA, TotalTrasladadoIEPS, TotalTrasladado, TipoValidez, IndexImagen, DescripcionValidez, IsCFDI_Relacionado, NumeroCFDI_Relacionados, IsPagos, NumeroPagoRelacionado, NumeroDocumentoRelacionado, IsBlackList, PathFull,FechaProcesado ,UsoCFDI,Movimiento  From cfdi_sat as sat";
        static private String SQL_SELECT_All_MINIMO = "Select UUID,Version,UUID,Fecha,Status From cfdi_sat as sat";
        #endregion
        #region QUERY Select especificos
        /// <summary>
        /// Full row by UUID for findOne and findOneAsync, which pass the UUID through
        /// ConvertToLower.UUID before binding it.
        /// </summary>
        static private String SQL_SELECT_WHERE_UUIDs = "SELECT * FROM cfdi_sat WHERE UUID = @UUID";
        /// <summary>
        /// Selects only RFC_Emisor, one row per matching document, so findAllWhereRFCEmisor yields
        /// objects with just that property filled.
        /// </summary>
        static private String SQL_SELECT_WHERE_RFCEmisor = "SELECT RFC_Emisor FROM cfdi_sat WHERE RFC_Emisor = @RFC_Emisor";
        /// <summary>
        /// Selects only RFC_Receptor, one row per matching document, for findAllWhereRFCReceptor.
        /// </summary>
        static private String SQL_SELECT_WHERE_RFCReceptor = "SELECT RFC_Receptor FROM cfdi_sat WHERE RFC_Receptor = @RFC_Receptor";
        static private String SQL_SELECT_WHERE_UUID_IsExiste = "SELECT UUID FROM cfdi_sat WHERE UUID = @UUID";
        /// <summary>
        /// Only Status is selected; findWhereEstatus and findWhereEstatusAsync read that single
        /// property from the mapped object.
        /// </summary>
        static private String SQL_SELECT_WHERE_ESTATUS = "SELECT Status FROM cfdi_sat WHERE UUID = @UUID";
        /// <summary>
        /// All columns of every row with the given Procedencia, for findAllProcedencia.
        /// </summary>
        static private String SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM cfdi_sat WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Callers bind the same RFC to both parameters, so a row matches when that RFC is on
        /// either side.
        /// </summary>
        static private String SQL_SELECT_WHERE_RFC = "SELECT * FROM cfdi_sat WHERE RFC_Emisor = @RFC_Emisor OR RFC_Receptor = @RFC_Receptor";

        /// <summary>
        /// Returns only UUID for rows with the given receptor RFC and Movimiento equal to the text
        /// 'EMITIDA'; findWHereCliente's objects carry UUID and nothing else.
        /// </summary>
        static private String SQL_SELECT_WHERE_CLIENTE =
            "SELECT UUID FROM cfdi_sat WHERE RFC_Receptor = @RFC_Receptor AND Movimiento = 'EMITIDA';";

        /// <summary>
        /// Same shape as SQL_SELECT_WHERE_CLIENTE, filtered on RFC_Receptor and on Movimiento equal
        /// to 'RECIBIDA'; only UUID comes back.
        /// </summary>
        static private String SQL_SELECT_WHERE_PROOVEDOR =
            "SELECT UUID FROM cfdi_sat WHERE RFC_Receptor = @RFC_Receptor AND Movimiento = 'RECIBIDA' ;";

        /// <summary>
        /// Filters the receptor RFC together with TipoComprobante 'N'; only UUID comes back.
        /// </summary>
        static private String SQL_SELECT_WHERE_EMPLEADO =
            "SELECT UUID FROM cfdi_sat WHERE RFC_Receptor = @RFC_Receptor AND TipoComprobante = 'N' ;";

        #endregion

        #region  delete generales
        /// <summary>
        /// Used by deleteAll; a single statement with no filter and no appended cascade statements.
        /// </summary>
        static private String SQL_DELETE_All = "DELETE FROM cfdi_sat";
        /// <summary>
        /// Shared by delete, deleteAsync and deleteWhereUUIDprocedencia; the UUID is compared
        /// exactly as bound.
        /// </summary>
        static private String SQL_DELETE_WHERE = "DELETE FROM cfdi_sat WHERE UUID = @UUID";

        /// <summary>
        /// Batch of the cfdi_sat delete by UUID followed by the statements
        /// EliminarCascadaComprobante builds; the concatenation runs once when the class is
        /// initialized, and the whole batch goes through one Execute call in one transaction, so a
        /// failure anywhere leaves none of it committed.
        /// </summary>
        static private String SQL_DELETE_WHERE_UUID_AND_PROCEDENCIA = "DELETE FROM cfdi_sat WHERE UUID = @UUID; " + EliminarCascadaComprobante.eliminaraCascadaComprobanteUUIDAndProcedencia();

        /// <summary>
        /// Batch for deleteCascade(String): the cfdi_sat statement joined with the procedencia
        /// cascade statements, also built once at class initialization.
        /// </summary>
        static private String SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM cfdi_sat;" + EliminarCascadaComprobante.eliminaraCascadaComprobanteProcedencia();
        #endregion

        #region Insert generales
        static private String SQL_INSERT = "INSERT INTO cfdi_sat (Version,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,PacCertificador,Fecha,FechaCertificacion,TipoComprobante,Serie,Folio,MetodoPago,FormaPago,CondicionesPago,Descripcion,Moneda,TipoCambio,LugarExpedicion,SubTotal,Descuento,Total,TotalRetenidoIVA,TotalRetenidoIEPS,TotalRetenidoISR,TotalRetenidos,TotalTrasladadoIVA,TotalTrasladadoIEPS,TotalTrasladado,TipoValidez,IndexImagen,DescripcionValidez,IsCFDI_Relacionado,NumeroCFDI_Relacionados,IsPagos,NumeroPagoRelacionado,NumeroDocumentoRelacionado,PathFull,FechaProcesado, Status,IsBlackList, FechaCancelacion, TotalTrasladadoIVAExento, TotalTrasladadoIVACero, TotalTrasladadoIVAOcho, TotalTrasladadoIVADieciseis,Motivo,UUIDSustitucion,Cancelable,EstatusCancelacion,Movimiento, UsoCFDI,Procedencia,Origen,TipoDato,TipoDescargaWS,UUIDConsulta,UUID) VALUES (@Version,@RFC_Emisor,@RazonSocialEmisor,@RFC_Receptor,@RazonSocialReceptor,@PacCertificador,@Fecha,@FechaCertificacion,@TipoComprobante,@Serie,@Folio,@MetodoPago,@FormaPago,@CondicionesPago,@Descripcion,@Moneda,@TipoCambio,@LugarExpedicion,@SubTotal,@Descuento,@Total,@TotalRetenidoIVA,@TotalRetenidoIEPS,@TotalRetenidoISR,@TotalRetenidos,@TotalTrasladadoIVA,@TotalTrasladadoIEPS,@TotalTrasladado,@TipoValidez,@IndexImagen,@DescripcionValidez,@IsCFDI_Relacionado,@NumeroCFDI_Relacionados,@IsPagos,@NumeroPagoRelacionado,@NumeroDocumentoRelacionado,@PathFull,@FechaProcesado,@Status,@IsBlackList, @FechaCancelacion, @TotalTrasladadoIVAExento, @TotalTrasladadoIVACero, @TotalTrasladadoIVAOcho, @TotalTrasladadoIVADieciseis,@Motivo,@UUIDSustitucion,@Cancelable,@EstatusCancelacion,@Movimiento, @UsoCFDI,@Procedencia,@Origen,@TipoDato,@TipoDescargaWS,@UUIDConsulta,@UUID);";
        #endregion

        #region Update generales

        /// <summary>
        /// Whole-row rewrite keyed on UUID, used by update.
        /// </summary>
        static private String SQL_UPDATE_SET_UUIDs = @"UPDATE cfdi_sat SET Version = @Version,  RFC_Emisor = @RFC_Emisor, RazonSocialEmisor = @RazonSocialEmisor,RFC_Receptor = @RFC_Receptor,RazonSocialReceptor = @RazonSocialReceptor,PacCertificador = @PacCertificador, Fecha = @Fecha,FechaCertificacion=@FechaCertificacion,TipoComprobante = @TipoComprobante,Serie = @Serie,Folio = @Folio,Status = @Status,MetodoPago = @MetodoPago,FormaPago = @FormaPago,CondicionesPago = @CondicionesPago,Descripcion = @Descripcion,Moneda = @Moneda,TipoCambio = @TipoCambio,LugarExpedicion = @LugarExpedicion,SubTotal = @SubTotal,Descuento = @Descuento,Total = @Total,TotalRetenidoIVA = @TotalRetenidoIVA,TotalRetenidoIEPS = @TotalRetenidoIEPS,TotalRetenidoISR = @TotalRetenidoISR,TotalRetenidos =  @TotalRetenidos,TotalTrasladadoIVA = @TotalTrasladadoIVA,TotalTrasladadoIEPS= @TotalTrasladadoIEPS,TotalTrasladado = @TotalTrasladado,TipoValidez = @TipoValidez,IndexImagen = @IndexImagen, DescripcionValidez = @DescripcionValidez,IsCFDI_Relacionado = @IsCFDI_Relacionado,NumeroCFDI_Relacionados = @NumeroCFDI_Relacionados,IsPagos = @IsPagos,NumeroPagoRelacionado = @NumeroPagoRelacionado,NumeroDocumentoRelacionado = @NumeroDocumentoRelacionado,PathFull= @PathFull,FechaProcesado = @FechaProcesado,IsBlackList = @IsBlackList, FechaCancelacion= @FechaCancelacion, Motivo=@Motivo, UUIDSustitucion=@UUIDSustitucion, Cancelable=@Cancelable, EstatusCancelacion=@EstatusCancelacion,Movimiento = @Movimiento, UsoCFDI = @UsoCFDI, Procedencia = @Procedencia, Origen = @Origen, TipoDato = @TipoDato, TipoDescargaWS = @TipoDescargaWS, UUIDConsulta = @UUIDConsulta  WHERE  UUID = @UUID";
        /// <summary>
        /// Touches only FechaCancelacion, PacCertificador and Status, for updateColumnas and
        /// updateColumnasAsync.
        /// </summary>
        static private String SQL_UPDATE_SET_EstatusYFechaCancelacion = @"UPDATE cfdi_sat SET FechaCancelacion = @FechaCancelacion,  PacCertificador = @PacCertificador,  Status = @Status  WHERE  UUID = @UUID";
       
        /// <summary>
        /// Same text as SQL_UPDATE_SET_UUID_Estatus; updateEstatus uses this one and
        /// updateEstatusAsync the other, so an edit must go into both to keep the two paths alike.
        /// </summary>
        static private String SQL_UPDATE_SET_UUIDs_Estatus = @"UPDATE cfdi_sat SET Status = @Status, Cancelable = @Cancelable, EstatusCancelacion = @EstatusCancelacion WHERE  UUID = @UUID";

        /// <summary>
        /// Sets the validation fields on every row whose RFC_Emisor equals the RFC; updateRFC and
        /// updateRFCAsync run it together with SQL_UPDATE_SET_RFCReceptor.
        /// </summary>
        static private String SQL_UPDATE_SET_RFCEmisor = @"UPDATE cfdi_sat SET TipoValidez = @TipoValidez,  IndexImagen = @IndexImagen,  DescripcionValidez = @DescripcionValidez, IsBlackList= @IsBlackList, FechaProcesado = @FechaProcesado WHERE  RFC_Emisor = @RFC_Emisor ";

        static private String SQL_UPDATE_SET_RFCReceptor = @"UPDATE cfdi_sat SET TipoValidez = @TipoValidez,  IndexImagen = @IndexImagen,  DescripcionValidez = @DescripcionValidez, IsBlackList= @IsBlackList,  FechaProcesado = @FechaProcesado WHERE  RFC_Receptor = @RFC_Receptor ";

        static private String SQL_UPDATE_SET_UUID_Estatus = @"UPDATE cfdi_sat SET Status = @Status, Cancelable = @Cancelable, EstatusCancelacion = @EstatusCancelacion WHERE  UUID = @UUID";
        /// <summary>
        /// Changes only UsoCFDI for one UUID, for updateUsoCFDI.
        /// </summary>
        static private String SQL_UPDATE_SET_UUID_UsoCFDI = @"UPDATE cfdi_sat SET UsoCFDI = @UsoCFDI WHERE  UUID = @UUID";
        /// <summary>
        /// Overwrites the four IVA breakdown totals for one UUID, for
        /// updateDesgloseImportesTrasladadosAsync.
        /// </summary>
        static private String SQL_UPDATE_SET_UUID_DesgloseImporteTrasladadosIVA = @"UPDATE cfdi_sat SET TotalTrasladadoIVAExento = @TotalTrasladadoIVAExento, TotalTrasladadoIVACero = @TotalTrasladadoIVACero, TotalTrasladadoIVAOcho = @TotalTrasladadoIVAOcho, TotalTrasladadoIVADieciseis = @TotalTrasladadoIVADieciseis  WHERE  UUID = @UUID";

        #endregion


        #region Constructor
        /// <summary>
        /// configuracion must not be null: its Server.GestorBd is read here, so a null value throws
        /// NullReferenceException while constructing; Connection is only null-checked and stored.
        /// </summary>
        public CFDISATRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            // Maps the configured database manager name to a TypeDB, which later selects both the
            // connection kind and the SqlKata SQL dialect.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(
                configuracion.Server.GestorBd
            );
        }
        #endregion


        #region METODOS Especializados

        /// <summary>
        /// Inserts one document and returns the row count from Execute, 1 for a successful single
        /// insert. Unlike the other methods it reports failure by throwing: a timeout becomes a new
        /// TimeoutException and any other error a plain Exception, each carrying only the original
        /// message.
        /// </summary>
        public int add(CFDI_SAT value)
        {
            int Resultado = 0;
            // Checked before the try, so a null value throws ArgumentNullException without opening
            // a connection or running the finally block.
            if (value == null)
                throw new ArgumentNullException("value");

            try
            {
             
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Commit is reached only if Execute succeeds; if Execute throws, the
                    // transaction is disposed uncommitted and the insert is rolled back.
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                // Logged only after the transaction committed and the connection was disposed.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                throw new TimeoutException(e.Message);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                // The connection that ran the insert is disposed by its using block; this call
                // closes the separate connection handed to the constructor.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Same insert as add, but failures are logged and 0 is returned instead of throwing, so
        /// callers must check the result to know whether the row was written.
        /// </summary>
        public async Task<int> addAsync(CFDI_SAT value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ExecuteAsync with the transaction keeps the insert uncommitted until the
                        // next line succeeds.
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
        /// Deletes the row whose UUID equals instance as given and returns true if at least one row
        /// went. Only TimeoutException and SqlException are caught, so any other exception reaches
        /// the caller after the finally runs.
        /// </summary>
        public bool delete(string instance)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID is bound without the ConvertToLower.UUID step findOne uses.
                        Resultado = connection.Execute(SQL_DELETE_WHERE, new { UUID = instance }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // A UUID that matches nothing and a logged failure both give false; the caller cannot
            // tell them apart.
            return Resultado >= 1;
        }

        /// <summary>
        /// Empties cfdi_sat in one statement and returns true if at least one row was removed, so
        /// an already empty table yields false.
        /// </summary>
        public bool deleteAll()
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // No parameter object, since SQL_DELETE_All has no placeholders.
                        Resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado >= 1;
        }

        public bool deleteCascade(String procedencia)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        // Committing after the single Execute makes the cfdi_sat delete and the
                        // cascade statements succeed or fail together.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado >= 1;
        }

        /// <summary>
        /// Deletes one document by UUID together with whatever the cascade statements target, all
        /// in one transaction; UUID and procedencia are bound as given.
        /// </summary>
        public bool deleteCascade(string uuid, string procedencia)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both values are supplied in one parameter object, so the cfdi_sat
                        // statement and the appended cascade statements all draw on @UUID and
                        // @Procedencia.
                        Resultado = connection.Execute(SQL_DELETE_WHERE_UUID_AND_PROCEDENCIA, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado >= 1;
        }

        /// <summary>
        /// Runs SQL_DELETE_WHERE in one transaction and returns true when at least one row is
        /// removed; like delete, it catches only timeouts and SQL errors, so other exceptions reach
        /// the caller.
        /// </summary>
        public bool deleteWhereUUIDprocedencia(string instance, string procedencia)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_DELETE_WHERE, new { UUID = instance }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado >= 1;
        }

        /// <summary>
        /// Returns every row with the SQL_SELECT_All columns. On a logged failure the result is
        /// null, not an empty list, so callers need a null check.
        /// </summary>
        public IEnumerable<CFDI_SAT> findAll()
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows before Commit and before the connection is
                        // disposed, so the returned list is complete.
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// All columns of the rows with one Procedencia value: an empty list when none match, null
        /// after a logged failure.
        /// </summary>
        public IEnumerable<CFDI_SAT> findAllProcedencia(string procedencia)
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Async twin of findAll with the same null-on-failure contract.
        /// </summary>
        public async Task<IEnumerable<CFDI_SAT>> findAllAsync()
        {
            IEnumerable<CFDI_SAT> lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper's QueryAsync buffers rows by default, so the sequence is already
                        // complete when the connection is disposed.
                        lista = await connection.QueryAsync<CFDI_SAT>(SQL_SELECT_All, null, transaction);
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

            return lista;
        }

        /// <summary>
        /// Returns the first row whose UUID matches the ConvertToLower.UUID form of the argument,
        /// or null when nothing matches or after a logged error. Unlike the listings, no debug line
        /// is written on success.
        /// </summary>
        public CFDI_SAT findOne(string UUIDs)
        {
            CFDI_SAT Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                      
                        // FirstOrDefault picks the first row Dapper returns; there is no ORDER BY,
                        // but UUID is the lookup key.
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return Resultado;
        }

        /// <summary>
        /// Async twin of findOne with the same UUID conversion and null results.
        /// </summary>
        public async Task<CFDI_SAT> findOneAsync(string UUIDs)
        {
            CFDI_SAT cfdiRelacionado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        var result = await connection.QueryAsync<CFDI_SAT>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction);
                        // Commit runs before FirstOrDefault, which works because QueryAsync has
                        // already buffered the rows.
                        transaction.Commit();
                        if (result != null)
                        {
                            cfdiRelacionado = result.FirstOrDefault();
                        }
                    }
                }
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

            return cfdiRelacionado;
        }

        /// <summary>
        /// Appends whereConditions verbatim after SQL_SELECT_All with nothing in between, so the
        /// text must begin with a space and carry its own WHERE or ORDER BY; for example " WHERE
        /// sat.Serie = 'A'" gives "...From cfdi_sat as sat WHERE sat.Serie = 'A'". No parameters
        /// are bound, so any value has to be written into the text; an empty or null string lists
        /// every row.
        /// </summary>
        public IEnumerable<CFDI_SAT> findWHere(string whereConditions)
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                // Concatenating null adds nothing, so a null argument produces the bare
                // SQL_SELECT_All.
                var sql = SQL_SELECT_All + whereConditions;

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Query<CFDI_SAT>(sql, null, transaction

                            ).ToList();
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

            return Resultado;
        }

        /// <summary>
        /// Same SQL composition as findWHere; the connection opens synchronously while the query
        /// runs asynchronously.
        /// </summary>
        public async Task<IEnumerable<CFDI_SAT>> findWHereAsync(string whereConditions)
        {
            IEnumerable<CFDI_SAT> lista = null;
            string sql = "";
            try
            {
                sql = SQL_SELECT_All + whereConditions;

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // QueryAsync buffers by default, so the list stays readable after the
                        // connection is disposed.
                        lista = await connection.QueryAsync<CFDI_SAT>(sql, null, transaction);

                        transaction.Commit();
                    }
                }

                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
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
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return lista;
        }

        /// <summary>
        /// Composes the paged listing with SqlKata in a fixed order: filter, ordering, then skip
        /// and take through LimiteSATUtil.limite, so each page is a slice of the ordered result.
        /// orderBy, default "ASC", is used only when IsOrdernar is true; null comes back after a
        /// logged failure.
        /// </summary>
        public async Task<IEnumerable<CFDI_SAT>> findWHereFullAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, int take, int skip, string orderBy = "ASC")
        {
            IEnumerable<CFDI_SAT> lista = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    // The compiler chosen from _TypeDB decides which SQL dialect SqlKata emits for
                    // this query, including how the paging clause is written.
                    var db = new SqlKata.Execution.QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB));
                    SqlKata.Query queryResult;


                    // The table is aliased to its own name; the count methods use the bare name,
                    // and both resolve columns qualified as cfdi_sat.X.
                    queryResult = db.Query($"cfdi_sat as cfdi_sat");

                    #region filtros

                    //----------   Busqueda avanzada
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        // Filter choice: a BusquedaAvanzada that is not blank wins; otherwise
                        // isBusquedaAvanzadaListado selects busquedaPanelPrincipal; otherwise
                        // busquedaSlow runs. For example BusquedaAvanzada "   " with
                        // isBusquedaAvanzadaListado true goes to busquedaPanelPrincipal, because
                        // whitespace counts as blank.
                        queryResult = BusquedaSATUtil.busquedaQuick(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                    {
                        queryResult = BusquedaSATUtil.busquedaPanelPrincipal(
                            queryResult,
                             new CFDI_SAT(),
                             parametrosBusquedaSQL
                             );
                    }
                    else
                    {
                        //------   Busqueda Lenta
                        queryResult = BusquedaSATUtil.busquedaSlow(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }

                    // Without IsOrdernar the rows fall back to orderFechaDESC; with it,
                    // orderColumnas gets TipoOrderByListados and the orderBy text.
                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        //-----     Ordernar
                        queryResult = OrdernarSATUtil.orderColumnas(queryResult,
                              new CFDI_SAT(),
                               parametrosBusquedaSQL.TipoOrderByListados,
                               orderBy);
                    }

                    else
                    {
                        queryResult = OrdernarSATUtil.orderFechaDESC(queryResult, new CFDI_SAT());
                    }

                    // Applied after ordering; the other overloads leave this step out and return
                    // every match.
                    queryResult = LimiteSATUtil.limite(queryResult, skip, take);

                    #endregion

                    // The connection opens only now; composing the query above runs no SQL.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {

                        lista = await queryResult.GetAsync<CFDI_SAT>(transaction, 10000000);
                        // The commit follows GetAsync, so the rows are already read when the
                        // transaction closes.
                        transaction.Commit();
                    }

                    Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
                }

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
                if (_Connection != null)
                {
                    _Connection.Close();
                }

                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return lista;
        }

        /// <summary>
        /// Same filter and ordering as the paged overload but without LimiteSATUtil.limite, so
        /// every matching row comes back in one result; null after a logged failure.
        /// </summary>
        public async Task<IEnumerable<CFDI_SAT>> findWHereFullAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<CFDI_SAT> lista = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    var db = new SqlKata.Execution.QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB));
                    SqlKata.Query queryResult;


                    queryResult = db.Query($"cfdi_sat as cfdi_sat");

                    #region filtros

                    //----------   Busqueda avanzada
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        // Same three-way filter choice as the paged overload, checked in the same
                        // order.
                        queryResult = BusquedaSATUtil.busquedaQuick(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                    {


                        queryResult = BusquedaSATUtil.busquedaPanelPrincipal(
                             queryResult,
                             new CFDI_SAT(),
                             parametrosBusquedaSQL
                             );
                    }
                    else
                    {
                        queryResult = BusquedaSATUtil.busquedaSlow(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }

                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        //-----     Ordernar
                        queryResult = OrdernarSATUtil.orderColumnas(queryResult,
                              new CFDI_SAT(),
                               parametrosBusquedaSQL.TipoOrderByListados,
                               orderBy);
                    }
                    else
                    {
                        // Default order when IsOrdernar is false, as in the paged overload.
                        queryResult = OrdernarSATUtil.orderFechaDESC(queryResult, new CFDI_SAT());
                    }

                    #endregion

                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {

                        lista = await queryResult.GetAsync<CFDI_SAT>(transaction, 10000000);
                        transaction.Commit();
                    }

                    Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
                }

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
                if (_Connection != null)
                {
                    _Connection.Close();
                }
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return lista;
        }

        /// <summary>
        /// Synchronous form of the unpaged findWHereFullAsync: same filter choice, same ordering,
        /// no paging, null after a logged failure.
        /// </summary>
        public IEnumerable<CFDI_SAT> findWHereFull(Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new SqlKata.Execution.QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB));
                    SqlKata.Query queryResult;

                    queryResult = db.Query($"cfdi_sat as cfdi_sat");

                    #region filtros

                    //----------   Busqueda avanzada
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        queryResult = BusquedaSATUtil.busquedaQuick(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                    {
                        queryResult = BusquedaSATUtil.busquedaPanelPrincipal(
                            queryResult,
                             new CFDI_SAT(),
                             parametrosBusquedaSQL
                             );

                    }

                    else
                    {
                        //------   Busqueda Lenta
                        queryResult = BusquedaSATUtil.busquedaSlow(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }

                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        //-----     Ordernar
                        queryResult = OrdernarSATUtil.orderColumnas(queryResult,
                                                                new CFDI_SAT(),
                                                               parametrosBusquedaSQL.TipoOrderByListados,
                                                               orderBy);
                    }
                    else
                    {
                        // Fallback order when the parameters do not ask for a column order.
                        queryResult = OrdernarSATUtil.orderFechaDESC(queryResult, new CFDI_SAT());
                    }

                    #endregion

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Runs the composed query with the transaction and returns the mapped
                        // rows.
                        Resultado = queryResult.Get<CFDI_SAT>(transaction, 100000000);
                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
                }
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Counts matches by running the listing filter with no ordering or paging, fetching one
        /// UUID per matching row and counting the rows in memory; for example 250 matches bring
        /// back 250 one-column rows and return 250. 0 is returned both for no matches and after a
        /// logged failure.
        /// </summary>
        public int countWHereFull(Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            var Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new SqlKata.Execution.QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB));
                    SqlKata.Query queryResult;

                    // No alias here, unlike the listing queries; since the alias there equals the
                    // table name, filters qualify columns the same way in both.
                    queryResult = db.Query($"cfdi_sat");

                    #region filtros

                    //----------   Busqueda avanzada
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        // The same three-way filter choice as the listings, so the count agrees
                        // with the rows findWHereFull would return for the same parameters.
                        queryResult = BusquedaSATUtil.busquedaQuick(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                    {
                        queryResult = BusquedaSATUtil.busquedaPanelPrincipal(
                            queryResult,
                             new CFDI_SAT(),
                             parametrosBusquedaSQL
                             );
                    }
                    else
                    {
                        //------   Busqueda Lenta
                        queryResult = BusquedaSATUtil.busquedaSlow(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }

                    // SqlKata changes the query object in place, so the returned value need not be
                    // reassigned; only UUID is selected to keep each fetched row small.
                    queryResult.SelectRaw("UUID");

                    #endregion


                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Count() walks the fetched sequence; the number of rows read equals the
                        // number of matches.
                        Resultado = queryResult.Get<CFDI_SAT>(transaction, 100000000)
                            .Count();
                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
                }
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Async twin of countWHereFull with the same filter choice, the same UUID-only select and
        /// the same in-memory count; 0 after a logged failure.
        /// </summary>
        public async Task<int> countWHereFullAsync(Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            var Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new SqlKata.Execution.QueryFactory(connection, Common.src.DataBase.SqlKataUtil.KataCompilerFactory.selectDB(_TypeDB));
                    SqlKata.Query queryResult;

                    queryResult = db.Query($"cfdi_sat");

                    #region filtros

                    //----------   Busqueda avanzada
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        queryResult = BusquedaSATUtil.busquedaQuick(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado)
                    {
                        queryResult = BusquedaSATUtil.busquedaPanelPrincipal(
                            queryResult,
                             new CFDI_SAT(),
                             parametrosBusquedaSQL
                             );
                    }
                    else
                    {
                        //------   Busqueda Lenta
                        queryResult = BusquedaSATUtil.busquedaSlow(
                            queryResult,
                            new CFDI_SAT(),
                            parametrosBusquedaSQL
                            );
                    }

                    queryResult.SelectRaw("UUID");

                    #endregion


                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The awaited result is counted after it has been fetched, inside the
                        // transaction.
                        Resultado = (await queryResult.GetAsync<CFDI_SAT>(transaction, 100000000))
                            .Count();
                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
                }
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Async twin of delete with the same narrow catch list: exceptions other than timeouts and
        /// SQL errors reach the caller.
        /// </summary>
        public async Task<bool> deleteAsync(string instance)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE, new { UUID = instance }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado >= 1;
        }

/// <summary>
/// Async twin of deleteCascade(uuid, procedencia): same batch, same all-or-nothing transaction,
/// false after a logged failure.
/// </summary>
public async Task<bool> deleteCascadeAsync(string uuid, string procedencia)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The whole batch runs in one ExecuteAsync call, and Resultado is the row
                        // count it reports for all its statements.
                        Resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE_UUID_AND_PROCEDENCIA, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado >= 1;
        }

        /// <summary>
        /// Reads only Status for the UUID exactly as passed, without ConvertToLower.UUID; null when
        /// no row matches, when the stored Status is null, or after a logged failure.
        /// </summary>
        public string findWhereEstatus(string uuid)
        {
            String Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Maps the single Status column onto a CFDI_SAT, leaving its other
                        // properties at their defaults.
                        var result = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_ESTATUS, new { UUID = uuid }, transaction).FirstOrDefault();
                        transaction.Commit();
                        if (result != null)
                        {
                            Resultado = result.Status;
                        }
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return Resultado;
        }

        /// <summary>
        /// Returns the first row where rfc is emisor or receptor, or null when none exists, so
        /// callers can treat it as an existence test; which row comes first is left to the database
        /// since there is no ORDER BY.
        /// </summary>
        public CFDI_SAT isExistRFCEmisorAndRFCReceptor(string rfc)
        {
            CFDI_SAT Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // One value fills both placeholders of SQL_SELECT_WHERE_RFC.
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_RFC, new { RFC_Emisor = rfc, RFC_Receptor = rfc }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return Resultado;
        }

        /// <summary>
        /// Async twin with the same contract; QueryFirstOrDefaultAsync gives null when nothing
        /// matches.
        /// </summary>
        public async Task<CFDI_SAT> isExistRFCEmisorAndRFCReceptorAsync(string rfc)
        {
            CFDI_SAT cfdiRelacionado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        cfdiRelacionado = await connection.QueryFirstOrDefaultAsync<CFDI_SAT>(SQL_SELECT_WHERE_RFC, new { RFC_Emisor = rfc, RFC_Receptor = rfc }, transaction);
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

            return cfdiRelacionado;
        }

        /// <summary>
        /// Writes the instance's values to the row whose UUID equals instance.UUID and returns true
        /// when at least one row changes. A null instance throws inside the try, is logged by the
        /// general catch and gives false; unlike most methods, the finally writes no close log.
        /// </summary>
        public bool update(CFDI_SAT instance)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The parameter object is built from instance's properties, and Dapper
                        // binds each member by name to the @placeholder with the same name.
                        Resultado = connection.Execute(SQL_UPDATE_SET_UUIDs,
                            new
                            {
                                UUID = instance.UUID,
                                TipoValidez = instance.TipoValidez,
                                IndexImagen = instance.IndexImagen,
                                DescripcionValidez = instance.DescripcionValidez,
                                Version = instance.Version,
                                RFC_Emisor = instance.RFC_Emisor,
                                RazonSocialEmisor = instance.RazonSocialEmisor,
                                RFC_Receptor = instance.RFC_Receptor,
                                RazonSocialReceptor = instance.RazonSocialReceptor,
                                Fecha = instance.Fecha,
                                TipoComprobante = instance.TipoComprobante,
                                Serie = instance.Serie,
                                Folio = instance.Folio,
                                Status = instance.Status,
                                MetodoPago = instance.MetodoPago,
                                FormaPago = instance.FormaPago,
                                CondicionesPago = instance.CondicionesPago,
                                Descripcion = instance.Descripcion,
                                Moneda = instance.Moneda,
                                TipoCambio = instance.TipoCambio,
                                LugarExpedicion = instance.LugarExpedicion,
                                SubTotal = instance.SubTotal,
                                Descuento = instance.Descuento,
                                Total = instance.Total,
                                TotalRetenidoIVA = instance.TotalRetenidoIVA,
                                TotalRetenidoIEPS = instance.TotalRetenidoIEPS,
                                TotalRetenidoISR = instance.TotalRetenidoISR,
                                TotalRetenidos = instance.TotalRetenidos,
                                TotalTrasladadoIVA = instance.TotalTrasladadoIVA,
                                TotalTrasladadoIEPS = instance.TotalTrasladadoIEPS,
                                TotalTrasladado = instance.TotalTrasladado,
                                IsCFDI_Relacionado = instance.IsCFDI_Relacionado,
                                NumeroCFDI_Relacionados = instance.NumeroCFDI_Relacionados,
                                IsPagos = instance.IsPagos,
                                NumeroPagoRelacionado = instance.NumeroPagoRelacionado,
                                NumeroDocumentoRelacionado = instance.NumeroDocumentoRelacionado,
                                PathFull = instance.PathFull,
                                FechaProcesado = instance.FechaProcesado,
                                IsBlackList = instance.IsBlackList,
                                Movimiento = instance.Movimiento
                            }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }

            return Resultado >= 1;
        }

        /// <summary>
        /// Sets Status, Cancelable and EstatusCancelacion for one UUID exactly as passed, nulls
        /// included, and returns true when a row changed.
        /// </summary>
        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_UPDATE_SET_UUIDs_Estatus,
                            new
                            {
                                UUID = uuid,
                                Status = estatus,
                                Cancelable = cancelable,
                                EstatusCancelacion = estatusCancelacion
                            }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }

            return Resultado >= 1;

        }

        /// <summary>
        /// Applies the instance's TipoValidez, IndexImagen, DescripcionValidez, IsBlackList and
        /// FechaProcesado to every row where rfc is emisor, then every row where it is receptor, in
        /// one transaction. Resultado adds both counts: 3 rows as emisor and 2 as receptor give 5;
        /// a row with rfc on both sides is updated twice and counted twice.
        /// </summary>
        public bool updateRFC(CFDI_SAT instance, string rfc)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_UPDATE_SET_RFCEmisor,
                            new
                            {
                                TipoValidez = instance.TipoValidez,
                                IndexImagen = instance.IndexImagen,
                                DescripcionValidez = instance.DescripcionValidez,
                                IsBlackList = instance.IsBlackList,
                                FechaProcesado = instance.FechaProcesado,
                                RFC_Emisor = rfc
                            }, transaction);
                        // Runs on the same transaction as the first update, so both share one
                        // commit.
                        Resultado += connection.Execute(SQL_UPDATE_SET_RFCReceptor,
                        new
                        {
                            TipoValidez = instance.TipoValidez,
                            IndexImagen = instance.IndexImagen,
                            DescripcionValidez = instance.DescripcionValidez,
                            IsBlackList = instance.IsBlackList,
                            FechaProcesado = instance.FechaProcesado,
                            RFC_Receptor = rfc
                        }, transaction);

                        // If the second Execute throws, Commit is never reached and the first
                        // update is rolled back when the transaction is disposed.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return Resultado >= 1;
        }

        /// <summary>
        /// Async twin of updateRFC with the same two statements, the same summed count and the same
        /// single commit.
        /// </summary>
        public async Task<bool> updateRFCAsync(CFDI_SAT instance, string rfc)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_RFCEmisor,
                        new
                        {
                            TipoValidez = instance.TipoValidez,
                            IndexImagen = instance.IndexImagen,
                            DescripcionValidez = instance.DescripcionValidez,
                            IsBlackList = instance.IsBlackList,
                            FechaProcesado = instance.FechaProcesado,
                            RFC_Emisor = rfc
                        }, transaction);

                        resultado += await connection.ExecuteAsync(SQL_UPDATE_SET_RFCReceptor,
                        new
                        {
                            TipoValidez = instance.TipoValidez,
                            IndexImagen = instance.IndexImagen,
                            DescripcionValidez = instance.DescripcionValidez,
                            IsBlackList = instance.IsBlackList,
                            FechaProcesado = instance.FechaProcesado,
                            RFC_Receptor = rfc
                        }, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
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

            return resultado >= 1;
        }

        /// <summary>
        /// Returns objects holding only UUID, one per row with the given receptor RFC and
        /// Movimiento 'EMITIDA'; an empty list when none match, null after a logged failure.
        /// </summary>
        public IEnumerable<CFDI_SAT> findWHereCliente(string rfc)
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_CLIENTE, new { RFC_Receptor = rfc }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Returns UUID-only objects for the given receptor RFC with Movimiento 'RECIBIDA'; empty
        /// when none match, null after a logged failure.
        /// </summary>
        public IEnumerable<CFDI_SAT> findWHereProveedor(string rfc)
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_PROOVEDOR, new { RFC_Receptor = rfc }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Returns UUID-only objects for the given receptor RFC with TipoComprobante 'N'; empty
        /// when none match, null after a logged failure.
        /// </summary>
        public IEnumerable<CFDI_SAT> findWHereEmpleado(string rfc)
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_EMPLEADO, new { RFC_Receptor = rfc }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// A null uuid skips the database, logs an error and returns null; otherwise it reads
        /// Status like findWhereEstatus, without the UUID conversion findOne uses.
        /// </summary>
        public async Task<string> findWhereEstatusAsync(string uuid)
        {
            string estatus = null;
            CFDI_SAT result = null;
            // Declared outside the try so the general catch can reach it for a rollback attempt.
            IDbTransaction transaction = null;
            try
            {
                if (uuid != null)
                {
                    using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        await connection.OpenAsync();
                        using (transaction = connection.BeginTransaction())
                        {
                            // QueryFirstOrDefaultAsync gives null when no row matches, which
                            // leaves estatus null.
                            result = await connection.QueryFirstOrDefaultAsync<CFDI_SAT>(SQL_SELECT_WHERE_ESTATUS, new { UUID = uuid }, transaction);
                            transaction.Commit();
                        }
                    }
                }
                else
                {
                    LoggerService.LogError("UUID null en findWhereEstatusAsync CFDI_SAT");
                }

                if (result != null)
                    estatus = result?.Status;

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
                // Only the general catch tries a rollback; any error from Rollback is swallowed so
                // the original exception is still the one that gets logged.
                if (transaction != null)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception)
                    {
                    }
                }
                LoggerService.LogError(Messages.EXCEPTION(ex, "findWhereEstatusAsync", OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return estatus;
        }

        /// <summary>
        /// Async twin of updateEstatus; it runs SQL_UPDATE_SET_UUID_Estatus, whose text matches the
        /// statement updateEstatus uses.
        /// </summary>
        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            Int32 resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUID_Estatus,
                            new
                            {
                                UUID = uuid,
                                Status = estatus,
                                Cancelable = cancelable,
                                EstatusCancelacion = estatusCancelacion
                            }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Replaces UsoCFDI for one UUID and returns true when a row changed; false both for an
        /// unknown UUID and after a logged failure.
        /// </summary>
        public bool updateUsoCFDI(string uuid, string usoCFDI)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_UPDATE_SET_UUID_UsoCFDI,
                            new
                            {
                                UUID = uuid,
                                UsoCFDI = usoCFDI
                            }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }

            return Resultado >= 1;
        }

        /// <summary>
        /// SQL_SELECT_WHERE_RFCEmisor selects only RFC_Emisor, so the list holds one object per
        /// matching document with only that property set, and its count is the number of documents
        /// with that emisor RFC.
        /// </summary>
        public IEnumerable<CFDI_SAT> findAllWhereRFCEmisor(string rfcEmisor)
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_RFCEmisor, new { RFC_Emisor = rfcEmisor }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Same shape for the receptor side: one object per matching document, with only
        /// RFC_Receptor set.
        /// </summary>
        public IEnumerable<CFDI_SAT> findAllWhereRFCReceptor(string rfcReceptor)
        {
            IEnumerable<CFDI_SAT> Resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_RFCReceptor, new { RFC_Receptor = rfcReceptor }, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return Resultado;
        }

        /// <summary>
        /// Writes all four IVA breakdown totals for one UUID as given, so a caller must supply
        /// every value, including those that did not change; returns true when a row was updated.
        /// </summary>
        public async Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUID_DesgloseImporteTrasladadosIVA,
                            new
                            {
                                UUID = uuid,
                                TotalTrasladadoIVAExento = totalTrasladadoIVAExento,
                                TotalTrasladadoIVACero = totalTrasladadoIVACero,
                                TotalTrasladadoIVAOcho = totalTrasladadoIVAOcho,
                                TotalTrasladadoIVADieciseis = totalTrasladadoIVADieciseis
                            }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Sets Status, PacCertificador and FechaCancelacion for one UUID; fechaCancelacion is
        /// bound as a string, and the finally writes no close log.
        /// </summary>
        public bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            Int32 Resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        Resultado = connection.Execute(SQL_UPDATE_SET_EstatusYFechaCancelacion,
                            new
                            {
                                UUID = uuid,
                                Status = estatus,
                                PacCertificador = pacCertificador,
                                FechaCancelacion = fechaCancelacion
                            }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
            }

            return Resultado >= 1;
        }

        /// <summary>
        /// Async twin of updateColumnas: same three columns, same single-UUID match, false after a
        /// logged failure.
        /// </summary>
        public async Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_EstatusYFechaCancelacion,
                        new
                        {
                            UUID = uuid,
                            Status = estatus,
                            PacCertificador = pacCertificador,
                            FechaCancelacion = fechaCancelacion
                        }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }
        #endregion
    }
}
