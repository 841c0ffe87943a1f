/*
 * Reads and writes DomicilioFiscal rows through Dapper. Most calls use the IDbConnection injected
 * at construction. The async insert instead builds its own connection from the configuration and
 * the database type parsed from it. Each operation catches timeouts and SqlException, and all but
 * delete also catch any other exception, logging them through LoggerService rather than
 * rethrowing. Callers therefore see a failure only as 0, false or null, and every method closes
 * the injected connection in its finally block.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Entidades;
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

namespace AccesoDatos.Repositorios
{
    public class DomicilioFiscalRepository : AccesoDatos.Contratos.IDomicilioFiscalRepository
    {
        /// <summary>
        /// Label handed to the Messages helpers so that log entries name this entity.
        /// </summary>
        private static string OPERACION_ACTUAL = "DomicilioFiscal";

        #region Querys SQL
        private static string SQL_SELECT_All = "SELECT * From DomicilioFiscal";
        /// <summary>
        /// Used only by findOne, which keeps just the first matching row.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM DomicilioFiscal WHERE UUID = @UUID";
        private static string SQL_DELETE_All = "DELETE FROM DomicilioFiscal";
        private static string SQL_DELETE_WHERE = "DELETE FROM DomicilioFiscal WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM DomicilioFiscal WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM DomicilioFiscal WHERE  Procedencia = @Procedencia ";
        private static string SQL_INSERT = "INSERT INTO DomicilioFiscal (Calle,NoExterior,NoInterior,Colonia,Localidad,Referencia,Municipio,Estado,Pais,CodigoPostal,TipoUbicacion,Procedencia,IdGuid,UUID)" +
         "VALUES(@Calle,@NoExterior, @NoInterior,@Colonia,@Localidad,@Referencia,@Municipio,@Estado,@Pais,@CodigoPostal,@TipoUbicacion,@Procedencia,@IdGuid,@UUID);  ";
        /// <summary>
        /// Overwrites every column except UUID, which selects the row. Dapper writes a null
        /// property as NULL, so the instance must be fully populated, not only the fields being
        /// changed.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE DomicilioFiscal SET Calle = @Calle, NoExterior = @NoExterior, " +
        " NoInterior= @NoInterior, " +
        " Colonia = @Colonia, " +
        " Localidad = @Localidad, " +
        "Referencia = @Referencia, " +
        " Municipio = @Municipio, " +
        " Estado = @Estado, " +
        " Pais = @Pais, " +
        "CodigoPostal = @CodigoPostal, " +
        "TipoUbicacion = @TipoUbicacion, " +
        " Procedencia = @Procedencia, " +
        "IdGuid = @IdGuid " +
        "WHERE  UUID= @UUID"; 
        #endregion

        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The constructor replaces this default. Only addAsync reads it, to build its own
        /// connection.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public DomicilioFiscalRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked. configuracion must not be null either, because its
            // Server.GestorBd is read below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region Metodos Escen
        public int add(DomicilioFiscal value)
        {
            var s = 0;
            try
            {
                // Opened explicitly because BeginTransaction needs an open connection. The other
                // synchronous methods leave opening to Dapper, which opens a closed connection for
                // the duration of the call.
                _Connection.Open();
                using (var transaction = _Connection.BeginTransaction())
                {
                    // s is the affected-row count, 1 for this single-row insert. If Execute
                    // throws, the using block disposes the uncommitted transaction and s stays 0.
                    s = _Connection.Execute(SQL_INSERT, value, transaction);
                    transaction.Commit();
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on both success and failure, so the injected connection is not left open
                // between calls.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return s;
        }

        public async Task<int> addAsync(DomicilioFiscal value)
        {
            var resultado = 0;
            try
            {
                // The using disposes this separate connection at the end of the block, whether the
                // insert committed or threw.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // As in add, resultado is the row count, and it remains 0 when any
                        // exception is caught below.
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        public bool deleteAll()
        {
            var s = 0;
            try
            {
                // Runs as a single statement without a transaction.
                s = _Connection.Execute(SQL_DELETE_All);
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // True when at least one row was removed, so an already empty table returns false, the
            // same as a logged failure.
            return s >= 1;
        }

        public bool delete(string UUIDs)
        {
            var s = 0;
            try
            {
                // UUIDs is bound as received, without the ConvertToLower.UUID step that findOne
                // applies.
                s = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // A UUID that matches no row gives s = 0 and therefore false.
            return s >= 1;
        }

        public IEnumerable<DomicilioFiscal> findAll()
        {
            IEnumerable<DomicilioFiscal> s = null;

            try
            {
                // ToList materialises the rows before the finally block closes the connection.
                s = _Connection.Query<DomicilioFiscal>(SQL_SELECT_All).ToList();
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // null means the query failed and was logged, while an empty table yields an empty
            // list.
            return s;
        }

        public DomicilioFiscal findOne(string UUIDs)
        {
            DomicilioFiscal s = null;

            try
            {
                // The UUID passes through ConvertToLower.UUID before binding. FirstOrDefault
                // returns the first matching row, or null when none match.
                s = _Connection.Query<DomicilioFiscal>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault<DomicilioFiscal>();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // null covers both "no such UUID" and a logged failure.
            return s;
        }

        public bool update(DomicilioFiscal instance)
        {
            var s = 0;
            try
            {
                // Matches on instance.UUID. When no row has that UUID, s is 0 and false is
                // returned, because no insert is attempted.
                s = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // For example, one row updated gives s = 1 and true.
            return s >= 1;
        }

        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            var s = 0;
            try
            {
                // Both conditions must hold, so a row with the right UUID but a different
                // Procedencia is left in place.
                s = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return s >= 1;
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            // SuppressFinalize tells the runtime no finalizer pass is needed once the connection
            // has been released.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The managed connection is released only on the Dispose() path, where disposing is
            // true.
            if (disposing)
            {
                if (_Connection != null)
                {
                    // Disposes the connection that was passed to the constructor, so whoever
                    // supplied it must not reuse it afterwards.
                    _Connection.Dispose();
                    // Cleared so that a second Dispose call skips the block.
                    _Connection = null;
                }
            }
        }
        #endregion

        public bool deleteWhereProcedencia(string procedencia)
        {
            var s = 0;
            try
            {
                // Removes every row with this Procedencia regardless of UUID. For example, three
                // matching rows give s = 3 and return true.
                s = _Connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA , new { Procedencia = procedencia });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException t)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (Exception t)
            {
                LoggerService.LogError(Messages.EXCEPTION(t, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // No matching rows, or a logged failure, both return false.
            return s >= 1;
        }
    }
}
