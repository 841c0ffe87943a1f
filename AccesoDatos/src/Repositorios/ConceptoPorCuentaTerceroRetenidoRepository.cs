/*
 * Stores and reads PorCuentaTerceroRetenido rows in the PorCuentaTercerosRetenidos table through
 * Dapper. Most methods get a fresh connection from DBConnection.GetConnection, using the stored
 * configuration and database type. They run one statement inside a transaction, commit, and let
 * the using blocks dispose the transaction and connection. delete and the
 * PorCuentaTerceroTrasladado overload of update run directly on the injected connection instead.
 * Every method that touches the database catches timeout, SqlClient and other exceptions, logs
 * them through LoggerService and returns a default value (0, false or null) instead of throwing,
 * so callers must check the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.src.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Repositorios
{
    /// <summary>
    /// Implements the repository contract together with the add, find-by-UUID-and-procedencia and
    /// list-by-procedencia interfaces. Some members required by these interfaces throw
    /// NotSupportedException rather than querying.
    /// </summary>
    public class ConceptoPorCuentaTerceroRetenidoRepository : IConceptoPorCuentaTerceroRetenidoRepository, IAddAsync<PorCuentaTerceroRetenido>, IFindFirstUUIDAndProcedencia<PorCuentaTerceroRetenido>, IFindListProcedencia<PorCuentaTerceroRetenido>
    {
        /// <summary>
        /// This is the injected connection. delete and update(PorCuentaTerceroTrasladado) execute
        /// on it, and most methods call Close on it in their finally block even when they worked on
        /// their own connection.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;

        /// <summary>
        /// The SqlServer default only lasts until the constructor replaces it with the value parsed
        /// from the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// A null connection throws ArgumentNullException, with the message text passed as the
        /// parameter name. A null configuracion or a null Server fails on the parse line with a
        /// NullReferenceException.
        /// </summary>
        public ConceptoPorCuentaTerceroRetenidoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            _Connection = Connection;
            _configuracion = configuracion;
            // The parsed type is passed to DBConnection.GetConnection, together with the
            // configuration, on every per-call connection.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);

        }

        /// <summary>
        /// Dapper fills each @ parameter from the property of the same name on the object passed
        /// in. The entity must therefore expose Id, Impuesto, Importe, UUID, IdPorCuentaTercero and
        /// Procedencia.
        /// </summary>
        private static readonly string OPERACION_ACTUAL = "ConceptoPorCuentaTerceroRetenidoRepository"; private static readonly string SQL_INSERT = "INSERT INTO PorCuentaTercerosRetenidos (Id,Impuesto,Importe,UUID,IdPorCuentaTercero,Procedencia)values(@Id,@Impuesto,@Importe,@UUID,@IdPorCuentaTercero,@Procedencia); ";
        private static readonly string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT  *  FROM PorCuentaTercerosRetenidos  WHERE Procedencia = @Procedencia";
        /// <summary>
        /// The row is located by UUID, and every other column except Id is overwritten with the
        /// instance's values.
        /// </summary>
        private static readonly string SQL_UPDATE_SET_UUIDs = "UPDATE PorCuentaTercerosRetenidos SET Impuesto= @Impuesto, Importe = @Importe, IdPorCuentaTercero = @IdPorCuentaTercero, Procedencia = @Procedencia WHERE  UUID = @UUID";
        private static readonly string SQL_DELETE_WHERE = "DELETE FROM PorCuentaTercerosRetenidos WHERE UUID = @UUID ";
        private static readonly string SQL_DELETE_All = "DELETE FROM PorCuentaTercerosRetenidos";
        private static readonly string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM PorCuentaTercerosRetenidos WHERE  Procedencia = @Procedencia ";
        private static readonly string SQL_SELECT_All = "Select * From PorCuentaTercerosRetenidos";
        private static readonly string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM PorCuentaTercerosRetenidos WHERE UUID = @UUID";

        /// <summary>
        /// Returns the row count reported by Execute, which is 1 for a successful single insert, or
        /// 0 after a logged error. If Execute throws, Commit is skipped and disposing the
        /// uncommitted transaction rolls it back.
        /// </summary>
        public int add(PorCuentaTerceroRetenido value)
        {
            int resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }

                }
                // Logged only after the using block has disposed the connection, so a failure in
                // Execute or Commit skips this message.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());

            }
            return resultado;

        }

        /// <summary>
        /// Follows the same flow as add, but awaits opening and executing. Commit and the
        /// transaction start remain synchronous calls.
        /// </summary>
        public async Task<int> addAsync(PorCuentaTerceroRetenido value)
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
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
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

        /// <summary>
        /// Binds the UUID exactly as given and runs without a transaction, on the injected
        /// connection that is opened here and closed in finally. Returns true when at least one row
        /// was removed, and false when nothing matched or an error was logged.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                _Connection.Open();
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }

            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // For example, a UUID that matches two rows makes Execute return 2, giving true. An
            // unknown UUID returns 0, giving false.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row in one committed statement. The result is false both for an already
        /// empty table and for a logged error, so it cannot tell those cases apart.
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
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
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
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The anonymous object supplies the procedencia value for the @Procedencia
                        // filter, and every row with that origin is removed.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { procedencia }, transaction);
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Reads the retained-entries table into PorCuentaTerceroRetenido objects. Returns an
        /// empty list when the table has no rows and null when an error was logged.
        /// </summary>
        public IEnumerable<PorCuentaTerceroRetenido> findAll()
        {
            IEnumerable<PorCuentaTerceroRetenido> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows inside the using blocks, so the returned
                        // list does not depend on the connection that is disposed right after.
                        resultado = connection.Query<PorCuentaTerceroRetenido>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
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

        /// <summary>
        /// Returns the first row whose UUID matches, or null when none does. Null is also returned
        /// after a logged error, so a missing row and a failure look the same to the caller.
        /// </summary>
        public PorCuentaTerceroRetenido findOne(string UUIDs)
        {
            PorCuentaTerceroRetenido resultado = null;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The key is passed through ConvertToLower.UUID before binding. delete
                        // binds its argument unchanged, so the two methods can look up different
                        // text for the same input.
                        resultado = connection.Query<PorCuentaTerceroRetenido>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }

            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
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

        /// <summary>
        /// This overload takes a PorCuentaTerceroTrasladado, and Dapper reads Impuesto, Importe,
        /// IdPorCuentaTercero, Procedencia and UUID from it. It uses the injected connection with
        /// no transaction, and Dapper opens that connection itself if it is closed. Returns true
        /// when at least one row matched the UUID.
        /// </summary>
        public bool update(PorCuentaTerceroTrasladado instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Releases nothing, including the injected connection, which stays the responsibility of
        /// whoever created it.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Throws instead of logging and returning a default, so callers reaching this through an
        /// interface must handle the exception.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Filtering by a free-form condition is not offered; use findAll or findAllProcedencia
        /// instead.
        /// </summary>
        public IEnumerable<PorCuentaTerceroRetenido> findWHere(string whereConditions)
        {
            throw new NotSupportedException();
        }



        /// <summary>
        /// The overload the compiler picks depends on the static type of the argument. Passing a
        /// PorCuentaTerceroRetenido lands here and throws, while only the
        /// PorCuentaTerceroTrasladado overload writes to the table.
        /// </summary>
        public bool update(PorCuentaTerceroRetenido instance)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Lookup by UUID plus procedencia is not offered; findOne matches on UUID alone.
        /// </summary>
        public PorCuentaTerceroRetenido findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns every row whose Procedencia equals the argument. The list is empty when none
        /// match and null after a logged error.
        /// </summary>
        public IEnumerable<PorCuentaTerceroRetenido> findAllProcedencia(string procedencia)
        {
            IEnumerable<PorCuentaTerceroRetenido> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<PorCuentaTerceroRetenido>(SQL_SELECT_WHERE_PROCEDENCIA, new { procedencia }, transaction).ToList();
                        transaction.Commit();
                    }

                }
                // The SELECT_ALL message is reused here, so the debug log does not record that the
                // query was filtered by procedencia.
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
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
    }
}
