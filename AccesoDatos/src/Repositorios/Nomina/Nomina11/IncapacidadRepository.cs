/*
 * Stores and reads incapacity records in V11Incapacidades through Dapper, behind the
 * IIncapacidadRepository contract. Each record holds days, type, discount, the owning payroll
 * GUID, an origin and a UUID. Most operations build a fresh connection with
 * DBConnection.GetConnection from the stored configuration and database type, run one statement
 * inside a transaction and commit. delete, update and findOne instead run directly on the
 * connection given to the constructor. Database errors are caught and logged with OPERACION_ACTUAL
 * as the label, and the return value reports the failure as 0, false or null, so a false or 0 can
 * mean either no matching rows or a logged error.
 */
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina11
{
    /// <summary>
    /// Holds only the injected connection, the configuration and the database type, so no call
    /// depends on an earlier one and methods can be called in any order.
    /// </summary>
    public class IncapacidadRepository : IIncapacidadRepository
    {
        #region Propiedades
        /// <summary>
        /// Connection supplied by the caller, used directly by delete, update and findOne; Dapper
        /// opens it for a call when it is closed and closes it again afterwards.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Passed to DBConnection.GetConnection, so each transactional method builds its own
        /// connection from it rather than reusing _Connection.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer, but the constructor always replaces it with the value parsed from
        /// configuracion.Server.GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        //Empezamos con el nombre en Mayuscula de subreglas + SQl, con el nombre del procedimiento o sql 
        #region PreparedStatements

        #region Selects
        private static string OPERACION_ACTUAL = "V11Incapacidades";

        /// <summary>
        /// Returns every row with all columns; Dapper maps columns to Incapacidad properties by
        /// name, and a property with no matching column keeps its default value.
        /// </summary>
        private static string SQL_SELECT_All =
            "SELECT " +
            "* " +
            "FROM V11Incapacidades" ;

        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM V11Incapacidades WHERE UUID = @UUID";
        
        /// <summary>
        /// Selects all records that share one origin value; an unknown origin gives an empty
        /// result, not an error.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA =
            "SELECT * FROM V11Incapacidades WHERE Procedencia = @Procedencia";

        /// <summary>
        /// A row qualifies only when all three conditions hold, so the payroll GUID, the UUID and
        /// the origin must each match the bound values.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion =
          "SELECT * FROM V11Incapacidades " +
          "WHERE IdGuidNomina = @IdGuidNomina " +
          "and " +
          "UUID = @UUID " +
          "and " +
          "Procedencia = @Procedencia";

        #endregion

        #region Deletes

        /// <summary>
        /// Has no WHERE clause, so it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All =
            "DELETE " +
            "FROM V11Incapacidades ";

        /// <summary>
        /// Removes every record of one origin, whatever its UUID or payroll.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE " +
            "FROM V11Incapacidades " +
            "WHERE " +
            " Procedencia = @Procedencia ";
        /// <summary>
        /// Narrows the origin delete to one UUID; a row is removed only when both values match.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID =
            "DELETE " +
            "FROM V11Incapacidades " +
            "WHERE UUID = @UUID " +
            "AND " +
            "Procedencia = @Procedencia ";

        /// <summary>
        /// Removes by UUID alone, across every origin.
        /// </summary>
        private static string SQL_DELETE_WHERE =
            "DELETE " +
            "FROM V11Incapacidades " +
            "WHERE UUID = @UUID ";

        #endregion

        #region Inserts

        /// <summary>
        /// Dapper binds each @ name to the same-named property of the Incapacidad passed in, so the
        /// entity must expose these six properties; the caller supplies the UUID.
        /// </summary>
        private static string SQL_INSERT =
            "INSERT INTO V11Incapacidades (" +
            "DiasIncapacidad," +
            "TipoIncapacidad," +
            "Descuento," +
            "IdGuidNomina," +
            "Procedencia," +
            "UUID" +
            ") VALUES (" +
            "@DiasIncapacidad," +
            "@TipoIncapacidad," +
            "@Descuento," +
            "@IdGuidNomina," +
            "@Procedencia," +
            "@UUID" +
            "); ";
        #endregion

        #region Update

        /// <summary>
        /// Overwrites every column except UUID, which only selects the row; a record cannot change
        /// its UUID through this statement, and an unknown UUID updates nothing.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE V11Incapacidades " +
            "SET " +
             "DiasIncapacidad = @DiasIncapacidad, " +
             "TipoIncapacidad = @TipoIncapacidad, " +
             "Descuento = @Descuento, " +
             "IdGuidNomina = @IdGuidNomina, " +
             "Procedencia = @Procedencia " +
             "WHERE " +
             "UUID = @UUID";
        #endregion

        #endregion

        #endregion

        #region Constructores

        /// <summary>
        /// Rejects a null connection at once; configuracion is read immediately to obtain
        /// Server.GestorBd.
        /// </summary>
        public IncapacidadRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // Turns the GestorBd text into the database type that DBConnection.GetConnection uses
            // when it builds connections.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #endregion

        #region CRUD
        /// <summary>
        /// Inserts one record and returns the affected-row count from Dapper, which is 1 on success
        /// and stays 0 when an exception is caught and logged.
        /// </summary>
        public int add(Incapacidad value)
        {
            int resultado = 0;

            try
            {
                // The connection is built from the configuration, separate from the injected
                // _Connection, and is disposed when the using block ends.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped, and disposing the uncommitted
                    // transaction rolls it back, so no partial write remains.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The transaction must be passed because a command on a connection with an
                        // open transaction has to be enlisted in it.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the insert and the commit have both finished, because an
                // exception jumps straight to a catch block.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            
            catch (TimeoutException e)
            {
                // Timeouts and SqlClient errors get their own messages; any other exception,
                // including an error from a provider other than SQL Server, goes to the general
                // handler.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }

            return resultado;
        }

        /// <summary>
        /// Follows the same steps as add, but the open and the insert are awaited; BeginTransaction
        /// and Commit still run synchronously.
        /// </summary>
        public async Task<int> addAsync(Incapacidad value)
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
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }
            return resultado;
        }

        /// <summary>
        /// Deletes by UUID on the injected connection without a transaction; the result is false
        /// both when nothing matched and when an error was logged.
        /// </summary>
        public bool delete(String instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }
            // Removing several rows also counts as success, since the UUID is matched across all
            // origins; for example, 2 deleted rows give true.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row in one transaction; on a table that is already empty Execute returns
        /// 0, so the result is false even though nothing failed.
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
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every record of the given origin in one transaction and returns true when at
        /// least one row was deleted.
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
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }
            return resultado >= 1;
        }
        
        /// <summary>
        /// Removes one UUID within one origin; if the same UUID is stored under two origins, only
        /// the row whose Procedencia matches is deleted.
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
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                            new
                            {
                                UUID = instance,
                                Procedencia = procedencia
                            }
                            , transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Loads every record into a list; an empty table gives an empty list, while a caught error
        /// leaves the result null, so callers must check for null.
        /// </summary>
        public IEnumerable<Incapacidad> findAll()
        {
            IEnumerable<Incapacidad> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList materialises the rows before the transaction and the connection
                        // are disposed, so the returned list does not depend on them.
                        resultado = connection.Query<Incapacidad>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }
            return resultado;
        }

        /// <summary>
        /// Works like findAll filtered by origin; an unmatched origin yields an empty list and a
        /// caught error yields null.
        /// </summary>
        public IEnumerable<Incapacidad> findAllProcedencia(string procedencia)
        {
            IEnumerable<Incapacidad> resultado = null;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Incapacidad>(SQL_SELECT_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia
                        }, transaction).ToList();

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }
            return resultado;
        }
        
        /// <summary>
        /// Finds the rows of one UUID within one payroll (UUIDRelacion, bound as IdGuidNomina) and
        /// one origin; only timeouts and SqlException are caught, so any other exception reaches
        /// the caller after the finally block.
        /// </summary>
        public IEnumerable<Incapacidad> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<Incapacidad> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both GUID values pass through ConvertToLower.UUID before binding, while
                        // procedencia is sent as given.
                        resultado = connection.Query<Incapacidad>(SQL_SELECT_WHERE_UUIDRelacion,
                            new
                            {
                                IdGuidNomina = ConvertToLower.UUID(UUIDRelacion),
                                UUID = ConvertToLower.UUID(UUID),
                                Procedencia = procedencia,
                            }, transaction).ToList();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_CONSOLE);
            }
            return resultado;
        }
        
        /// <summary>
        /// Returns the first row whose UUID matches, or null both when none matches and when an
        /// error was logged.
        /// </summary>
        public Incapacidad findOne(String UUIDs)
        {
            Incapacidad resultado = null;
            try
            {
                // Runs with no transaction (null) and buffered results (true); FirstOrDefault
                // keeps only the first of several matching rows.
                resultado = _Connection.Query<Incapacidad>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, null, true).FirstOrDefault();
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            return resultado;
        }
        
        /// <summary>
        /// Rewrites the record identified by instance.UUID on the injected connection without a
        /// transaction; the result is false when the UUID is unknown or an error was logged.
        /// </summary>
        public bool update(Incapacidad instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_CONSOLE);
            }
            return resultado >= 1;
        }
        
        #endregion

    }
}
