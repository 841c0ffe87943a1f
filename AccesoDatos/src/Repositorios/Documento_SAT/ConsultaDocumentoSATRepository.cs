/*
 * Reads and writes rows of the ConsultaDocumentoSAT table through Dapper, using a fresh database
 * connection for each call. Each method gets that connection from DBConnection.GetConnection,
 * using the stored configuration and the database type parsed in the constructor, and opens it.
 * Except for findOne, each then runs its SQL inside a transaction that it commits straight after.
 * Errors thrown inside the try blocks are logged through LoggerService rather than rethrown, so
 * the caller gets 0, false or null instead of an exception. Deletes report success as at least one
 * affected row, and the where-methods append caller text to the base SELECT.
 */
using AccesoDatos.src.Contratos.Documento_SAT;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.Documento_SAT;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Documento_SAT
{
    public class ConsultaDocumentoSATRepository : IConsultaDocumentoSATRepository
    {
        /// <summary>
        /// Injected connection; the working connections come from DBConnection.GetConnection, and
        /// this field is only touched by the Close calls in the finally blocks of findAll,
        /// findAllAsync and findWHereAsync.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer, but the constructor replaces it with the value parsed from
        /// configuracion.Server.GestorBd; it is passed to GetConnection on every call.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// configuracion must be non-null and have a Server section, since GestorBd is read here;
        /// the same object is kept to build every later connection.
        /// </summary>
        public ConsultaDocumentoSATRepository(IDbConnection Connection, Configuracion configuracion)
        {
            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region Constantes

        /// <summary>
        /// Table name used in every statement below and also passed as the operation label in each
        /// log message.
        /// </summary>
        private static string OPERACION_ACTUAL = "ConsultaDocumentoSAT";
        private static string SQL_SELECT_All = $"SELECT * From {OPERACION_ACTUAL}";
        /// <summary>
        /// Filters on IdConsulta, the key that findOne and delete receive as their string argument.
        /// </summary>
        private static string SQL_SELECT_WHERE_RFC = $"SELECT * FROM {OPERACION_ACTUAL} WHERE IdConsulta = @IdConsulta";
        private static string SQL_DELETE_All = $"DELETE FROM {OPERACION_ACTUAL}";
        /// <summary>
        /// Same filter as SQL_DELETE_All_OC: both remove every row whose TipoDocumento equals the
        /// bound parameter, apart from a trailing space in the text.
        /// </summary>
        private static string SQL_DELETE_All_CSF = $"DELETE FROM {OPERACION_ACTUAL} WHERE TipoDocumento = @TipoDocumento ";
        private static string SQL_DELETE_All_OC = $"DELETE FROM {OPERACION_ACTUAL} WHERE TipoDocumento = @TipoDocumento";
        private static string SQL_DELETE_WHERE = $"DELETE FROM {OPERACION_ACTUAL} WHERE IdConsulta = @IdConsulta";

        private static string SQL_INSERT = $@"INSERT INTO {OPERACION_ACTUAL} (RFC,FechaSolicitud,Estatus,TipoDocumento,Archivo,Carpeta,Path)VALUES (@RFC,@FechaSolicitud,@Estatus,@TipoDocumento,@Archivo,@Carpeta,@Path); ";

        #endregion Constantes

        /// <summary>
        /// Returns Dapper's affected-row count, so one inserted row gives 1; any logged error
        /// leaves it at 0, which callers must read as failure.
        /// </summary>
        public int add(ConsultaDocumentoSAT value)
        {
            var resultado = 0;
            try
            {
                // One new connection per call, built from the configuration and database type and
                // disposed when the using block ends, even when an exception is thrown.
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    // If Execute throws, Commit is skipped and the transaction is disposed
                    // uncommitted, so the insert does not persist.
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        resultado = Connection.Execute(SQL_INSERT, value, Transaction);
                        Transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                // The TimeoutException and SqlException handlers must stay ahead of the general
                // Exception handler; C# rejects a specific catch placed after a more general one.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                // Runs on success and failure alike and only logs; the using block above has
                // already disposed the connection by this point.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado;
        }

        /// <summary>
        /// Deletes the row whose IdConsulta equals instance and reports whether any row was
        /// removed.
        /// </summary>
        public bool delete(string instance)
        {
            var resultado = 0;
            try
            {
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        resultado = Connection.Execute(SQL_DELETE_WHERE, new { IdConsulta = instance }, Transaction);
                        Transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // resultado stays 0 when an exception skipped Execute, so an unknown id and a logged
            // failure both return false.
            return resultado >= 1;

        }

        /// <summary>
        /// Empties the whole table in one transaction; an already empty table deletes 0 rows and so
        /// returns false, exactly like a failure.
        /// </summary>
        public bool deleteAll()
        {
            var resultado = 0;
            try
            {
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        resultado = Connection.Execute(SQL_DELETE_All, null, Transaction);
                        Transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Returns null, not an empty list, when an error was logged, so callers must check for
        /// null before enumerating.
        /// </summary>
        public IEnumerable<ConsultaDocumentoSAT> findAll()
        {
            IEnumerable<ConsultaDocumentoSAT> lista = null;
            try
            {
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        // ToList reads all rows while the connection is still open, before the
                        // using block disposes it.
                        lista = Connection.Query<ConsultaDocumentoSAT>(SQL_SELECT_All, null, Transaction).ToList();
                        Transaction.Commit();
                    }
                }
                // Reached only when the query and the commit both succeeded; on error the catch
                // blocks log instead.
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// The document with this IdConsulta, or null when none matches or an error was logged.
        /// </summary>
        public ConsultaDocumentoSAT findOne(string value)
        {
            ConsultaDocumentoSAT documento = null;
            try
            {
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    // No transaction is used here; when several rows share the IdConsulta,
                    // FirstOrDefault keeps only the first one returned.
                    documento = Connection.Query<ConsultaDocumentoSAT>(SQL_SELECT_WHERE_RFC, new { IdConsulta = value }).FirstOrDefault();
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                // Only the general handler exists here, so timeouts and SqlClient errors get the
                // generic message instead of the specific ones the other methods log.
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return documento;
        }

        /// <summary>
        /// Asynchronous counterpart of findAll: same query, same null result when an error is
        /// logged.
        /// </summary>
        public async Task<IEnumerable<ConsultaDocumentoSAT>> findAllAsync()
        {
            IEnumerable<ConsultaDocumentoSAT> lista = null;
            try
            {
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await Connection.OpenAsync();
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        // Dapper's QueryAsync buffers rows by default, so the sequence is complete
                        // before the connection is disposed.
                        lista = await Connection.QueryAsync<ConsultaDocumentoSAT>(SQL_SELECT_All, null, Transaction);
                        Transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// whereConditions is appended verbatim to the base SELECT, so it must bring its own
        /// leading space and keyword: " WHERE Estatus = 1" gives "SELECT * From
        /// ConsultaDocumentoSAT WHERE Estatus = 1", while an empty string returns every row.
        /// </summary>
        public IEnumerable<ConsultaDocumentoSAT> findWHere(string whereConditions)
        {
            IEnumerable<ConsultaDocumentoSAT> lista = null;
            try
            {
                var sql = SQL_SELECT_All + whereConditions;
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        // Dapper's Query buffers by default, so the rows are read before the
                        // connection closes even without ToList.
                        lista = Connection.Query<ConsultaDocumentoSAT>(sql, null, Transaction);
                        Transaction.Commit();
                    }
                }
                // Logs with the same message helper as add, so these entries are not distinguished
                // from inserts in the log.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// A null argument concatenates as an empty string, leaving the unfiltered SELECT, so
        /// calling with no argument returns all rows.
        /// </summary>
        public async Task<IEnumerable<ConsultaDocumentoSAT>> findWHereAsync(string wshereConditions = null)
        {
            IEnumerable<ConsultaDocumentoSAT> lista = null;
            try
            {
                var sql = SQL_SELECT_All + wshereConditions;
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await Connection.OpenAsync();
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        // The connection is opened asynchronously, but the query itself runs
                        // synchronously, so the calling thread waits while the rows are read.
                        lista = Connection.Query<ConsultaDocumentoSAT>(sql, null, Transaction);
                        Transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return lista;
        }

        /// <summary>
        /// Removes every row of the given TipoDocumento in one transaction; it returns true only if
        /// at least one row was deleted.
        /// </summary>
        public bool deleteAllCSF(string tipoDocumento)
        {
            var resultado = 0;
            try
            {
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        resultado = Connection.Execute(SQL_DELETE_All_CSF, new { TipoDocumento = tipoDocumento }, Transaction);
                        Transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            return resultado >= 1;
        }
        /// <summary>
        /// Same TipoDocumento-filtered delete as deleteAllCSF, run through SQL_DELETE_All_OC; which
        /// document type is cleared depends only on the argument passed.
        /// </summary>
        public bool deleteAllOC(string tipoDocumento)
        {
            var resultado = 0;
            try
            {
                using (DbConnection Connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    Connection.Open();
                    using (DbTransaction Transaction = Connection.BeginTransaction())
                    {
                        // The anonymous object's TipoDocumento property supplies @TipoDocumento,
                        // so the value is sent as a parameter, not spliced into the SQL text.
                        resultado = Connection.Execute(SQL_DELETE_All_OC, new { TipoDocumento = tipoDocumento }, Transaction);
                        Transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }
            // As with the other deletes, zero matching rows and a logged exception both return
            // false, so callers cannot tell them apart.
            return resultado >= 1;
        }
    }
}
