/*
 * Stores and reads payment related-document rows in the PagoDocumentosRelacionados table through
 * Dapper. The SQL text is kept in static strings, and entity properties are bound to its
 * @parameters by name. Each public method builds its own connection from the configuration and the
 * engine type chosen in the constructor, then opens it and runs one statement inside a
 * transaction. After committing, the using blocks dispose the transaction and the connection. Most
 * errors are caught and logged rather than thrown, so callers see 0, false or null instead of an
 * exception. A finally block then closes the injected connection field and logs.
 */
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using AccesoDatos.Utilerias;
using AccesoDatos.Contratos;

namespace AccesoDatos.Repositorios.Pagos
{
    public class DocumentoRelacionadoRepository : IDocumentoRelacionadoRepository
    {
        #region Variables estaticas de la clase
 
        //Select
        private static string SQL_SELECT_All = "Select * From PagoDocumentosRelacionados";
        /// <summary>
        /// Used by findOne, which lowercases the UUID before binding it; how the database compares
        /// the text is left to the database itself.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM PagoDocumentosRelacionados WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM PagoDocumentosRelacionados WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Matches on three columns at once: the payment's IdGuidPago (which the finder fills from
        /// its UUIDRelacion argument), the row's own UUID and the Procedencia. Only
        /// findAnyByUUIRelacionAndUUIDAndProcedencia uses it.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM PagoDocumentosRelacionados"
                                    + " WHERE IdGuidPago = @IdGuidPago "
                                    + " and  UUID = @UUID "
                                    + " and  Procedencia = @Procedencia";
        //Delete
        private static string SQL_DELETE_All = "DELETE FROM PagoDocumentosRelacionados";
        /// <summary>
        /// Filters on UUID alone, so rows sharing that UUID are removed whatever their Procedencia.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM PagoDocumentosRelacionados WHERE UUID = @UUID ";
        /// <summary>
        /// Narrower than SQL_DELETE_WHERE: a row must match both the UUID and the origin to be
        /// removed.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM PagoDocumentosRelacionados WHERE UUID = @UUID "
                                                                    + "AND Procedencia = @Procedencia ";
        /// <summary>
        /// Removes every row of one origin; used by deleteWhereProcedencia.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM PagoDocumentosRelacionados WHERE "                                                                    
                                                                    + " Procedencia = @Procedencia ";

        //Insert
        private static string SQL_INSERT = "INSERT INTO PagoDocumentosRelacionados "
                                        + " (IdDocumento,Serie,Folio,Moneda,TipoCambio,MetodoPago,NumeroParcialidad,ImporteSaldoAnterior,ImportePagado,ImporteSaldoInsoluto,EquivalenciaDR,ObjetoImpDR,Procedencia,"
                                         + " IdGuidDR,FechaPago,IdGuidPago,UUID) "
                                        + " VALUES "
                                         + "(@IdDocumento,@Serie,@Folio,@Moneda,@TipoCambio,@MetodoPago,@NumeroParcialidad,@ImporteSaldoAnterior,@ImportePagado,@ImporteSaldoInsoluto,@EquivalenciaDR,@ObjetoImpDR,@Procedencia, "
                                          + " @IdGuidDR,@FechaPago,@IdGuidPago,@UUID);";

        //Updates
        private static string SQL_UPDATE_SET_UUID = "UPDATE PagoDocumentosRelacionados"
                                   + " SET IdDocumento = @IdDocumento, "
                                   + " Serie = @Serie, "
                                   + " Folio = @Folio, "
                                   + " Moneda = @Moneda, "
                                   + " TipoCambio = @TipoCambio, "
                                   + " MetodoPago = @MetodoPago , "
                                   + " NumeroParcialidad = @NumeroParcialidad, "
                                   + " ImporteSaldoAnterior = @ImporteSaldoAnterior, "
                                   + " ImportePagado = @ImportePagado, "
                                   + " ImporteSaldoInsoluto = @ImporteSaldoInsoluto, "
                                   + " EquivalenciaDR = @EquivalenciaDR, "
                                   + " ObjetoImpDR = @ObjetoImpDR, "
                                   + " Procedencia = @Procedencia, "
                                   + " IdGuidDR = @IdGuidDR, "
                                   + " FechaPago = @FechaPago, "
                                   + " IdGuidPago = @IdGuidPago "
                                   + " WHERE  UUID = @UUID";
        //Constant
        private static string OPERACION_ACTUAL = "PagoDocumentosRelacionados";

        #endregion

        #region Varaibles privades de la clase

        /// <summary>
        /// The injected connection. No statement runs on it; the methods only close it in their
        /// finally blocks, and Dispose releases it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer, but the constructor replaces it with the engine parsed from the
        /// configuration. Every method passes it to DBConnection.GetConnection to build its own
        /// connection.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        #endregion

        #region Constructor

        /// <summary>
        /// Only Connection is null-checked. configuracion is read at once for Server.GestorBd, so
        /// both it and its Server must be set before construction.
        /// </summary>
        public DocumentoRelacionadoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
            {
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");
            }
            _Connection = Connection;
            _configuracion = configuracion;
            // This parsed engine type, together with the configuration kept above, is all each
            // method needs to create its working connection.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #endregion

        public int add(DocumentoRelacionado value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction is passed to Execute so the command is enlisted in it.
                        // Commit is reached only if Execute returns; if it throws, the transaction
                        // is disposed uncommitted and the insert is not kept.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the commit and both disposals succeed; any exception skips
                // this log and goes to the matching catch.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex){ LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }            
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }            
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                // Runs on success and failure alike. It closes the injected connection field; the
                // connection used above was already disposed by its using block.
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        /// <summary>
        /// Async counterpart of add. Opening and executing are awaited, while BeginTransaction and
        /// Commit stay synchronous. It follows the same return rule: rows inserted, or 0 after a
        /// logged error.
        /// </summary>
        public async Task<int> addAsync(DocumentoRelacionado value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Deletes every row with this UUID, whatever its origin, sending the UUID as given,
        /// whereas findOne lowercases it. Returns true when at least one row was removed: for
        /// example, 2 deleted gives true and none gives false. A caught error also gives false.
        /// </summary>
        public bool delete(string UUID)
        {

            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE, new { UUID = UUID }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Turns the affected-row count into a bool, so callers cannot tell one deleted row
            // from many.
            return resultado >= 1;
        }

        /// <summary>
        /// Empties the table with an unfiltered DELETE. An already empty table affects 0 rows and
        /// returns false, the same answer a logged failure gives.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Reads every row inside a transaction and returns them as a list. An empty table gives an
        /// empty list, while a caught error leaves the result null, so callers must handle both.
        /// </summary>
        public IEnumerable<DocumentoRelacionado> findAll()
        {
            IEnumerable<DocumentoRelacionado> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // buffered: true together with ToList reads all rows now, before commit
                        // and disposal. The returned list therefore stays usable after the
                        // connection is gone.
                        resultado = connection.Query<DocumentoRelacionado>(SQL_SELECT_All, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Looks up one row by UUID after passing it through ConvertToLower.UUID. FirstOrDefault
        /// returns the first of several matches. It returns null both when nothing matches and when
        /// an error was logged.
        /// </summary>
        public DocumentoRelacionado findOne(string UUID)
        {
            DocumentoRelacionado resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The lowercasing here differs from delete, update and add, which bind
                        // their UUID unchanged.
                        resultado = connection.Query<DocumentoRelacionado>(SQL_SELECT_WHERE_UUID, new { UUID = ConvertToLower.UUID(UUID) }, transaction: transaction, buffered: true).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;

        }

        /// <summary>
        /// Rewrites every other column of the rows whose UUID equals instance.UUID. Properties left
        /// at their defaults on instance overwrite the stored values as well. UUID is only used in
        /// the WHERE clause, bound as given, and is never changed. True means at least one row
        /// changed; false means no match or a logged error.
        /// </summary>
        public bool update(DocumentoRelacionado instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper reads all 17 parameters from instance, so a partially filled
                        // entity still updates every column.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID, instance, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Releases the injected connection and tells the runtime no finalization is needed for
        /// this object. A second call does nothing, because the field is set to null on the first.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released, since the only resource held is a managed
        /// connection object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }

        /// <summary>
        /// Timeouts, SQL and any other exceptions are logged, and the method returns false. The UUID
        /// is matched as given, without lowercasing.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both conditions are applied together, so a row with the same UUID under
                        // another origin is left in place.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row of the given origin in one transaction. Timeouts, SQL exceptions and
        /// any other errors are caught and logged. Returns false both when nothing matched and
        /// after a caught error.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Each matching row of that origin is removed in this one statement, so
                        // either all of them go at commit or, on an error, none do.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Returns the rows that belong to the payment UUIDRelacion, matched against IdGuidPago,
        /// that also have the given document UUID and origin. Both ids are lowercased via
        /// ConvertToLower.UUID, while procedencia is passed unchanged. No match gives an empty
        /// list.
        /// </summary>
        public IEnumerable<DocumentoRelacionado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string  UUID, string procedencia)
        {
            IEnumerable<DocumentoRelacionado> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Anonymous object property names must equal the @names in
                        // SQL_SELECT_WHERE_UUIDRelacion, or Dapper cannot bind them.
                        resultado = connection.Query<DocumentoRelacionado>(SQL_SELECT_WHERE_UUIDRelacion, new { IdGuidPago = ConvertToLower.UUID(UUIDRelacion),
                                                                                                    UUID= ConvertToLower.UUID(UUID),         
                                                                                                    Procedencia = procedencia
                        }, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                // Logs the single-record message even though a list is returned.
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado; 
        }

        /// <summary>
        /// Lists every row whose Procedencia equals the argument exactly. No match gives an empty
        /// list; a logged error gives null.
        /// </summary>
        public IEnumerable<DocumentoRelacionado> findAllProcedencia(string procedencia)
        {
            IEnumerable<DocumentoRelacionado> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The origin is bound as a parameter, and all rows are read into a list
                        // before commit and connection disposal.
                        resultado = connection.Query<DocumentoRelacionado>(SQL_SELECT_WHERE_PROCEDENCIA, new {Procedencia = procedencia }, transaction: transaction, buffered: true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (System.Data.SqlClient.SqlException ex) { LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL)); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL)); }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Null only when a catch ran, because a successful query always assigns a list, even
            // an empty one.
            return resultado;
        }
    }
}
