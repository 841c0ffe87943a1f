/*
 * Stores and reads goods rows of the comercioMercancia table through Dapper, using fixed SQL
 * strings held in static fields. Most methods open a fresh connection from
 * DBConnection.GetConnection with the stored configuration and database type, run one statement
 * inside a transaction, and commit it. The delete and update methods instead run directly on the
 * injected connection. Errors raised while running a statement are logged through LoggerService
 * with the OPERACION_ACTUAL label and not rethrown, so callers see 0, false or null instead. Every
 * method except findAllProcedencia then closes the injected connection in a finally block.
 */
using AccesoDatos.src.Contratos.Comercio_Exterior;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Comercio_Exterior
{
    public partial class ComercioMercanciaRepository : IMercanciaRepository
    {
        /// <summary>
        /// Injected connection. delete and update run on it, and each finally block closes it, even
        /// when the work above used a separate connection.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Passed to DBConnection.GetConnection to build the per-call connections; the constructor
        /// also reads Server.GestorBd from it.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer, but the constructor always replaces it with the type parsed from
        /// the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Has no WHERE clause, so findAll returns every row of the table.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From comercioMercancia";
        /// <summary>
        /// Used by findOne, which lowercases the UUID before binding it.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM comercioMercancia WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM comercioMercancia WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM comercioMercancia  WHERE UUID = @UUID";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM comercioMercancia WHERE  Procedencia = @Procedencia ";
        /// <summary>
        /// Removes every row in the table; used by deleteAll.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM comercioMercancia";
        private static string SQL_DELETE_WHERE = "DELETE FROM comercioMercancia WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM comercioMercancia WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        /// <summary>
        /// Dapper fills each @ parameter from the matching property of the ComercioMercancia passed
        /// to add or addAsync.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO comercioMercancia (idGuidComercioMercancia,numeroIdentificacion,fraccionArancelaria,cantidadAduana,unidadAduana,valorUnitarioAduana,valorDolares,idGuidComercioExterior,UUID,procedencia)values(@idGuidcomercioMercancia,@numeroIdentificacion,@fraccionArancelaria,@cantidadAduana,@unidadAduana,@valorUnitarioAduana,@valorDolares,@idGuidComercioExterior,@UUID,@procedencia); ";
        /// <summary>
        /// The WHERE clause matches on UUID and idGuidComercioMercancia, so only the row for that
        /// goods entry is overwritten.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE comercioMercancia SET idGuidComercioMercancia = @idGuidComercioMercancia,  numeroIdentificacion = @numeroIdentificacion,  fraccionArancelaria = @fraccionArancelaria,  cantidadAduana = @cantidadAduana,  unidadAduana = @unidadAduana,  valorUnitarioAduana = @valorUnitarioAduana,  valorDolares = @valorDolares,  idGuidComercioExterior = @idGuidComercioExterior,  Procedencia = @Procedencia WHERE  UUID = @UUID AND idGuidComercioMercancia = @idGuidComercioMercancia";
        /// <summary>
        /// Label passed to the Messages builders so that log entries name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "comercioMercancia";

        public ComercioMercanciaRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here. A null configuracion fails on the GestorBd read
            // below with a NullReferenceException instead.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // Decides which provider DBConnection.GetConnection will create for every later call.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        public int add(ComercioMercancia value)
        {
            // Stays 0 if anything fails, so a 0 return means either nothing was inserted or an
            // error was logged.
            int  rows = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, the transaction is disposed without Commit and the insert
                    // is rolled back.
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Execute returns the affected row count, which is 1 for a successful
                        // insert of one entity.
                        rows = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the one used above, which the using block
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return rows;
        }

        /// <summary>
        /// Follows the same flow as add, but the open and the insert are awaited; BeginTransaction
        /// and Commit stay synchronous.
        /// </summary>
        public async Task<int> addAsync(ComercioMercancia value)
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
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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

        public bool delete(string UUIDs)
        {
            int result = 0;
            try
            {
                // Runs on the injected connection with no transaction, and Dapper opens the
                // connection itself when it is closed. The UUID is bound exactly as given, without
                // the lowercasing that findOne applies.
                result = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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

            // True when at least one row matched. Two rows with the UUID give 2 and true; no match
            // gives 0 and false, the same result as a logged error.
            return result >= 1;
        }

        public bool deleteAll()
        {
            int result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Passes null parameters because the statement has none.
                        result = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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

            // An already empty table deletes 0 rows, so even a successful call returns false.
            return result >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // A procedencia with no rows returns false, which cannot be told apart
                        // from a logged failure.
                        result = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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

            return result >= 1;
        }

        /// <summary>
        /// Rows must match both the UUID and the origin; a matching UUID with another origin is
        /// left in place. Any error is logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int result = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // instance carries the UUID value, which is bound without lowercasing.
                        result = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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

            return result >= 1;
        }

        /// <summary>
        /// Call no other member after this. The finally blocks call Close on _Connection, which is
        /// null by then.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    // Only drops the reference; the connection itself is neither closed nor
                    // disposed here.
                    _Connection = null;
                }
            }
        }

        public IEnumerable<ComercioMercancia> findAll()
        {
            IEnumerable<ComercioMercancia> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows before the using block disposes the connection. An
                        // empty table gives an empty list, while an error leaves resultado null.
                        resultado = connection.Query<ComercioMercancia>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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

        public ComercioMercancia findOne(string UUIDs)
        {
            ComercioMercancia resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault returns null when no row has the UUID. If several rows
                        // share it, only the first is returned, and the query sets no order.
                        resultado = connection.Query<ComercioMercancia>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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

        public bool update(ComercioMercancia instance)
        {
            int result = 0;
            try
            {
                // Runs on the injected connection without a transaction. Dapper binds UUID,
                // idGuidComercioMercancia and the new column values from the properties of
                // instance.
                result = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException toex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(toex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL));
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

            // Returns false when no row matched both keys, and also after a logged error.
            return result >= 1;
        }


        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ComercioMercancia> findAllProcedencia(string procedencia)
        {
            IEnumerable<ComercioMercancia> resultado = null;
            try
            {
                // Unlike the other reads, this uses no transaction, writes no debug log and has no
                // finally block, so the injected connection is left untouched.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // A procedencia with no rows gives an empty list rather than null.
                    resultado = connection.Query<ComercioMercancia>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Every exception type lands in this single catch, and resultado stays null.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }
    }
}
