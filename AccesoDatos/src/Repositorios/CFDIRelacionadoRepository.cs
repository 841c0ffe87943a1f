/*
 * A data-access repository for the CFDIRelacionado table, running its inserts, deletes, updates
 * and lookups by UUID, Procedencia and IdGuidRelacionados through Dapper. Most methods open a
 * fresh connection from DBConnection.GetConnection, built from the stored Configuracion and the
 * TypeDB parsed from it, and run one statement inside a transaction that is committed right away.
 * delete and update instead use the connection injected in the constructor, with no transaction.
 * Every public method catches timeout and SqlClient exceptions, and most also catch any Exception,
 * then logs them and returns 0, false or null. No exception reaches the caller in those cases, so
 * failure and "nothing matched" look alike.
 */
using AccesoDatos.Contratos;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.Loggin;
using Common.src.Entidades;
using Common.DataBases;
using Common.Enum;
using Common.src.Utilerias;
using AccesoDatos.Utilerias;
using Common.src.Model.Configuraciones;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios
{
    public class CFDIRelacionadoRepository : ICFDIRelacionadoRepository
    {
        /// <summary>
        /// Label passed to every Messages call, so each log line names this table's operations.
        /// </summary>
        private static string OPERACION_ACTUAL = "CFDIRelacionado";
        private static string SQL_SELECT_All = "SELECT * From CFDIRelacionado";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CFDIRelacionado WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CFDIRelacionado WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Requires all three values to match; the IdGuidRelacionados and UUID arguments are
        /// lowercased by the caller method before binding.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM CFDIRelacionado  WHERE IdGuidRelacionados = @IdGuidRelacionados  and  UUID = @UUID  and  Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CFDIRelacionado  WHERE UUID = @UUID ";
        private static string SQL_DELETE_All = "DELETE FROM CFDIRelacionado";
        private static string SQL_DELETE_WHERE = "DELETE FROM CFDIRelacionado WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM CFDIRelacionado WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CFDIRelacionado WHERE  Procedencia = @Procedencia ";
        private static string SQL_INSERT = "INSERT INTO CFDIRelacionado (UUIDRelacionado,Procedencia,IdGuidRelacionados,UUID) VALUES (@UUIDRelacionado,@Procedencia,@IdGuidRelacionados,@UUID); ";
        /// <summary>
        /// Matches on UUID alone, so every row with that UUID gets the same UUIDRelacionado and
        /// IdGuidRelacionados; Procedencia is left as it is.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CFDIRelacionado SET UUIDRelacionado = @UUIDRelacionado, IdGuidRelacionados = @IdGuidRelacionados  WHERE  UUID = @UUID";
        /// <summary>
        /// Injected connection used directly by delete and update, closed in every method's finally
        /// block and disposed by Dispose.
        /// </summary>
        private IDbConnection _Connection;

        private Configuracion _configuracion;
        /// <summary>
        /// The SqlServer default is replaced in the constructor by the value parsed from
        /// configuracion.Server.GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer; //Gestor de bd;

        /// <summary>
        /// A null Connection throws ArgumentNullException before anything is stored; a null
        /// configuracion fails later, when Server is read on the last line.
        /// </summary>
        public CFDIRelacionadoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            this._Connection = Connection;
            this._configuracion = configuracion;
            // The parsed gestor is kept so that each method can request a matching fresh
            // connection from DBConnection.GetConnection.
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd); //Gestor de bd
        }

        /// <summary>
        /// Returns the row count reported by Execute, normally 1 for a single insert, or 0 when any
        /// exception was caught and logged; a null value throws before the try and is not caught.
        /// </summary>
        public int add(CFDIRelacionado value)
        {
            int resultado = 0;

            if (value == null) throw new ArgumentNullException("value");
            try
            {
                // The using blocks dispose the transaction and then the fresh connection, so that
                // connection is released even when Execute throws.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the transaction discards
                    // the insert, so the row is either fully written or absent.
                    using (var tran = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction: tran);
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                // Catch order matters: TimeoutException and SqlException must come before the
                // general Exception handler, or they would never be reached.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Only exceptions from the System.Data.SqlClient provider match here; errors from
                // other database providers fall through to the general handler below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                // This closes the injected connection, not the fresh one used above, which its
                // using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return resultado;
        }


        /// <summary>
        /// Async form of add with the same result rules, 0 on a caught failure, but without the
        /// null check, so a null value goes straight to ExecuteAsync.
        /// </summary>
        public async Task<int> addAsync(CFDIRelacionado value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Only the open and the execute are awaited; BeginTransaction and Commit run
                    // synchronously on the same connection.
                    await connection.OpenAsync();
                    using (var tran = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction: tran);
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return resultado;


        }
        /// <summary>
        /// Deletes every row in one committed transaction; returns true when at least one row was
        /// removed, so an already empty table gives false, the same as a failure.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var tran = connection.BeginTransaction()) {
                        // Null is passed as the parameter object because the statement has no
                        // placeholders.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction: tran);
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return resultado >= 1 ? true : false;
        }

        /// <summary>
        /// Removes all rows whose UUID equals the argument, using the injected connection with no
        /// transaction; Dapper opens it if it is closed.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                // The UUID is bound exactly as given, without the ConvertToLower.UUID step the
                // find methods apply, so case must match what is stored.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                // Only timeout and SqlClient exceptions are caught here, so any other exception
                // propagates to the caller after the finally block runs.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            // Three rows deleted gives 3 >= 1, so true; no matching row gives 0, so false.
            return resultado >= 1 ? true : false;
        }

        /// <summary>
        /// Returns every row as a list, an empty list for an empty table, or null when an exception
        /// was caught.
        /// </summary>
        public IEnumerable<CFDIRelacionado> findAll()
        {
            IEnumerable<CFDIRelacionado> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var tran = connection.BeginTransaction())
                    {
                        // The buffered Query plus AsList reads all rows before Commit, so the
                        // result does not depend on the connection that is disposed afterwards.
                        resultado = connection.Query<CFDIRelacionado>(SQL_SELECT_All, null, tran, true).AsList();
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return resultado;
        }

        /// <summary>
        /// Looks up rows where IdGuidRelacionados, UUID and Procedencia all match; returns a
        /// possibly empty list, or null after a caught timeout or SqlException, while other
        /// exceptions propagate.
        /// </summary>
        public IEnumerable<CFDIRelacionado> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<CFDIRelacionado> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var tran = connection.BeginTransaction()) {
                        // The UUIDRelacion argument is bound to the IdGuidRelacionados parameter;
                        // both it and UUID go through ConvertToLower.UUID, but procedencia is
                        // bound as given.
                        resultado =  connection.Query<CFDIRelacionado>(SQL_SELECT_WHERE_UUIDRelacion,
                        new { IdGuidRelacionados = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia }, tran, true).AsList();
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado;

        }

        /// <summary>
        /// Returns all rows whose UUID matches the lowercased argument, as a list; null after a
        /// caught timeout or SqlException, while other exceptions propagate.
        /// </summary>
        public IEnumerable<CFDIRelacionado> findByUUIDAndProcedencia(string UUID, string procedencia)
        {
            IEnumerable<CFDIRelacionado> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var tran = connection.BeginTransaction()) {
                        // The query filters only on UUID, and procedencia is not part of the
                        // parameter object.
                        resultado = connection.Query<CFDIRelacionado>(SQL_SELECT_WHERE_UUID, new { UUID = ConvertToLower.UUID(UUID) }, tran, true).AsList();
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado;


        }

        /// <summary>
        /// Returns the first row whose UUID matches the lowercased argument, or null when no row
        /// matches or an exception was caught.
        /// </summary>
        public CFDIRelacionado findOne(string UUID)
        {

            CFDIRelacionado resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var tran = connection.BeginTransaction()) {
                        // When several rows share the UUID, FirstOrDefault keeps only the first
                        // one the database returns.
                        resultado = connection.Query<CFDIRelacionado>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUID) }, tran, true).AsList().FirstOrDefault();
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogError(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return resultado;

        }

        /// <summary>
        /// Writes UUIDRelacionado and IdGuidRelacionados from the instance into every row whose
        /// UUID equals instance.UUID, using the injected connection and no transaction.
        /// </summary>
        public bool update(CFDIRelacionado instance)
        {
            int resultado = 0;
            try
            {
                // The instance is bound as given; no lowercasing is applied to its UUID here.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
            }

            // True when at least one row was updated; for example, two rows sharing the UUID give
            // 2 and so true, while no match or a caught exception gives false.
            return resultado >= 1 ? true : false;
        }

        /// <summary>
        /// Deletes the rows matching both the UUID and the Procedencia inside one committed
        /// transaction, returning true when one or more rows were removed.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
              
                    connection.Open();
                    using (var tran = connection.BeginTransaction()) 
                    {
                        // Both values are bound exactly as passed, so a UUID whose case differs
                        // from the stored value does not match.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new
                        {
                            UUID = uuid,
                            Procedencia = procedencia
                        }, transaction: tran);
                        tran.Commit();
                    
                }
                }
                

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado >= 1 ? true : false;

        }

        /// <summary>
        /// Standard dispose pattern: releases the injected connection and tells the garbage
        /// collector that no finalization is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the injected connection is released; setting it to null makes a second Dispose call
        /// do nothing.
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
        /// Removes every row with the given Procedencia in one committed transaction; returns false
        /// when none matched or an exception was caught and logged.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var tran = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction: tran);
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }
            return resultado >= 1 ? true : false;

        }

        /// <summary>
        /// Returns all rows with the given Procedencia as a list, an empty list when none match, or
        /// null after any caught exception.
        /// </summary>
        public IEnumerable<CFDIRelacionado> findAllProcedencia(string procedencia)
        {
            IEnumerable<CFDIRelacionado> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var tran = connection.BeginTransaction()) {
                        // Procedencia is compared as given, with no case conversion, unlike the
                        // UUID lookups.
                        resultado = connection.Query<CFDIRelacionado>(SQL_SELECT_WHERE_PROCEDENCIA,
                        new { Procedencia = procedencia }, tran, true).AsList();
                        tran.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), Common.src.Enum.TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), Common.src.Enum.TipoLog.LOG_INFO);
            }

            return resultado;



        }
    }
}
