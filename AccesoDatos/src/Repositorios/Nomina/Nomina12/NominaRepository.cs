/*
 * Stores and reads V12Nominas rows (payroll records keyed by UUID and Procedencia) through Dapper
 * with fixed SQL, plus one SqlKata query that joins related tables. Most methods open a fresh
 * connection from DBConnection.GetConnection, run one statement inside its own transaction and
 * commit it. delete, findOne and update instead use the connection passed to the constructor.
 * Every method that closes anything closes that injected connection in its finally block,
 * whichever connection did the work. Most errors are logged rather than thrown, so callers get 0,
 * false or null back and cannot tell a failure from an empty result.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    using Nomina = AccesoDatos.Entities.Nomina.Nomina12.Nomina;

    /// <summary>
    /// Implements INominaRepository over the V12Nominas table; each public method is
    /// self-contained, so no call order is required between them.
    /// </summary>
    public class NominaRepository : INominaRepository
    {
        /// <summary>
        /// Injected connection that delete, findOne and update run on, and that every finally block
        /// closes.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Configuration used both to build per-call connections and to choose the database engine.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as Sqlite but is always replaced in the constructor by the engine named in the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;


        /// <summary>
        /// Only Connection is checked for null; configuracion is dereferenced at once through
        /// Server.GestorBd, so a null configuracion throws NullReferenceException here.
        /// </summary>
        public NominaRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
            {
                throw new ArgumentNullException("A valid database connection is required Connection");
            }
            this._Connection = Connection;
            _configuracion = configuracion;
            // The parsed engine picks the connection type in DBConnection.GetConnection and the
            // SqlKata compiler in findAllProcedenciaFull.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);


        }

        /// <summary>
        /// Label passed to every log message so entries from this repository can be told apart.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12Nominas";
        /// <summary>
        /// Dapper maps the selected columns onto Nomina properties by name, so a column without a
        /// matching property is ignored.
        /// </summary>
        private static string SQL_SELECT_All =
            $"Select * From V12Nominas"
            ;


        /// <summary>
        /// Used by findOne, which keeps only the first row when several rows share a UUID under
        /// different Procedencia values.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM V12Nominas " +
            "WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA =
            "SELECT * FROM V12Nominas " +
            "WHERE Procedencia = @Procedencia";

        /// <summary>
        /// Both filters must match; the UUID argument is passed through ConvertToLower.UUID before
        /// binding.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDAndProcedencia =
            "SELECT * FROM V12Nominas " +
            " WHERE UUID = @UUID " +
            "AND Procedencia = @Procedencia";

        /// <summary>
        /// Removes every row regardless of Procedencia.
        /// </summary>
        private static string SQL_DELETE_All =
            "DELETE " +
            "FROM V12Nominas";

        private static string SQL_DELETE_WHERE =
            "DELETE " +
            "FROM V12Nominas " +
            "WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID =
            "DELETE " +
            "FROM V12Nominas " +
            "WHERE UUID = @UUID " +
            "AND Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE " +
            "FROM V12Nominas " +
            "WHERE  Procedencia = @Procedencia ";

        private static string SQL_INSERT =
            "INSERT INTO V12Nominas " +
            "(Version,TipoNomina,FechaPago,FechaInicialPago,FechaFinalPago,NumeroDiasPagados," +
            "TotalPercepciones,TotalDeducciones,TotalOtrosPagos,IdGuidComprobante,Procedencia, IdGuidNomina, UUID) " +
            "VALUES " +
            "(@Version,@TipoNomina,@FechaPago,@FechaInicialPago,@FechaFinalPago,@NumeroDiasPagados," +
            "@TotalPercepciones,@TotalDeducciones,@TotalOtrosPagos,@IdGuidComprobante,@Procedencia, @IdGuidNomina, @UUID);";

        /// <summary>
        /// The WHERE clause matches on UUID alone, so every row with that UUID is overwritten,
        /// including its Procedencia, even when several Procedencia values share it. UUID itself is
        /// never changed by this statement.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
          "UPDATE V12Nominas " +
          "SET " +
          "Version = @Version, " +
          "TipoNomina = @TipoNomina, " +
          " FechaPago = @FechaPago, " +
          " FechaInicialPago = @FechaInicialPago, " +
          " FechaFinalPago = @FechaFinalPago, " +
          " NumeroDiasPagados = @NumeroDiasPagados, " +
          " TotalPercepciones = @TotalPercepciones, " +
          " TotalDeducciones = @TotalDeducciones, " +
          " TotalOtrosPagos = @TotalOtrosPagos, " +
          " IdGuidComprobante = @IdGuidComprobante, " +
          " Procedencia = @Procedencia, " +
          " IdGuidNomina = @IdGuidNomina " +
          "WHERE " +
          " UUID = @UUID";

        /// <summary>
        /// Returns the number of rows inserted (1 on success) or 0 when any exception was caught
        /// and logged.
        /// </summary>
        public int add(Nomina value)
        {
            int resultado = 0;
            try
            {
                // A new connection per call, disposed by the using block, keeps the insert
                // independent of the state of _Connection.
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    // If Execute throws, the transaction is disposed without Commit, which rolls
                    // the insert back before the exception reaches the catch blocks.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado += connection.Execute(SQL_INSERT, value, transaction);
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
                // Closes the injected connection, not the one used above; that one was already
                // disposed by its using block.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;


        }

        /// <summary>
        /// Same steps as add but awaits the open and the insert; the Commit call stays synchronous.
        /// </summary>
        public async Task<int> addAsync(Nomina value)
        {

            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    // OpenAsync is used here, so the connection returned by
                    // DBConnection.GetConnection must be a DbConnection-derived type for this call
                    // to resolve.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado += await connection.ExecuteAsync(SQL_INSERT, value, transaction);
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }

        /// <summary>
        /// Deletes by UUID on the injected connection with no transaction, binding the UUID
        /// unchanged. Returns true when at least one row went away; for example, a UUID stored
        /// under two Procedencia values deletes 2 rows and returns true.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                // The injected connection must be closed on entry; opening an already open
                // connection throws InvalidOperationException, which is caught by the general
                // handler and yields false.
                this._Connection.Open();
                resultado = this._Connection.Execute(SQL_DELETE_WHERE,
                 new
                 {
                     UUID = instance,
                 }
                );
            }
            catch (TimeoutException)
            {
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            // false covers both "no row matched" and "an error was logged"; callers cannot
            // distinguish them.
            return resultado >= 1;

        }

        /// <summary>
        /// Returns true only when the table held at least one row; an already empty table gives
        /// false just like an error.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado += connection.Execute(SQL_DELETE_All, null, transaction);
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;

        }

        /// <summary>
        /// Deletes all rows with the given Procedencia. Timeout, SQL and any other errors are logged,
        /// and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {

            // Counts the rows removed; stays 0 when the Execute call throws, which makes the
            // method return false.
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Procedencia is bound as given, with no case change, so the match follows
                        // the database's own string comparison rules.
                        resultado += connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA,
                   new
                   {
                       Procedencia = procedencia
                   },
                   transaction
                  );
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;

        }

        /// <summary>
        /// Deletes only rows that match both UUID and Procedencia, so a UUID stored under another
        /// Procedencia is kept. The UUID is not lowercased. Any error is logged, and the method
        /// returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado += connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                       new
                       {
                           UUID = instance,
                           Procedencia = procedencia
                       },
                       transaction
                      );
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Returns a fully materialized list, empty when the table has no rows, and null only when
        /// an exception was caught.
        /// </summary>
        public IEnumerable<Nomina> findAll()
        {
            IEnumerable<Nomina> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList runs the reader to the end before Commit and disposal, so the
                        // returned sequence does not depend on the closed connection.
                        resultado = connection.Query<Nomina>(SQL_SELECT_All, null, transaction).ToList();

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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }

        /// <summary>
        /// Like findAll but filtered by Procedencia; null again signals a logged failure rather
        /// than no matches.
        /// </summary>
        public IEnumerable<Nomina> findAllProcedencia(string procedencia)
        {
            IEnumerable<Nomina> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Nomina>(SQL_SELECT_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia
                        }, transaction).ToList();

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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }

        /// <summary>
        /// Returns every row matching both values as a list, usually zero or one element. Only
        /// TimeoutException and SqlException are caught; any other exception propagates to the
        /// caller after the finally block closes the injected connection.
        /// </summary>
        public IEnumerable<Nomina> findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            IEnumerable<Nomina> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ConvertToLower.UUID is applied to the argument before binding, unlike
                        // deleteWhereUUIDAndProcedencia, so the stored UUID must be in the form it
                        // produces for rows to match.
                        resultado = connection.Query<Nomina>(SQL_SELECT_WHERE_UUIDAndProcedencia,
                            new
                            {
                                UUID = ConvertToLower.UUID(UUIDs),
                                Procedencia = procedencia
                            },
                            transaction
                           ).ToList();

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
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }

        /// <summary>
        /// Builds a SqlKata query instead of fixed SQL so JoinUtil can add joins, filters and
        /// ordering from parametrosBusquedaSQL. orderBy defaults to "ASC" and is handed to JoinUtil
        /// unchanged.
        /// </summary>
        public IEnumerable<Nomina> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Nomina> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    // The compiler is chosen from _TypeDB so the generated SQL uses that engine's
                    // dialect; 30 is the command timeout in seconds given to the QueryFactory.
                    QueryFactory manager = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    // The alias equals the table name so the qualified column names used below and
                    // passed to JoinUtil, such as V12Nominas.Procedencia, resolve.
                    var queryCore = manager.Query("V12Nominas as V12Nominas");


                    // JoinUtil receives the procedencia and table name and returns the extended
                    // query; the Procedencia filter is then added on top, so rows from other
                    // Procedencia values are excluded whatever joins were added.
                    queryCore = JoinUtil
                  .joinUUIDCFDISATOrCFDILocal(queryCore, parametrosBusquedaSQL, procedencia, "V12Nominas", orderBy)
                  .Where("V12Nominas.Procedencia", procedencia)
                  ;


                    // Building the query above does not touch the database, so the connection is
                    // opened only now, just before execution.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The query runs inside the transaction, and the transaction is disposed
                        // at the end of the using block without a Commit call.
                        resultado = queryCore.Get<Nomina>(transaction);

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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null));
            }
            return resultado;
        }

        /// <summary>
        /// Returns the first row whose UUID matches the lowercased argument, or null both when
        /// nothing matches and when an error was logged.
        /// </summary>
        public Nomina findOne(string UUIDs)
        {
            Nomina resultado = null;
            try
            {
                this._Connection.Open();
                // Runs on the injected connection without a transaction; the connection is opened
                // just above and closed in the finally block.
                resultado = this._Connection.Query<Nomina>(SQL_SELECT_WHERE_UUIDs,
                    new
                    {
                        UUID = ConvertToLower.UUID(UUIDs),
                    }
                   ).FirstOrDefault();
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));

            }
            return resultado;

        }

        /// <summary>
        /// Updates by UUID through the injected connection with no transaction and returns true
        /// when at least one row changed. A Nomina whose UUID matches no row gives false without
        /// any error being logged.
        /// </summary>
        public bool update(Nomina instance)
        {
            int resultado = 0;
            try
            {
                // The connection is not opened first; Dapper opens a closed connection for the
                // duration of the call and closes it afterward.
                resultado = this._Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // With several rows sharing the UUID, all of them are rewritten and the count exceeds
            // 1; any count of 1 or more returns true.
            return resultado >= 1;
        }


    }
}
