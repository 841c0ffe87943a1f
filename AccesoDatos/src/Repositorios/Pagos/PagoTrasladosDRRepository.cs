/*
 * Reads and writes rows of the PagoTrasladosDR table: insert, update, delete by several filters,
 * and reads of one row, a filtered set or the whole table. Most methods ask
 * DBConnection.GetConnection for a fresh connection, using the configuration and database type
 * fixed in the constructor, then run one Dapper statement inside a transaction and commit it.
 * delete and update run on the connection injected through the constructor instead. Failures are
 * logged through LoggerService rather than rethrown, so on error callers get 0, false or null
 * instead of an exception. Each finally block closes the injected connection, whichever connection
 * did the work.
 */
using AccesoDatos.src.Contratos.Pagos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Pagos
{
    public class PagoTrasladosDRRepository :  IPagoTrasladosDRRepository
    {
        #region <Declaracion de variables>F
        /// <summary>
        /// Injected connection: delete opens and uses it, update executes on it, Dispose releases
        /// it, and every method's finally block closes it, while the other operations work on their
        /// own per-call connections.
        /// </summary>
        private IDbConnection _Connection;
        private Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// Sqlite is only the starting value; the constructor always replaces it with the type
        /// parsed from the configuration, and together with _configuracion it selects the provider
        /// for every per-call connection.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.Sqlite;
        #endregion
        public PagoTrasladosDRRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            // The injected connection is the one argument checked here; a null one stops
            // construction at once.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            // configuracion must be non-null with Server set, because GestorBd is read here; a
            // null at either point throws NullReferenceException rather than the
            // ArgumentNullException above.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #region <Querys SQL>
        private static string SQL_SELECT_All = @"Select * From PagoTrasladosDR";

        private static string SQL_SELECT_WHERE_UUIDs = @"SELECT * FROM PagoTrasladosDR WHERE UUID = @UUID";

        /// <summary>
        /// A row matches only when all three of IdGuidDR, UUID and Procedencia agree; the caller's
        /// UUIDRelacion argument feeds the IdGuidDR parameter.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = @"SELECT * FROM PagoTrasladosDR  " +
                                                                "WHERE IdGuidDR = @IdGuidDR " +
                                                                " and  " +
                                                                "UUID = @UUID " +
                                                                " and  " +
                                                                "Procedencia = @Procedencia";

        /// <summary>
        /// No WHERE clause, so this removes every row in the table.
        /// </summary>
        private static string SQL_DELETE_All = @"DELETE FROM PagoTrasladosDR";


        private static string SQL_DELETE_WHERE = @"DELETE FROM PagoTrasladosDR WHERE UUID= @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = @"DELETE FROM PagoTrasladosDR WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = @"DELETE FROM PagoTrasladosDR WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Dapper fills each @ parameter from the entity property of the same name, so the column
        /// list and the VALUES list must stay in the same order and every property name must match
        /// its parameter.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO PagoTrasladosDR (" +
            "ImpuestoDR," +
            "TipoFactorDR," +
            "TasaOCuotaDR," +
            "BaseDR," +
            "ImporteDR," +
            "Procedencia," +
            "IdGuidDR," +
            "UUID) " +
            "VALUES (" +
            "@ImpuestoDR,@TipoFactorDR,@TasaOCuotaDR,@BaseDR, @ImporteDR,@Procedencia,@IdGuidDR,@UUID);";


        /// <summary>
        /// UUID appears only in WHERE as the row key and is never changed; every other column,
        /// Procedencia and IdGuidDR included, is overwritten with the instance's values, so a
        /// partly filled entity writes its empty or default values over what is stored.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE PagoTrasladosDR" +
            " SET " +
            "ImpuestoDR = @ImpuestoDR, " +
            "TipoFactorDR = @TipoFactorDR, " +
            " TasaOCuotaDR = @TasaOCuotaDR, " +
            " BaseDR = @BaseDR, " +
            " ImporteDR = @ImporteDR, " +
            " Procedencia = @Procedencia," +
            " IdGuidDR = @IdGuidDR" +
            "  WHERE " +
            " UUID = @UUID";
        #endregion

        #region <Miembros de encargado de las instancias por operacion>
        /// <summary>
        /// Label passed into every log message, so entries from this repository can be told apart.
        /// </summary>
        private static string OPERACION_ACTUAL = "PagoTrasladosDR";
        #endregion
        /// <summary>
        /// Returns Dapper's affected-row count, which is 1 after a successful single-row insert and
        /// stays 0 when any exception is caught and logged.
        /// </summary>
        public int add(PagoTrasladosDR value)
        {
            int rows = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Values bind exactly as the entity holds them; unlike the lookup and
                        // delete methods, no key goes through ConvertToLower.UUID here.
                        rows = connection.Execute(SQL_INSERT, value, transaction);
                        // Commit must come before the using block ends, because disposing an
                        // uncommitted ADO.NET transaction rolls the insert back.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // SqlException is the SQL Server client type; errors raised by other providers,
                // such as the Sqlite default, fall through to the general catch below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on success and failure alike, so the injected connection is closed after
                // every call even though the insert used its own connection.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return rows;
        }

        /// <summary>
        /// Same flow as add, but opening the connection and executing the insert are awaited;
        /// beginning and committing the transaction stay synchronous.
        /// </summary>
        public async Task<int> addAsync(PagoTrasladosDR value)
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
            catch (System.TimeoutException e)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Works on the injected connection, opened here, with no transaction. It returns true when
        /// at least one row is removed: two rows sharing the UUID give retorno 2 and true, while no
        /// match or a caught failure gives false.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int retorno = 0;
            try
            {
                this._Connection.Open();
                // The key passes through ConvertToLower.UUID before binding, as in findOne and the
                // other UUID-filtered methods.
                retorno = this._Connection.Execute(SQL_DELETE_WHERE, new
                {
                    UUID = ConvertToLower.UUID(UUIDs)
                });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return retorno >= 1 ? true : false;
        }

        /// <summary>
        /// Clearing an already empty table deletes 0 rows and returns false even though nothing
        /// failed, so false does not by itself mean an error.
        /// </summary>
        public bool deleteAll()
        {
            int retorno = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        retorno = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return retorno >= 1 ? true : false;
        }

        /// <summary>
        /// Removes every row whose Procedencia equals the argument; the value binds as given, with
        /// no normalization.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int retorno = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        retorno = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                        {   
                            Procedencia = procedencia
                        }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return retorno >= 1 ? true : false;
        }

        /// <summary>
        /// Only rows matching both the converted UUID and the exact Procedencia are removed; a row
        /// with the right UUID but another Procedencia stays.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int retorno = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        retorno = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new
                        {
                            UUID = ConvertToLower.UUID(instance),
                            Procedencia = procedencia
                        }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return retorno >= 1 ? true : false;
        }

        /// <summary>
        /// A caught failure returns null, while an empty table returns an empty list, so callers
        /// can tell the two cases apart.
        /// </summary>
        public IEnumerable<PagoTrasladosDR> findAll()
        {
            IEnumerable<PagoTrasladosDR> datos = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // With buffered set to true and ToList applied, every row is read into
                        // memory before the transaction commits and the connection is disposed, so
                        // callers can enumerate the result afterwards.
                        datos = connection.Query<PagoTrasladosDR>(SQL_SELECT_All, null, transaction, true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return datos;
        }

        /// <summary>
        /// Returns every row matching the three keys as a materialized list. Only timeout and SQL
        /// Server exceptions are caught here, so any other exception leaves the method after the
        /// finally block has run.
        /// </summary>
        public IEnumerable<PagoTrasladosDR> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<PagoTrasladosDR> datos = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        datos = connection.Query<PagoTrasladosDR>(SQL_SELECT_WHERE_UUIDRelacion, new
                        {
                            IdGuidDR = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia = procedencia
                        }, transaction, true).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return datos;
        }

        /// <summary>
        /// FirstOrDefault takes the first matching row when several share the UUID and yields null
        /// when none match; null is also returned after a caught failure.
        /// </summary>
        public PagoTrasladosDR findOne(string UUIDs)
        {
            PagoTrasladosDR datos = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        datos = connection.Query<PagoTrasladosDR>(SQL_SELECT_WHERE_UUIDs, new
                        {
                            UUID = ConvertToLower.UUID(UUIDs)
                        }, transaction, true).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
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
                this._Connection.Close();
                // Uses the CONEXION_CLOSE overload that takes the operation label, as update does.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return datos;
        }

        /// <summary>
        /// Executes straight on the injected connection, outside any transaction. It returns true
        /// when at least one row with the instance's UUID was updated, and false when none matched
        /// or an exception was caught.
        /// </summary>
        public bool update(PagoTrasladosDR instance)
        {
            int retorno = 0;
            try
            {
                retorno = this._Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return retorno >= 1 ? true : false;
        }

        /// <summary>
        /// Standard dispose pattern: managed clean-up runs through Dispose(true), and
        /// SuppressFinalize tells the runtime not to finalize this instance afterwards.
        /// </summary>
        public void Dispose()
        {
            // Dispose of resources held by this instance.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        // The bulk of the clean-up code is implemented in Dispose(bool)
        protected virtual void Dispose(bool disposing)
        {
            // Managed resources are released only on the explicit Dispose path, and setting the
            // field to null makes a second call skip this block.
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }
    }
}
