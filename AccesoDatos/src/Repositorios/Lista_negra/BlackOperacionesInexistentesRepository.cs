/*
 * Reads and writes rows of the BlackOperacionesInexistentes table through Dapper. It offers
 * insert, delete by IdGuidContribuyente or of all rows, select all, select by IdGuidContribuyente
 * and update, several in both sync and async forms. The constructor stores the configuration and
 * parses its engine name into _TypeDB, and every operation passes those two values to
 * DBConnection.GetConnection for a fresh connection. Each operation then opens that connection,
 * runs one statement inside its own transaction and commits. Errors are caught and logged rather
 * than rethrown, so callers get 0, false or null instead of an exception, and each finally block
 * closes the connection given to the constructor.
 */
#region using

using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using AccesoDatos.src.Contratos.Lista_Negra;
using Common.src.Entidades.ListaNegra;
using Common.src.Model.Configuraciones;
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

#endregion using

namespace AccesoDatos.src.Repositorios.Lista_negra
{
    /// <summary>
    /// Instancia y exclusividad (Persistencia) para listas negras EFOS
    /// </summary>
    public class BlackOperacionesInexistentesRepository : IBlackOperacionesInexistentesRepository
    {
        #region Variables Privadas

        /// <summary>
        /// Nombre de la clase operacional
        /// </summary>
        private static string OPERACION_ACTUAL = "BlackOperacionesInexistentes";
        /// <summary>
        /// Select * de la tabla BlackOperacionesInexistentes
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM BlackOperacionesInexistentes";

        /// <summary>
        /// Select * de la tabla BlackOperacionesInexistentes WHERE IdGuidContribuyente
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM BlackOperacionesInexistentes WHERE IdGuidContribuyente = @IdGuidContribuyente";

        /// <summary>
        /// Delete de todos los registros de la tabla BlackOperacionesInexistentes
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM BlackOperacionesInexistentes";

        /// <summary>
        /// Delete de la tabla BlackOperacionesInexistentes WHERE IdGuidContribuyente
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM BlackOperacionesInexistentes WHERE IdGuidContribuyente = @IdGuidContribuyente";

        /// <summary>
        /// Insertar en la tabla de BlackOperacionesInexistentes 
        /// </summary>
        private static string SQL_INSERT = @"INSERT INTO BlackOperacionesInexistentes (Situacion,NumeroOficioPresuncion,FechaOficionPresuncion,FechaPublicadoSATPresunto,FechaPublicadoDOFPresunto,FechaActualizacionPresunto,NumeroOperacion,FechaOperacion,FechaPublicadoSatOperacion,FechaPublicadoDofOperacion,FechaActualizacionOperacion,SentenciaDesde,NumeroOficioSentencia,FechaOficioSentencia,FechaPublicadoSatSentencia,FechaPublicadoDofSentencia,FechaActualizacionSentencia,IdGuidContribuyente) VALUES (@Situacion,@NumeroOficioPresuncion,@FechaOficionPresuncion,@FechaPublicadoSATPresunto,@FechaPublicadoDOFPresunto,@FechaActualizacionPresunto,@NumeroOperacion,@FechaOperacion,@FechaPublicadoSatOperacion,@FechaPublicadoDofOperacion,@FechaActualizacionOperacion,@SentenciaDesde,@NumeroOficioSentencia,@FechaOficioSentencia,@FechaPublicadoSatSentencia,@FechaPublicadoDofSentencia,@FechaActualizacionSentencia,@IdGuidContribuyente); ";

        /// <summary>
        /// Update de la tabla BlackOperacionesInexistentes WHERE IdGuidContribuyente
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE BlackOperacionesInexistentes SET Situacion = @Situacion, NumeroOficioPresuncion = @NumeroOficioPresuncion, "
                                + " FechaOficionPresuncion = @FechaOficionPresuncion, "
                                + " FechaPublicadoSATPresunto = @FechaPublicadoSATPresunto, "
                                + " FechaPublicadoDOFPresunto = @FechaPublicadoDOFPresunto, "
                                + " FechaActualizacionPresunto = @FechaActualizacionPresunto, NumeroOperacion = @NumeroOperacion, "
                                + " FechaOperacion = @FechaOperacion, "
                                + " FechaPublicadoSatOperacion = @FechaPublicadoSatOperacion, "
                                + " FechaPublicadoDofOperacion = @FechaPublicadoDofOperacion, FechaActualizacionOperacion = @FechaActualizacionOperacion, SentenciaDesde = @SentenciaDesde, NumeroOficioSentencia = @NumeroOficioSentencia, "
                                + "FechaOficioSentencia = @FechaOficioSentencia, "
                                + "FechaPublicadoSatSentencia = @FechaPublicadoSatSentencia, "
                                + "FechaPublicadoDofSentencia = @FechaPublicadoDofSentencia, FechaActualizacionSentencia = @FechaActualizacionSentencia "
                                + "WHERE  IdGuidContribuyente = @IdGuidContribuyente";

        /// <summary>
        /// Conexion actual de la instancia IDbConecction
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Configuracion de la base de datos
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Tipo de base de datos (mysql, sql, lite)
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        #endregion Variables Privadas


        /// <summary>
        /// Constructor de la instancia
        /// </summary>
        /// <param name="Connection">Conexion actual de la instancia</param>
        public BlackOperacionesInexistentesRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only Connection is checked here; configuracion is read two lines below, so it must
            // be non-null and carry a Server whose GestorBd can be read.
            if (Connection == null)
                throw new System.ArgumentNullException("A valid database connection is required Connection");
            // This connection never runs any SQL in this class; it is only closed in the finally
            // block of each operation.
            _Connection = Connection;
            _configuracion = configuracion;
            // Replaces the SqlServer default with the engine named in the configuration; this
            // value and _configuracion go to every GetConnection call, so together they decide
            // which provider each operation talks to.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region [CRUD] Operaciones de persistencias más comunes

        #region [ADD] Operaciones de persistencias más comunes

        /// <summary>
        /// Agregar un nuevo registro a la tabla de lista negra EFOS
        /// </summary>
        /// <param name="value">Contenido de la tabla </param>
        public int add(BlackOperacionesInexistentes value)
        {
            // Stays 0 if anything throws, so a return of 0 covers both a failed insert and a
            // statement that wrote no row.
            int resultado = 0;
            try
            {
                // A new connection per call; its using disposes it even when Execute throws, apart
                // from whatever the finally block does.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The transaction wraps a single statement; Commit is reached only if Execute
                    // returns, otherwise the transaction is disposed without being committed.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper binds each @name in SQL_INSERT to the property of value with the
                        // same name and returns the affected row count, so one inserted row gives
                        // 1.
                        resultado = connection.Execute(SQL_INSERT, value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Logged only after Commit, so this debug entry means the insert was committed.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                // The catches run from most specific to System.Exception, which would otherwise
                // take them all; SqlException is the System.Data.SqlClient type, so errors raised
                // by another engine's provider end in the general handler.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the constructor's connection, not the operation's connection, which its
                // using block has already disposed by this point.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Example: a committed insert returns 1; a timeout is logged by the first catch and 0
            // is returned.
            return resultado;
        }

        /// <summary>
        ///   Agregar de forma asincrona un nuevo registro a la tabla de lista negra EFOS
        /// </summary>
        /// <param name="value">Contenido de la fila de la tabla de lista negra EFOS </param>
        public async Task<int> addAsync(BlackOperacionesInexistentes value)
        {
            // As in add, 0 is what a caller sees when the insert throws.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // OpenAsync and ExecuteAsync are awaited, while BeginTransaction and Commit
                    // remain synchronous calls.
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Same parameter binding as the sync insert: the properties of value fill
                        // the @names of SQL_INSERT.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the awaited insert and the Commit both finished without
                // throwing.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs after the awaited work completes or fails, and closes the constructor's
                // connection as the sync methods do.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        #endregion

        #region [DELETE] Operaciones de persistencias más comunes

        /// <summary>
        /// Eliminar el registro de la tabla de lista negra EFOS
        /// </summary>
        /// <param name="instance">IdGuidContribuyente del registro</param>
        /// <returns>true La operacion se ejecuto correctamente</returns>
        public bool delete(string instance)
        {
            // Left at 0 on failure, which makes the method return false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The instance argument is the IdGuidContribuyente value; the anonymous
                        // object supplies the single @IdGuidContribuyente parameter.
                        resultado = connection.Execute(SQL_DELETE_WHERE, new { IdGuidContribuyente = instance }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Logged even when no row matched, since a delete that affects 0 rows does not
                // throw.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // True when at least one row was removed. Example: an id held by 2 rows gives
            // resultado 2 and true; an unknown id gives 0 and false, the same result a logged
            // exception produces.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar los registros de la tabla BlackOperacionesInexistentes
        /// </summary>
        /// <returns>true La operacion se ejecuto correctamente</returns>
        public bool deleteAll()
        {
            // Stays 0 if the delete fails, so false is returned.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Null parameters because SQL_DELETE_All has no placeholders; every row of
                        // the table goes in one committed statement.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Logged after the commit regardless of how many rows were removed.
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // An already empty table yields 0 affected rows and so false, even though the
            // statement succeeded.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar  de forma asincrona el registro de la tabla BlackOperacionesInexistentes
        /// </summary>
        /// <param name="IdGuidContribuyente">IdGuidContribuyente del registro</param>
        /// <returns>true La operacion se ejecuto correctamente</returns>
        public async Task<bool> deleteAsync(string IdGuidContribuyente)
        {
            // Left at 0 when the delete throws, giving a false result.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Same statement and parameter as delete, with the connection opened and
                        // the statement run asynchronously.
                        resultado = await connection.ExecuteAsync(SQL_DELETE_WHERE, new { IdGuidContribuyente = IdGuidContribuyente }, transaction: transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Same rule as delete: true only when one or more rows with that IdGuidContribuyente
            // were removed.
            return resultado >= 1;
        }

        #endregion

        #region [FIND] Operaciones de persistencias más comunes

        /// <summary>
        /// Obtener una lista de registros de la tabla de lista negra EFOS
        /// </summary>
        public System.Collections.Generic.IEnumerable<BlackOperacionesInexistentes> findAll()
        {
            // Null marks a failed query; a successful query that finds no rows gives an empty
            // list, so callers can tell the two apart.
            System.Collections.Generic.IEnumerable<BlackOperacionesInexistentes> instanceList = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList yields a materialized List before the connection is disposed at
                        // the end of the using block.
                        instanceList = connection.Query<BlackOperacionesInexistentes>(SQL_SELECT_All, transaction: transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logged only when the query and Commit both succeed.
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // A caller iterating this result must handle null, which is what every caught
            // exception leaves here.
            return instanceList;
        }

        /// <summary>
        /// Obtener el primer regitro de la tabla de lista negra EFOS WHERE IdGuidContribuyente
        /// </summary>
        /// <param name="IdGuidContribuyente">IdGuidContribuyente del regitro</param>
        public BlackOperacionesInexistentes findOne(string IdGuidContribuyente)
        {
            // Null both when no row matches and when the query throws; the two cases look the same
            // to the caller.
            BlackOperacionesInexistentes resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault keeps the first returned row when several share the id
                        // and gives null when none do; the query has no ORDER BY, so which row
                        // comes first is up to the database.
                        resultado = connection.Query<BlackOperacionesInexistentes>(SQL_SELECT_WHERE_UUIDs, new { IdGuidContribuyente = IdGuidContribuyente }, transaction: transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
            }
            catch (System.TimeoutException ex)
            {
                // Unlike the add, delete and findAll paths, this method writes no success debug
                // entry, only these error entries.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                // This close message receives OPERACION_ACTUAL, while the add, delete and findAll
                // methods call it with no argument.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // Either the mapped row or null.
            return resultado;
        }

        /// <summary>
        /// Obtener de forma asincrona los regitros de la tabla BlackOperacionesInexistentes WHERE IdGuidContribuyente
        /// </summary>
        /// <param name="IdGuidContribuyente">IdGuidContribuyente del regitro</param>
        public async Task<IEnumerable<BlackOperacionesInexistentes>> findOneAllAsync(string IdGuidContribuyente)
        {
            // Null on failure; an id with no rows gives an empty sequence instead.
            IEnumerable<BlackOperacionesInexistentes> valor = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Returns every row matching the id, unlike findOne and findOneAsync,
                        // which keep only the first.
                        valor = await connection.QueryAsync<BlackOperacionesInexistentes>(SQL_SELECT_WHERE_UUIDs, new { IdGuidContribuyente = IdGuidContribuyente }, transaction: transaction);
                        transaction.Commit();
                    }
                }
            }
            catch (System.TimeoutException ex)
            {
                // No success debug entry is written on this path; only failures reach the log.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // A caller must check for null before enumerating, since any caught exception leaves
            // valor unset.
            return valor;
        }

        /// <summary>
        /// Obtener de forma asincrona el primer regitro de la tabla BlackOperacionesInexistentes WHERE IdGuidContribuyente
        /// </summary>
        /// <param name="IdGuidContribuyente">IdGuidContribuyente del regitro</param>
        public async Task<BlackOperacionesInexistentes> findOneAsync(string IdGuidContribuyente)
        {
            // Null both for no match and for a failed query.
            BlackOperacionesInexistentes valor = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // QueryFirstOrDefaultAsync gives the same result as findOne: the first
                        // matching row, or null when none match.
                        valor = await connection.QueryFirstOrDefaultAsync<BlackOperacionesInexistentes>(SQL_SELECT_WHERE_UUIDs, new { IdGuidContribuyente = IdGuidContribuyente }, transaction: transaction);
                        transaction.Commit();
                    }
                }
            }
            catch (System.TimeoutException ex)
            {
                // As in findOne, only errors are logged here; a successful read leaves no debug
                // entry.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // Returns the row or null once the awaited query and the commit have run.
            return valor;
        }

        #endregion

        #region [UDATE] Operaciones de persistencias más comunes

        /// <summary>
        /// actualizar el registro de la tabla de lista negra EFOS
        /// </summary>
        /// <param name="instance">instancia de BlackOperacionesInexistentes</param>
        /// <returns>true La operacion se ejecuto correctamente</returns>
        public bool update(BlackOperacionesInexistentes instance)
        {
            // Stays 0 on failure, which returns false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The WHERE clause uses instance.IdGuidContribuyente, and every other
                        // column in SQL_UPDATE_SET_UUIDs is overwritten from the instance, so a
                        // property left null writes a null into its column.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance, transaction: transaction);
                        transaction.Commit();
                    }
                }
                // Logged after the commit even when no row matched the id.
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // False when no row has that IdGuidContribuyente; the statement only updates and never
            // inserts a missing row.
            return resultado >= 1;
        }

        #endregion

        #endregion
    }
}
