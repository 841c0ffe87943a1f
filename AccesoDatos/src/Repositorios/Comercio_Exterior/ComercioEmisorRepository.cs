/*
 * Stores and reads rows of the comercioEmisores table through Dapper, with one method for each
 * create, read, update and delete operation, plus deletes and a query filtered by Procedencia.
 * Most methods get a fresh connection from DBConnection.GetConnection, using the configuration and
 * database type fixed in the constructor. They run one statement inside a transaction, commit it,
 * and let the using blocks dispose the transaction and connection. update and delete instead run
 * directly on the connection passed to the constructor. Every method catches its own errors, logs
 * them tagged with OPERACION_ACTUAL, and returns 0, false or null rather than throwing, so a
 * caller sees a failure only as that default value.
 */
using System;
using System.Data;
using Common.src.Contratos.CRUD;
using AccesoDatos.src.Contratos.Comercio_Exterior;
using System.Threading.Tasks;
using System.Data.Common;
using Common.DataBases;
using Dapper;
using Common.src.Entidades.Comercio_Exterior;
using Common.Loggin;
using System.Collections.Generic;
using System.Linq;
using AccesoDatos.Utilerias;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using System.Data.SqlClient;
using Common.Enum;

namespace AccesoDatos.src.Repositorios.Comercio_Exterior
{
    /// <summary>
    /// Holds no per-call state: only the injected connection, the configuration and the parsed
    /// database type, all set by the constructor.
    /// </summary>
    public class ComercioEmisorRepository : IComercioEmisorRepository
    {
        /// <summary>
        /// Connection must not be null or ArgumentNullException is thrown. configuracion is read at
        /// once through configuracion.Server.GestorBd, so a null configuracion throws
        /// NullReferenceException here.
        /// </summary>
        public ComercioEmisorRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // The database type is parsed once and reused for every connection the methods create
            // later.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Used for statements only by update and delete, but closed in the finally block of every
        /// method except findAllProcedencia. Dispose sets it to null.
        /// </summary>
        IDbConnection _Connection;
        Configuracion _configuracion;
        /// <summary>
        /// The constructor always replaces this Sqlite default.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        #region Create
        /// <summary>
        /// Returns the row count reported by Execute, normally 1 for a single insert, or 0 when an
        /// exception was caught and logged.
        /// </summary>
        public int add(ComercioEmisores value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the uncommitted
                    // transaction rolls the insert back.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper binds the public properties of value to the @ names in
                        // SQL_INSERT.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }catch(TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }catch(SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }catch(Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the one created above, which the using block
                // has already disposed. It runs after success and after a logged failure alike.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }

        /// <summary>
        /// Follows the same steps as add, but opens and executes asynchronously. BeginTransaction
        /// and Commit remain synchronous calls.
        /// </summary>
        public async Task<int> addAsync(ComercioEmisores value)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }
        #endregion

        #region Read
        /// <summary>
        /// Returns every row, an empty list when the table is empty, or null when an error was
        /// logged.
        /// </summary>
        public IEnumerable<ComercioEmisores> findAll()
        {
            IEnumerable<ComercioEmisores> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows before the connection is disposed, so the caller
                        // can still enumerate the result after this method returns.
                        resultado = connection.Query<ComercioEmisores>(SQL_SELECT_All, null, transaction).ToList();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }

        /// <summary>
        /// Returns the first row whose UUID matches, or null. Null is also returned after a logged
        /// error, so the caller cannot tell "not found" from "failed".
        /// </summary>
        public ComercioEmisores findOne(string UUIDs)
        {
            ComercioEmisores resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID passes through ConvertToLower.UUID before matching, so it only
                        // finds rows whose stored UUID has the form that call produces.
                        resultado = connection.Query<ComercioEmisores>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }
        #endregion

        #region Update
        /// <summary>
        /// Runs on the injected connection with no transaction; Dapper opens a closed connection
        /// for the call and closes it afterwards. The row is chosen by instance.UUID, and the UUID
        /// column itself is never rewritten.
        /// </summary>
        public bool update(ComercioEmisores instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // For example, if no row has that UUID, Execute returns 0 and the method returns
            // false, the same result as a logged error.
            return resultado >= 1;
        }
        #endregion

        #region Delete
        /// <summary>
        /// The UUID is passed exactly as given, without the ConvertToLower.UUID step that findOne
        /// applies, so a differently cased value may match no row.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;
        }
        /// <summary>
        /// Removes every row in one transaction. On an already empty table Execute returns 0, so
        /// the result is false even though nothing failed.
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;
        }
        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Every row with this Procedencia is removed in one transaction. A
                        // rollback on error means either all of them go or none do.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false. Rows are
        /// removed only when both UUID and Procedencia match.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both parameters are bound by name: UUID from instance and Procedencia
                        // from procedencia.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;
        }
        #endregion

        #region Dispose()
        /// <summary>
        /// Standard dispose pattern: releases managed references, then stops finalization of this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) con la mayoría del codigo de limpieza.
        protected virtual void Dispose(bool disposing)
        {
            // Only drops the reference to the injected connection; it is neither closed nor
            // disposed here. After Dispose, any method that reaches _Connection.Close() throws
            // NullReferenceException from its finally block, outside the catch blocks.
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection = null;
                }
            }
        }
        #endregion

        #region querys SQL

        #region Select 
        /// <summary>
        /// The SQL texts are static, so all instances share them.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From comercioEmisores";

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM comercioEmisores WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM comercioEmisores WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM comercioEmisores  WHERE UUID = @UUID";
        #endregion

        #region DELETE
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM comercioEmisores WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// Has no WHERE clause, so it clears the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM comercioEmisores";

        private static string SQL_DELETE_WHERE = "DELETE FROM comercioEmisores WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM comercioEmisores WHERE UUID = @UUID AND Procedencia = @Procedencia ";


        #endregion

        #region INSERT & UPDATE
        /// <summary>
        /// The column list and the values list must stay in the same order. Each @ name must match
        /// a property of ComercioEmisores for Dapper to supply its value.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO comercioEmisores (idGuidComercioEmisor,curp,calle,numeroExterior,numeroInterior,colonia,localidad,referencia,municipio,estado,pais,codigoPostal,idGuidComercioExterior,UUID,Procedencia)values(@IdGuidcomercioEmisor,@curp,@calle,@numeroExterior,@numeroInterior,@colonia,@localidad,@referencia,@municipio,@estado,@pais,@codigoPostal,@idGuidComercioExterior,@UUID,@Procedencia); ";


        /// <summary>
        /// UUID appears only in the WHERE clause, so an update can change every other column but
        /// never the key it was found by.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE comercioEmisores SET idGuidComercioEmisor = @IdGuidComercioEmisor,  curp = @curp,  calle = @calle,  numeroExterior = @numeroExterior,  numeroInterior = @numeroInterior,  colonia = @colonia,  localidad = @localidad,  referencia = @referencia,  municipio = @municipio,  estado = @estado,  pais = @pais,  codigoPostal = @codigoPostal,  idGuidComercioExterior = @idGuidComercioExterior,  Procedencia = @Procedencia WHERE  UUID = @UUID";
        #endregion

        /// <summary>
        /// Passed as the operation tag in every log message, success or error, so log lines
        /// identify this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "comercioEmisores";

        #endregion

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ComercioEmisores> findAllProcedencia(string procedencia)
        {
            // Unlike the other methods, this one uses no transaction, writes no debug log, has a
            // single catch for every exception and does not touch the injected connection.
            IEnumerable<ComercioEmisores> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // ToList reads all matching rows before the using block disposes the
                    // connection. An unknown Procedencia yields an empty list, not null.
                    resultado = connection.Query<ComercioEmisores>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }
    }
}
