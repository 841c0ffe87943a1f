/*
 * Reads and writes rows of the cfdi_todos table through pairs of synchronous and asynchronous
 * methods that all follow one pattern. Each call gets a new DbConnection from
 * DBConnection.GetConnection using the stored configuration and database type, opens it, runs its
 * statements inside a transaction and commits, and its using blocks dispose the transaction and
 * the connection. Fixed SQL strings in static fields run through Dapper, which binds parameters by
 * name from an entity or an anonymous object. The filtered listing and counting methods instead
 * build a SqlKata query whose filter, ordering, paging and column list come from helper classes
 * driven by ParametrosBusquedaSQL. Most methods catch timeouts, SqlClient errors and other
 * exceptions, log them and return the default result (0, false, null or an empty string), so a
 * failure gives the same value as finding or changing nothing; add rethrows instead, and the
 * delete pair lets exceptions other than timeouts and SqlException propagate.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas.Local.Busqueda;
using Common.src.Utilerias.Consultas.Local.Limite;
using Common.src.Utilerias.Consultas.Todos.Ordernar;
using Common.src.Utilerias.Consultas.Todos.Select;
using Dapper;
using SqlKata;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using static Dapper.SqlMapper;
using Common.src.Model.Configuraciones;
using System.Threading.Tasks;


namespace AccesoDatos.src.Repositorios
{
    /// <summary>
    /// Implementacion de repositorio para cfdi_todos
    /// </summary>
    public class CFDITodosRepository : ICFDI_TodosRepository
    {
        #region VARIABLES
        /// <summary>
        /// The connection given to the constructor. No statement here runs on it, because each
        /// method opens its own connection through DBConnection.GetConnection; most finally blocks
        /// only call Close on it.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Passed to DBConnection.GetConnection on every call and to
        /// SelectTodosUtil.selectColumnasListado; its Server.GestorBd also sets _TypeDB in the
        /// constructor.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Table name passed to the Messages helpers for each debug and error log entry.
        /// </summary>
        static string OPERACION_ACTUAL = "cfdi_todos";

        /// <summary>
        /// Starts as SqlServer, but the constructor replaces it with the value parsed from the
        /// configuration. It selects both the connection kind and the SqlKata compiler.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        static string SQL_SELECT_All = "Select * From cfdi_todos  todos";

        static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM cfdi_todos WHERE UUID = @UUID";

        /// <summary>
        /// Selects only the Status column, so the object that findWhereEstatus or
        /// findWhereEstatusAsync maps each row into has only that property filled.
        /// </summary>
        static string SQL_SELECT_WHERE_ESTATUS = "SELECT Status FROM cfdi_todos WHERE UUID = @UUID";

        /// <summary>
        /// Deletes every row with no filter; used only by deleteAll.
        /// </summary>
        static string SQL_DELETE_All = "DELETE FROM cfdi_todos";

        /// <summary>
        /// Matches rows where the value is either the issuer or the receiver RFC.
        /// isExistRFCEmisorAndRFCReceptor binds the same value to both parameters.
        /// </summary>
        static string SQL_SELECT_WHERE_RFC = "SELECT * FROM cfdi_todos WHERE RFC_Emisor = @RFC_Emisor OR RFC_Receptor = @RFC_Receptor";

        /// <summary>
        /// Removes every row whose OrigenProcedencia equals the parameter, so any number of rows
        /// may go at once.
        /// </summary>
        static string SQL_DELETE_WHERE_ORIGEN_PROCEDENCIA =
                               "DELETE FROM cfdi_todos " +
                               "WHERE OrigenProcedencia = @OrigenProcedencia ";

        static string SQL_UPDATE_SET_OrigenProcedencia =
                               "UPDATE cfdi_todos SET OrigenProcedencia = @OrigenProcedencia " +
                               "WHERE OrigenProcedencia = @OrigenProcedenciaTodos ";

        /// <summary>
        /// Deletes by UUID; delete and deleteAsync upper-case the value before binding it.
        /// </summary>
        static string SQL_DELETE_WHERE =
        "DELETE FROM cfdi_todos " +
        "WHERE UUID = @UUID ";

        static string SQL_INSERT = 
        "INSERT INTO cfdi_todos (Version,OrigenProcedencia,TipoDato,Movimiento,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,PacCertificador,Fecha," +
        "LugarExpedicion,TipoComprobante,Serie,Folio,Status,CondicionesPago,MetodoPago, FormaPago, Descripcion,SubTotal,Descuento,Total,TotalRetenidoIVA,TotalRetenidoIEPS,TotalRetenidoISR,TotalRetenidos,TotalTrasladadoIVA,TotalTrasladadoIEPS,TotalTrasladado," +
        "TipoValidez,IndexImagen,DescripcionValidez,IsCFDI_Relacionado,NumeroCFDI_Relacionados,IsPagos,NumeroPagoRelacionado,NumeroDocumentoRelacionado,PathSat,PathLocal,FechaProcesado,IsBlackList, " +
        "FechaCancelacion, TotalTrasladadoIVAExento, TotalTrasladadoIVACero, TotalTrasladadoIVAOcho, TotalTrasladadoIVADieciseis,UsoCFDI,Motivo,UUIDSustitucion,Cancelable,EstatusCancelacion,UUID) VALUES " +
        "(@Version,@OrigenProcedencia,@TipoDato,@Movimiento,@RFC_Emisor,@RazonSocialEmisor,@RFC_Receptor,@RazonSocialReceptor,@PacCertificador,@Fecha,@LugarExpedicion,@TipoComprobante,@Serie,@Folio,@Status,@CondicionesPago,@MetodoPago, " +
        "@FormaPago, @Descripcion,@SubTotal,@Descuento,@Total,@TotalRetenidoIVA,@TotalRetenidoIEPS,@TotalRetenidoISR,@TotalRetenidos,@TotalTrasladadoIVA,@TotalTrasladadoIEPS,@TotalTrasladado,@TipoValidez,@IndexImagen," +
        "@DescripcionValidez,@IsCFDI_Relacionado,@NumeroCFDI_Relacionados,@IsPagos,@NumeroPagoRelacionado,@NumeroDocumentoRelacionado,@PathSat,@PathLocal,@FechaProcesado,@IsBlackList, @FechaCancelacion, @TotalTrasladadoIVAExento, " +
        "@TotalTrasladadoIVACero, @TotalTrasladadoIVAOcho, @TotalTrasladadoIVADieciseis, @UsoCFDI, @Motivo,@UUIDSustitucion,@Cancelable,@EstatusCancelacion,@UUID);";

        /// <summary>
        /// Rewrites the row located by UUID except for UUID itself, FechaCancelacion and the four
        /// TotalTrasladadoIVA* breakdown columns. After insert, this class changes those columns
        /// only through updateColumnas and updateDesgloseImportesTrasladadosAsync, so update leaves
        /// their stored values as they were.
        /// </summary>
        static string SQL_UPDATE_SET_UUIDs = 
                            "UPDATE cfdi_todos SET Version = @Version, OrigenProcedencia = @OrigenProcedencia, TipoDato = @TipoDato, Movimiento = @Movimiento, RFC_Emisor = @RFC_Emisor, " +
                            "RazonSocialEmisor = @RazonSocialEmisor, RFC_Receptor= @RFC_Receptor, RazonSocialReceptor = @RazonSocialReceptor, PacCertificador= @PacCertificador, Fecha= @Fecha," +
                            "LugarExpedicion = @LugarExpedicion, TipoComprobante = @TipoComprobante, Serie = @Serie, Folio = @Folio, " +
                            "Status = @Status, CondicionesPago = @CondicionesPago, MetodoPago = @MetodoPago,  FormaPago = @FormaPago, " +
                            " Descripcion= @Descripcion, SubTotal = @SubTotal, Descuento= @Descuento, Total = @Total, TotalRetenidoIVA = @TotalRetenidoIVA, TotalRetenidoIEPS = @TotalRetenidoIEPS, " +
                            "TotalRetenidoISR = @TotalRetenidoISR, TotalRetenidos = @TotalRetenidos, TotalTrasladadoIVA = @TotalTrasladadoIVA, TotalTrasladadoIEPS= @TotalTrasladadoIEPS, TotalTrasladado = @TotalTrasladado, " +
                            "TipoValidez = @TipoValidez, IndexImagen = @IndexImagen, DescripcionValidez = @DescripcionValidez, IsCFDI_Relacionado = @IsCFDI_Relacionado, NumeroCFDI_Relacionados = @NumeroCFDI_Relacionados, " +
                            "IsPagos = @IsPagos, NumeroPagoRelacionado = @NumeroPagoRelacionado, NumeroDocumentoRelacionado = @NumeroDocumentoRelacionado, PathSat= @PathSat, PathLocal = @PathLocal, " +
                            "FechaProcesado = @FechaProcesado, IsBlackList = @IsBlackList, UsoCFDI = @UsoCFDI, Motivo=@Motivo, UUIDSustitucion=@UUIDSustitucion, Cancelable=@Cancelable, EstatusCancelacion=@EstatusCancelacion " +
                            "WHERE  UUID = @UUID";

        /// <summary>
        /// Sets five validation fields on every row issued by the given RFC; updateRFC runs it
        /// together with the receiver version below.
        /// </summary>
        static string SQL_UPDATE_SET_RFCEmisor =
                                "UPDATE cfdi_todos SET TipoValidez = @TipoValidez, " +
                                " IndexImagen = @IndexImagen, " +
                                " DescripcionValidez = @DescripcionValidez, IsBlackList= @IsBlackList, FechaProcesado = @FechaProcesado WHERE  RFC_Emisor = @RFC_Emisor ";

        /// <summary>
        /// Same five fields as the issuer statement, but matched on the receiver RFC.
        /// </summary>
        static string SQL_UPDATE_SET_RFCReceptor =
                                "UPDATE cfdi_todos SET TipoValidez = @TipoValidez, " +
                                " IndexImagen = @IndexImagen, " +
                                " DescripcionValidez = @DescripcionValidez, IsBlackList= @IsBlackList, FechaProcesado = @FechaProcesado WHERE  RFC_Receptor = @RFC_Receptor ";

        /// <summary>
        /// Writes Status, Cancelable and EstatusCancelacion for one UUID; used by updateEstatus and
        /// updateEstatusAsync.
        /// </summary>
        static string SQL_UPDATE_SET_UUID_Estatus =
                                        "UPDATE cfdi_todos SET Status = @Status, Cancelable = @Cancelable, EstatusCancelacion = @EstatusCancelacion " +
                                        "WHERE  UUID = @UUID";

        /// <summary>
        /// Writes FechaCancelacion, PacCertificador and Status for one UUID; used by updateColumnas
        /// and updateColumnasAsync.
        /// </summary>
        static string SQL_UPDATE_SET_EstatusYFechaCancelacion =
                                        "UPDATE cfdi_todos SET FechaCancelacion = @FechaCancelacion,  " +
                                        "PacCertificador = @PacCertificador,  Status = @Status  " +
                                        "WHERE  UUID = @UUID";

        /// <summary>
        /// Changes only UsoCFDI for one UUID; used by updateUsoCFDI.
        /// </summary>
        static string SQL_UPDATE_SET_UUID_UsoCFDI =
                                        "UPDATE cfdi_todos SET UsoCFDI = @UsoCFDI " +
                                        "WHERE  UUID = @UUID";

        /// <summary>
        /// Writes the four TotalTrasladadoIVA* breakdown columns for one UUID, which the full
        /// update statement leaves untouched.
        /// </summary>
        static string SQL_UPDATE_SET_UUID_DesgloseImporteTrasladadosIVA =
                                        "UPDATE cfdi_todos SET TotalTrasladadoIVAExento = @TotalTrasladadoIVAExento, " +
                                        "TotalTrasladadoIVACero = @TotalTrasladadoIVACero, TotalTrasladadoIVAOcho = @TotalTrasladadoIVAOcho, " +
                                        "TotalTrasladadoIVADieciseis = @TotalTrasladadoIVADieciseis  " +
                                        "WHERE  UUID = @UUID";

        #endregion

        #region METODOS PUBLICOS


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Connection"></param>
        public CFDITodosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion throws
            // NullReferenceException on the next lines instead.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed value fixes, for all later calls, which connection GetConnection builds
            // and which SqlKata compiler the search methods use.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }




        /// <summary>
        /// Inserts one row from the entity and returns the affected-row count, 1 on success. Unlike
        /// the other methods here, add rethrows on failure: a timeout as a new TimeoutException and
        /// anything else as a plain Exception, each carrying only the original message.
        /// </summary>
        public int add(CFDI_TODOS value)
        {
            int resultado = 0;
            try
            {
                // A fresh connection per call; the using block disposes it even when Execute
                // throws.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped, and disposing the uncommitted
                    // transaction rolls it back.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                // Logged only after both using blocks finish, so this debug entry means the commit
                // succeeded.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));


            }
            catch (System.TimeoutException te)
            {
               
                throw new TimeoutException(te.Message);
            }
            catch (Exception ex)
            {
              
                throw new Exception(ex.Message);
            }
            finally
            {
                // Closes the constructor's connection, not the one used above, which its using
                // block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Same insert as add, but errors are logged and 0 is returned. A caller checks for a
        /// result of 1 rather than catching exceptions.
        /// </summary>
        public async Task<int> addAsync(CFDI_TODOS value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper takes the parameter values from the properties of value; the
                        // awaited count is 1 when the row was written.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
        /// Deletes the row with the given UUID after upper-casing it, so "ab12" is bound as "AB12".
        /// A null instance throws at ToUpper. Only TimeoutException and SqlException are caught, so
        /// that exception and any other propagate to the caller after the finally block runs.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE, new { UUID = instance.ToUpper() }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }

            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // True when at least one row was removed; false both for an unknown UUID and for a
            // logged timeout or SQL error.
            return resultado >= 1;
        }


        /// <summary>
        /// Async form of delete, with the same upper-casing and the same shorter catch list.
        /// </summary>
        public async Task<bool> deleteAsync(string instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE, new { UUID = instance.ToUpper() }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }

            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Empties the table. It returns false when the table was already empty, because zero
        /// affected rows fails the &gt;= 1 test even though the statement succeeded.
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
                        // null parameters, because the statement has no placeholders.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));


            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
        /// Returns every row as a list, or null if an error was logged. An empty table gives an
        /// empty list, not null, so callers can tell the two apart.
        /// </summary>
        public IEnumerable<CFDI_TODOS> findAll()
        {
            IEnumerable<CFDI_TODOS> lista = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList materialises all rows before the transaction commits and the
                        // connection is disposed, so the returned list does not depend on the
                        // connection.
                        lista = connection.Query<CFDI_TODOS>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return lista;

        }

        /// <summary>
        /// Async form of findAll; the same null-versus-empty rule applies to its result.
        /// </summary>
        public async Task<IEnumerable<CFDI_TODOS>> findAllAsync()
        {

            IEnumerable<CFDI_TODOS> lista = null;
            try
            {

                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper's QueryAsync buffers results by default, so the sequence is still
                        // readable after the connection is disposed.
                        lista = await connection.QueryAsync<CFDI_TODOS>(SQL_SELECT_All, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return lista;

        }

        /// <summary>
        /// Returns the first row whose UUID matches the value produced by ConvertToLower.UUID, or
        /// null if none matched or an error was logged.
        /// </summary>
        public CFDI_TODOS findOne(string UUIDs)
        {
            CFDI_TODOS concepto = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault keeps only the first row if several share the UUID, and
                        // gives null when the query returns nothing.
                        concepto = connection.Query<CFDI_TODOS>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));

            }    
            catch (TimeoutException te)
            {
                
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return  concepto;
        }

        /// <summary>
        /// Async form of findOne with the same conversion of the UUID; QueryFirstOrDefaultAsync
        /// yields the first row or null.
        /// </summary>
        public async Task<CFDI_TODOS> findOneAsync(string UUIDs)
        {
            CFDI_TODOS concepto = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        concepto = await connection.QueryFirstOrDefaultAsync<CFDI_TODOS>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return concepto;
        }

        public IEnumerable<CFDI_TODOS> findWHere(string whereConditions)
        {
            IEnumerable<CFDI_TODOS> lista = null;
            try
            {

                string sql = SQL_SELECT_All + whereConditions;

                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The appended text is the whole filter, so ordering or paging, if wanted,
                        // must also be part of whereConditions.
                        lista = connection.Query<CFDI_TODOS>(sql, null, transaction).ToList();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (System.TimeoutException te)
            {
               
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
        /// Same concatenation as findWHere. The connection opens synchronously here before the
        /// awaited query runs.
        /// </summary>
        public async Task<IEnumerable<CFDI_TODOS>> findWHereAsync(string whereConditions)
        {
            IEnumerable<CFDI_TODOS> lista = null;
            try
            {
                string sql = SQL_SELECT_All + whereConditions;

                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // QueryAsync returns a buffered sequence, so it stays usable after the
                        // using blocks dispose the connection.
                        lista = await connection.QueryAsync<CFDI_TODOS>(sql, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return lista;
        }

        /// <summary>
        /// Builds a SqlKata query over cfdi_todos in four stages (filter, ordering, paging with
        /// skip and take, column selection), then opens the connection and runs it. orderBy is used
        /// only when IsOrdernar is set; otherwise the orderFechaDESC ordering applies and orderBy
        /// is ignored.
        /// </summary>
        public async Task<IEnumerable<CFDI_TODOS>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, int skip, int take, string orderBy = "ASC")
        {
            IEnumerable<CFDI_TODOS> lista = null;
            try
            {

                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // QueryFactory pairs the connection with the compiler chosen for _TypeDB, so
                    // the generated SQL matches the configured database.
                    QueryFactory db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    Query query = db.Query("cfdi_todos");

                    // The filter has a fixed priority, and exactly one helper runs: a non-blank
                    // BusquedaAvanzada wins, then isBusquedaAvanzadaListado, else busquedaSlow.
                    // For example, BusquedaAvanzada = "abc" with isBusquedaAvanzadaListado true
                    // still goes to busquedaQuick.
                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        // Each helper receives the query and a new empty CFDI_TODOS and returns
                        // the query to keep building, which is why every stage reassigns query.
                        query = BusquedaTodosUtil.busquedaQuick(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado == true)
                    {
                        query = BusquedaTodosUtil.busquedaPanelPrincipal(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        query =  BusquedaTodosUtil.busquedaSlow(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }

                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        // TipoOrderByListados picks the column and orderBy the direction,
                        // defaulting to "ASC".
                        query =  OrdenarTodosUtil.orderColumnas(query, new CFDI_TODOS(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);
                    }
                    else
                    {
                        query = OrdenarTodosUtil.orderFechaDESC(query, new CFDI_TODOS());
                    }

                    // skip and take are passed unchanged to LimiteTodosUtil.limite; this overload
                    // is the only search that applies paging.
                    query = LimiteTodosUtil.limite(query, skip, take);
                    // The column list comes from SelectTodosUtil using the configuration, so
                    // properties of the returned CFDI_TODOS outside that list keep their defaults.
                    query = SelectTodosUtil.selectColumnasListado(query, new CFDI_TODOS(), _configuracion);

                    // The connection is opened only now, because building the query needs no open
                    // connection.
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The second argument is the command timeout handed to SqlKata, 10000000
                        // seconds.
                        lista = await query.GetAsync<CFDI_TODOS>(transaction, 10000000);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                // The constructor already rejects a null connection, so this check always passes
                // and Close runs.
                if (_Connection != null)
                {
                    _Connection.Close();
                }

                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return lista;
        }

        /// <summary>
        /// Same as the paged overload without the LimiteTodosUtil step, so every matching row is
        /// returned in the chosen order.
        /// </summary>
        public async Task<IEnumerable<CFDI_TODOS>> findWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<CFDI_TODOS> lista = null;
            try
            {

                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    QueryFactory db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    Query query = db.Query("cfdi_todos");

                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        query = BusquedaTodosUtil.busquedaQuick(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado == true)
                    {
                        query = BusquedaTodosUtil.busquedaPanelPrincipal(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        query = BusquedaTodosUtil.busquedaSlow(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }

                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        query = OrdenarTodosUtil.orderColumnas(query, new CFDI_TODOS(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);
                    }
                    else{
                        query = OrdenarTodosUtil.orderFechaDESC(query, new CFDI_TODOS());
                    }
                    // Column selection runs last, as in the paged overload, and decides which
                    // properties of each result are filled.
                    query = SelectTodosUtil.selectColumnasListado(query, new CFDI_TODOS(), _configuracion);

                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Same long command timeout as the paged search, so a large unpaged result
                        // is not cut off by the default timeout.
                        lista = await query.GetAsync<CFDI_TODOS>(transaction, 10000000);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                if (_Connection != null)
                {
                    _Connection.Close();
                }

                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return lista;
        }

        /// <summary>
        /// Synchronous form of the unpaged search: same filter priority, same ordering rule, same
        /// column list; null only after a logged error.
        /// </summary>
        public IEnumerable<CFDI_TODOS> findWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<CFDI_TODOS> lista = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {                   
                    QueryFactory db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    Query query = db.Query("cfdi_todos");

                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        query = BusquedaTodosUtil.busquedaQuick(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado == true)
                    {
                        query = BusquedaTodosUtil.busquedaPanelPrincipal(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        query = BusquedaTodosUtil.busquedaSlow(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }

                    if (parametrosBusquedaSQL.IsOrdernar)
                    {
                        query = OrdenarTodosUtil.orderColumnas(query, new CFDI_TODOS(), parametrosBusquedaSQL.TipoOrderByListados, orderBy);
                    }
                    else
                    {
                        query = OrdenarTodosUtil.orderFechaDESC(query, new CFDI_TODOS());
                    }
                    query = SelectTodosUtil.selectColumnasListado(query, new CFDI_TODOS(), _configuracion);

                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {

                        // Get compiles the query for _TypeDB and runs it on the open transaction,
                        // returning the mapped rows.
                        lista = query.Get<CFDI_TODOS>(transaction, 10000000);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return lista;
        }

        /// <summary>
        /// Counts matching rows by applying the same filter chain as the searches, selecting only
        /// UUID and counting the returned rows in memory. No ordering or paging is applied, so the
        /// count covers every match: a filter matching 250 rows returns 250 whatever page size the
        /// listing call uses.
        /// </summary>
        public int countWHereFull(ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            Int32 number = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {                  
                    QueryFactory db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    Query query = db.Query("cfdi_todos");

                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        query = BusquedaTodosUtil.busquedaQuick(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado == true)
                    {
                        query = BusquedaTodosUtil.busquedaPanelPrincipal(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        query = BusquedaTodosUtil.busquedaSlow(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }

                    // SelectRaw changes the query in place, so its return value need not be
                    // reassigned; each returned object then carries only the UUID.
                    query.SelectRaw("UUID");
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Every matching row is brought back to count it, so the time taken grows
                        // with the number of matches.
                        var result = query.Get<CFDI_TODOS>(transaction, 10000000);

                        // number stays 0 when the query returns nothing or an error is logged.
                        if (result != null)
                        {
                            number = result.Count();
                        }
                        
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return number;
        }

        /// <summary>
        /// Async form of countWHereFull with the same filter priority and the same in-memory count
        /// of UUID-only rows.
        /// </summary>
        public async Task<int> countWHereFullAsync(ParametrosBusquedaSQL parametrosBusquedaSQL)
        {
            Int32 count = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    QueryFactory db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    Query query = db.Query("cfdi_todos");

                    if (!string.IsNullOrWhiteSpace(parametrosBusquedaSQL.BusquedaAvanzada))
                    {
                        query = BusquedaTodosUtil.busquedaQuick(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else if (parametrosBusquedaSQL.isBusquedaAvanzadaListado == true)
                    {
                        query = BusquedaTodosUtil.busquedaPanelPrincipal(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }
                    else
                    {
                        query = BusquedaTodosUtil.busquedaSlow(query, new CFDI_TODOS(), parametrosBusquedaSQL);
                    }

                    // Same in-place SelectRaw as in the synchronous count; the filter helpers have
                    // already been applied above.
                    query.SelectRaw("UUID");

                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        var result = await query.GetAsync<CFDI_TODOS>(transaction, 10000000);

                        if (result != null)
                        {
                            count = result.Count();
                        }

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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

            return count;
        }

        /// <summary>
        /// Returns the Status of the row with the given UUID, which is bound as given without any
        /// case conversion. It returns null if no row matched or an error was logged. Rows map into
        /// CFDI_SAT, whose Status property receives the single selected column.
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
                        // FirstOrDefault gives null when no row has this UUID, which leaves
                        // resultado null.
                        CFDI_SAT result = connection.Query<CFDI_SAT>(SQL_SELECT_WHERE_ESTATUS, new { UUID = uuid }, transaction). FirstOrDefault();
                        transaction.Commit();

                        if (result != null)
                        {
                            resultado = result.Status;
                        }

                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Async status lookup with a different empty result: it returns "" rather than null when
        /// uuid is null, no row matches or an error is logged. A null uuid skips the database and
        /// only logs an error. A matched row whose Status is null gives null.
        /// </summary>
        public async Task<string> findWhereEstatusAsync(string uuid)
        {
            string estatus = "";

            CFDI_TODOS result = null;
            IDbTransaction transaction = null;
            try
            {
                if (uuid != null)
                {
                    using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                    {
                        await connection.OpenAsync();
                        using (transaction = connection.BeginTransaction())
                        {
                            // Rows map into CFDI_TODOS here rather than CFDI_SAT; only Status is
                            // filled because only that column is selected.
                            result = await connection.QueryFirstOrDefaultAsync<CFDI_TODOS>(SQL_SELECT_WHERE_ESTATUS, new { UUID = uuid }, transaction);
                            transaction.Commit();
                        }
                    }
                }
                else
                {
                    LoggerService.LogError("UUID null en comprobantes findWhereEstatusAsync CFDITodos");
                }

               
                    
                // estatus keeps "" when nothing was found; the null check also covers the skipped
                // lookup for a null uuid.
                if(result != null)
                    estatus = result?.Status;

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }

            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                transaction?.Commit();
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
        /// Returns the first row where rfc is the issuer or the receiver, or null. Without ORDER
        /// BY, which matching row comes first depends on the database.
        /// </summary>
        public CFDI_TODOS isExistRFCEmisorAndRFCReceptor(string rfc)
        {
            CFDI_TODOS cfdiRelacionado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                       // The same rfc is bound to both parameters, so one value is tested against
                       // both columns.
                       cfdiRelacionado = connection.Query<CFDI_TODOS>(SQL_SELECT_WHERE_RFC, new { RFC_Emisor = rfc, RFC_Receptor = rfc }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return cfdiRelacionado;
        }

        /// <summary>
        /// Same lookup as isExistRFCEmisorAndRFCReceptor. Only the connection opens asynchronously;
        /// the query itself runs synchronously through Query.
        /// </summary>
        public async Task<CFDI_TODOS> isExistRFCEmisorAndRFCReceptorAsync(string rfc)
        {
            CFDI_TODOS cfdiRelacionado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        cfdiRelacionado = connection.Query<CFDI_TODOS>(SQL_SELECT_WHERE_RFC, new { RFC_Emisor = rfc, RFC_Receptor = rfc }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return cfdiRelacionado;
        }

        /// <summary>
        /// Overwrites the row whose UUID equals instance.UUID with the instance's values;
        /// SQL_UPDATE_SET_UUIDs lists the columns it leaves out. The UUID is bound as given, and
        /// the method returns false when no row has it.
        /// </summary>
        public bool update(CFDI_TODOS instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper reads every @name in the statement from the instance's
                        // properties, so UUID selects the row and the rest supply new values.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction);
                        transaction.Commit();

                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {

                                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado >= 1;
        }


        /// <summary>
        /// Async form of update, with the same column set and the same true-when-at-least-one-row
        /// rule.
        /// </summary>
        public async Task<bool> updateAsync(CFDI_TODOS instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUIDs, instance, transaction);
                        transaction.Commit();

                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Sets the three status columns for one UUID exactly as given; a null argument is sent as
        /// a database NULL.
        /// </summary>
        public bool updateEstatus(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Anonymous-object property names must match the @names in
                        // SQL_UPDATE_SET_UUID_Estatus, since Dapper binds by name.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID_Estatus, new { UUID = uuid, Status = estatus, Cancelable = cancelable, EstatusCancelacion= estatusCancelacion }, transaction);
                        transaction.Commit();

                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Async form of updateEstatus; it returns true when at least one row with that UUID was
        /// changed.
        /// </summary>
        public async Task<bool> updateEstatusAsync(string uuid, string estatus, string cancelable, string estatusCancelacion)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UUID_Estatus, new { UUID = uuid, Status = estatus, Cancelable = cancelable, EstatusCancelacion = estatusCancelacion }, transaction);
                        transaction.Commit();

                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Changes only UsoCFDI for the given UUID; false when no row matched or an error was
        /// logged.
        /// </summary>
        public bool updateUsoCFDI(string uuid, string usoCFDI)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID_UsoCFDI, new { UUID = uuid, UsoCFDI =  usoCFDI}, transaction);
                        transaction.Commit();

                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Copies the five validation fields from instance onto every row where rfc is the issuer
        /// and every row where it is the receiver, in one transaction. It returns true if the two
        /// counts sum to at least 1: 2 rows as issuer and 1 as receiver give 3, and a row with rfc
        /// on both sides is updated and counted twice.
        /// </summary>
        public bool updateRFC(CFDI_TODOS instance, string rfc)
        {

            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Only these five fields of instance are read; its other properties, its
                        // own RFCs included, do not take part.
                        resultado = connection.Execute(SQL_UPDATE_SET_RFCEmisor,
                            new { TipoValidez = instance.TipoValidez, IndexImagen = instance.IndexImagen, DescripcionValidez = instance.DescripcionValidez,
                                IsBlackList = instance.IsBlackList, FechaProcesado= instance.FechaProcesado, RFC_Emisor = rfc 
                            }, transaction);

                        // Runs on the same transaction, so if this statement throws, Commit is
                        // skipped and the issuer update is rolled back as well.
                        resultado += connection.Execute(SQL_UPDATE_SET_RFCReceptor,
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
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Async form of updateRFC with the same two statements in one transaction and the same
        /// summed count.
        /// </summary>
        public async Task<bool> updateRFCAsync(CFDI_TODOS instance, string rfc)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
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

                        // Adds the receiver count to the issuer count; both are awaited in order
                        // on the same transaction.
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
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row of one origin. The finally block only logs; the connection used is
        /// disposed by its using block.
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
                        // Any number of rows may match, so the true result means one or more rows
                        // were deleted.
                        resultado = connection.Execute(SQL_DELETE_WHERE_ORIGEN_PROCEDENCIA, new { OrigenProcedencia = origenProcedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Moves rows from one origin value to another: rows with OrigenProcedencia =
        /// origenProcedenciaTodos are set to origenProcedencia. The new value comes first, so the
        /// arguments ("A", "B") turn every "B" row into "A".
        /// </summary>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // OrigenProcedenciaTodos selects the rows and OrigenProcedencia is the
                        // value written.
                        resultado = connection.Execute(SQL_UPDATE_SET_OrigenProcedencia, new { OrigenProcedencia = origenProcedencia, OrigenProcedenciaTodos = origenProcedenciaTodos }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado >= 1;
        }


        /// <summary>
        /// Writes the four TotalTrasladadoIVA* breakdown columns for one UUID from double
        /// arguments, the only path in this class besides insert that changes them. It returns true
        /// when the row exists.
        /// </summary>
        public async Task<bool> updateDesgloseImportesTrasladadosAsync(string uuid, double totalTrasladadoIVAExento, double totalTrasladadoIVACero, double totalTrasladadoIVAOcho, double totalTrasladadoIVADieciseis)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Property names match the @names in the statement; the uuid is bound as
                        // given, without case conversion.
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
            catch (TimeoutException te)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Sets Status, PacCertificador and FechaCancelacion for one UUID. fechaCancelacion is sent
        /// as a string, so any conversion to the column's type happens in the database.
        /// </summary>
        public bool updateColumnas(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Unlike the full update, this statement writes FechaCancelacion.
                        resultado = connection.Execute(SQL_UPDATE_SET_EstatusYFechaCancelacion, 
                            new { UUID = uuid, Status = estatus, PacCertificador = pacCertificador, FechaCancelacion = fechaCancelacion }, transaction);
                        transaction.Commit();

                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Async form of updateColumnas with the same three columns and the same at-least-one-row
        /// result.
        /// </summary>
        public async Task<bool> updateColumnasAsync(string uuid, string estatus, string pacCertificador, string fechaCancelacion)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_EstatusYFechaCancelacion,
                            new { UUID = uuid, Status = estatus, PacCertificador = pacCertificador, FechaCancelacion = fechaCancelacion }, transaction);
                        transaction.Commit();

                    }
                }

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException te)
            {

                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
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
            }

            return resultado >= 1;
        }
        #endregion
    }
}
