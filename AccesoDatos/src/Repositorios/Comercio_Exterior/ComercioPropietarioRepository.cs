/*
 * Stores and reads rows of the comercioPropietarios table through Dapper: insert, lookup by UUID
 * or Procedencia, update, and several kinds of delete. Most methods open a fresh connection from
 * DBConnection.GetConnection using the stored configuration and database type, run one statement
 * inside a transaction and commit it. delete and update instead run on the connection passed to
 * the constructor. Each data method catches its exceptions, logs them and returns a default result
 * (0, false or null), so failures never reach the caller as exceptions.
 */
#region Using
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
#endregion


namespace AccesoDatos.src.Repositorios.Comercio_Exterior
{
    /// <summary>
    /// Each public method is self-contained, and no call order is required. The only shared state
    /// is the injected connection, the configuration and the database type set by the constructor.
    /// </summary>
    public class ComercioPropietarioRepository:IPropietarioRepository
    {
        #region query
        /// <summary>
        /// Dapper maps the selected columns onto ComercioPropietarios properties by name, so a
        /// column with no matching property is ignored.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From comercioPropietarios";

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM comercioPropietarios WHERE UUID = @UUID";

        /// <summary>
        /// Used only by findAllProcedencia. It returns every row sharing the origin value, which
        /// may be none.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM comercioPropietarios WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM comercioPropietarios  WHERE UUID = @UUID";

        /// <summary>
        /// Removes every row with the given Procedencia, whatever its UUID. A call can therefore
        /// delete many rows at once.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM comercioPropietarios WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// Has no WHERE clause, so deleteAll empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM comercioPropietarios";

        private static string SQL_DELETE_WHERE = "DELETE FROM comercioPropietarios WHERE UUID = @UUID ";

        /// <summary>
        /// Both conditions must match. A UUID that exists under a different Procedencia deletes
        /// nothing.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM comercioPropietarios WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Dapper fills the VALUES parameters from same-named properties of the
        /// ComercioPropietarios passed to add or addAsync.
        /// </summary>
        private static string SQL_INSERT =
            "INSERT INTO comercioPropietarios (idGuidComercioPropietario,numeroRegIdTrib,residenciaFiscal,idGuidComercioExterior,UUID,Procedencia)values(@IdGuidcomercioPropietario,@numeroRegIdTrib,@residenciaFiscal,@idGuidComercioExterior,@UUID,@Procedencia); ";

        /// <summary>
        /// Matches on UUID and overwrites every other listed column with the instance's values.
        /// Properties left unset on the instance are written as their current values, including
        /// null.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE comercioPropietarios SET idGuidComercioPropietario = @idGuidComercioPropietario,  numeroRegIdTrib = @numeroRegIdTrib,  residenciaFiscal = @residenciaFiscal,  idGuidComercioExterior = @idGuidComercioExterior,  Procedencia = @Procedencia WHERE  UUID = @UUID";

        #endregion


        #region Valor de la Operacion Actual
        /// <summary>
        /// Table name reused as the operation label in every log message this class writes.
        /// </summary>
        private static string OPERACION_ACTUAL = "comercioPropietarios";

        #endregion


        #region Conexion
        /// <summary>
        /// Injected connection, used directly only by delete and update. Every method except
        /// findAllProcedencia closes it in its finally block.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Read on every call that builds its own connection; GetConnection receives it together
        /// with _TypeDB.
        /// </summary>
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        
        /// <summary>
        /// The SqlServer default is always replaced in the constructor by the value parsed from the
        /// configuration.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = TypeDB.SqlServer;

        public ComercioPropietarioRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            // Only the connection is null-checked.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // configuracion is dereferenced here, so a null configuracion fails with a
            // NullReferenceException instead of a clear argument error.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion

        #region Implementacion IAdd  

        /// <summary>
        /// Returns the affected-row count reported by Dapper, normally 1 for this single-row
        /// insert. It returns 0 when an exception was caught and logged.
        /// </summary>
        public Int32 add(ComercioPropietarios value)
        {
            Int32 resultado = 0;

            try
            {

                // The using block disposes this local connection even when Execute throws.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the transaction undoes
                    // the uncommitted insert.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Logged only when the insert and commit both succeeded, because any exception
                // jumps straight to a catch.
                Common.Loggin.LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                // Catch order matters: the TimeoutException and SqlClient SqlException handlers
                // must come before the general Exception handler. Errors from other providers
                // selected by _TypeDB fall through to the general handler.
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected _Connection, not the local connection, which the using block
                // has already disposed.
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }

            // Stays 0 after any caught exception, so callers cannot tell a failure apart from an
            // insert that affected no rows.
            return resultado;
        }
        #endregion

        #region Implementacion IAdd Async  

        /// <summary>
        /// Asynchronously adds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        public async Task<Int32> addAsync(ComercioPropietarios value)
        {
            // Same flow as add, except that opening the connection and executing the insert are
            // awaited.
            Int32 resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    // BeginTransaction and Commit stay synchronous; only the open and the execute
                    // are awaited.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }

            return resultado;
        }

        #endregion

        #region Implementacion Delete 
        /// <summary>
        /// The key is bound as given, without the ConvertToLower.UUID step that findOne applies.
        /// </summary>
        public Boolean delete(String UUIDs)
        {
            Int32 resultado = 0;
            try
            {
                // No explicit Open or transaction: Dapper opens the injected connection if it is
                // closed and runs the delete as a single statement.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            // Returns true when at least one row was deleted. Both a missing UUID and a logged
            // error give false.
            return resultado >= 1;
        }
        #endregion

        #region Implementacion DeleteAll
        /// <summary>
        /// Returns true when the table held at least one row. On an already empty table the delete
        /// succeeds but the method returns false.
        /// </summary>
        public Boolean deleteAll()
        {
            Int32 resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Passes null parameters because the statement has no placeholders.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;
        }
        #endregion

        #region Implementacion deleteWhereProcedencia
        /// <summary>
        /// Because the statement can match several rows, the resulting count can exceed 1. For
        /// example, three rows with the same Procedencia give 3 and the method returns true.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            Int32 resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The anonymous property name Procedencia must match the @Procedencia
                        // placeholder for Dapper to bind it.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;
        }

        #endregion

        #region Implementacion deleteWhereUUIDAndprocedencia
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            Int32 resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Deletes at most the rows carrying both values. A UUID under another
                        // origin leaves the count at 0, so the method returns false.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;
        }

        #endregion

        #region Implementacion Dispose
        /// <summary>
        /// Calls the protected overload with true and suppresses finalization; the class declares
        /// no finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops the reference to the injected connection without closing or disposing it.
        /// Ownership of that connection stays with whoever created it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._Connection != null)
                {
                    this._Connection = null; // release connection reference
                }
            }
        }
        #endregion

        #region Implementacion de la clase FindAll
        /// <summary>
        /// Finds all.
        /// </summary>
        public IEnumerable<ComercioPropietarios> findAll()
        {
            // Stays null when an exception is logged, while a successful query on an empty table
            // yields an empty list. Callers must handle both cases.
            IEnumerable<ComercioPropietarios> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows before the connection is disposed at the
                        // end of the using block. The remaining arguments are buffered true with
                        // no command timeout or command type.
                        resultado = connection.Query<ComercioPropietarios>(SQL_SELECT_All, null, transaction, true, null, null).ToList();
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }

            return resultado;
        }

        #endregion

        #region Implementacion FindOne
        /// <summary>
        /// Returns the first row matching the UUID, or null when none matches or an error was
        /// logged.
        /// </summary>
        public ComercioPropietarios findOne(String UUIDs)
        {
            ComercioPropietarios resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID passes through ConvertToLower.UUID before binding.
                        // FirstOrDefault takes only the first row if several share the UUID.
                        resultado = connection.Query<ComercioPropietarios>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction, true, null, null).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                // Unlike the other methods, this passes the operation label to the close message
                // instead of null.
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        #endregion

        #region Implementacion Update
        /// <summary>
        /// Uses the instance's UUID as the key, so changing UUID on the object targets a different
        /// row rather than renaming the existing one.
        /// </summary>
        public Boolean update(ComercioPropietarios instance)
        {
            Int32 resultado = 0;

            try
            {
                // Runs on the injected connection without a transaction, the same way delete does.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                Common.Loggin.LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException tex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // Returns true if the UUID matched at least one row. A nonexistent UUID or a logged
            // error gives false.
            return resultado >= 1;
        }


        #endregion

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ComercioPropietarios> findAllProcedencia(string procedencia)
        {
            // Stays null on error, while no matching rows give an empty list.
            IEnumerable<ComercioPropietarios> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Runs without a transaction and, unlike the other methods, writes no debug
                    // log on success.
                    resultado = connection.Query<ComercioPropietarios>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                // The only handler in this method, so timeouts and SQL errors are logged through
                // the general exception message, and there is no finally block touching
                // _Connection.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }
    }
}
