/*
 * Reads and writes rows of the parcialConstruccion table through Dapper and maps them to
 * ParcialConstruccion. The constructor keeps an injected connection and a Configuracion, and
 * parses the database type from that configuration. Most methods open a fresh connection per call
 * with DBConnection.GetConnection from the configuration and type, and several of them wrap their
 * statement in a transaction they commit. delete and update instead run on the injected
 * connection. No method lets an exception reach the caller: each one catches it, logs it through
 * LoggerService with the operation label, and returns 0, false or null.
 */
using AccesoDatos.src.Contratos.Parcial_Construccion;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Parciales_Constrsuccion;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Parcial_Construccion
{
    /// <summary>
    /// Clase de la entidad que representa a  'parciales_constrsuccion'  en la base de datos
    /// </summary>
    public class ParcialConstruccionRepository : IParcialConstruccionRepository
    {
        /// <summary>
        /// Conexión a SQL
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// Configuración
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Type DB
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.SqlServer;


        /// <summary>
        /// Consulta All
        /// </summary>
        static private string SQL_SELECT_All = "Select * From parcialConstruccion";

        /// <summary>
        /// Consulta where
        /// </summary>
        static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM parcialConstruccion WHERE UUID = @UUID";

        /// <summary>
        /// Used by findAllProcedencia. It matches on Procedencia alone, so it returns every row
        /// from that source whatever its UUID.
        /// </summary>
        static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM parcialConstruccion WHERE Procedencia = @Procedencia";

        /// <summary>
        /// Sin implementar
        /// </summary>
        static string SQL_SELECT_WHERE_UUID = "SELECT * FROM parcialConstruccion  WHERE UUID = @UUID";

        /// <summary>
        /// Eliminar dado Procedencia
        /// </summary>
        static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM parcialConstruccion WHERE " +
            " Procedencia = @Procedencia ";

        /// <summary>
        /// eliminar consulta
        /// </summary>
        static string SQL_DELETE_All = "DELETE FROM parcialConstruccion";

        /// <summary>
        /// Consulta eliminar by UUIDs
        /// </summary>
        static string SQL_DELETE_WHERE = "DELETE FROM parcialConstruccion WHERE UUID = @UUID ";

        /// <summary>
        /// consulta Inserccion con parámetros
        /// </summary>
        static private string SQL_INSERT = "INSERT INTO parcialConstruccion " +
                "(IdGuidParcialConstruccion,version,numeroPerLicoAut,UUID,IdGuidComprobante,Procedencia)" +
                "values" +
                "(@IdGuidParcialConstruccion,@version,@numeroPerLicoAut,@UUID,@IdGuidComprobante,@Procedencia); ";

        /// <summary>
        /// Consulta  Actulización
        /// </summary>
        static private string SQL_UPDATE_SET_UUIDs = "UPDATE parcialConstruccion"
            + " SET version= @version, numeroPerLicoAut = @numeroPerLicoAut, IdGuidParcialConstruccion = @IdGuidParcialConstruccion, IdGuidComprobante = @IdGuidComprobante, Procedencia = @Procedencia"
            + " WHERE  UUID = @UUID";


        //operacion actual en la clase
        static private string OPERACION_ACTUAL = "parcialConstruccion";

        /// <summary>
        /// Constructure con instanccion
        /// </summary>
        /// <param name="Connection">conexión</param>
        public ParcialConstruccionRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked. configuracion must also be non-null and carry a
            // Server, because GestorBd is read from it a few lines below, and a null there throws
            // while the object is being built.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            // This injected connection is used directly only by delete and update. The finally
            // blocks from add through update close it on every call, whichever connection the
            // method actually ran on.
            this._Connection = Connection;
            this._configuracion = configuracion;
            // Replaces the SqlServer default with the configured value. The constructor either
            // finishes this assignment or throws, so every method works with the parsed type.
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserta un parciales_constrsuccion en la base de datos
        /// </summary>
        /// <param name="value">instancia a insetar</param>
        /// <returns>resultado de la operación de la operación</returns>
        public int add(ParcialConstruccion value)
        {
            // Stays 0 if anything throws, since the catch blocks only log. Callers can tell a
            // failed insert only by this 0.
            int resultado = 0;

            try
            {
                // A new connection is made for each call from the configuration and _TypeDB. The
                // using block disposes it, so it is separate from _Connection.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper fills @IdGuidParcialConstruccion, @version, @numeroPerLicoAut,
                        // @UUID, @IdGuidComprobante and @Procedencia from the same-named
                        // properties of value. The returned count is the rows inserted, 1 for this
                        // single-row statement.
                        resultado = connection.Execute(SQL_INSERT
                           , param: value
                           , transaction: transaction);

                        // Commit must run before the using block ends. If an exception skips it,
                        // the transaction is disposed uncommitted and the insert is rolled back.
                        transaction.Commit();
                    }
                }

                // Reached only when the whole using block completed, so this success log means the
                // commit ran.
                LoggerService.LogDebug(
                           Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeoutEx)
            {
                // The narrower TimeoutException and SqlException catches must stay ahead of the
                // general Exception catch, or they would never be reached.
                LoggerService.LogError(
                        Messages.TTIMEOUT_EXCEPTION(timeoutEx, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                        Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                        Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // This closes the injected _Connection, not the one used above. That one was
                // already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(
                        Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Inserta un Comprobante en la base de datos
        /// </summary>
        /// <param name="value">instancia a insetar</param>
        /// <returns>resultado de la operación de la operación</returns>
        public async Task<int> addAsync(ParcialConstruccion value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Same flow as add, but the open and the execute are awaited. BeginTransaction
                    // and Commit stay synchronous calls.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The await sits inside the try, so a faulted insert is caught and logged
                        // here like in add, and the task completes with 0.
                        resultado = await connection.ExecuteAsync(SQL_INSERT
                           , param: value
                           , transaction: transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                           Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeoutEx)
            {
                LoggerService.LogError(
                        Messages.TTIMEOUT_EXCEPTION(timeoutEx, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                        Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                        Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(
                        Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Eliminar por UUID
        /// </summary>
        /// <param name="UUIDs">UUID</param>
        /// <returns>resultado de la operación</returns>
        public bool delete(string UUIDs)
        {
            int resultado = 0;

            try
            {

                // Unlike add, this runs on the injected connection with no transaction. It opens
                // the connection here and relies on the finally block to close it.
                _Connection.Open();

                // The UUID is bound as given, without the ConvertToLower.UUID step that findOne
                // applies. Every row with that UUID is removed.
                resultado = _Connection.Execute(SQL_DELETE_WHERE
                   , param: new { UUID = UUIDs });

                LoggerService.LogDebug(
                        Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeoutEx)
            {
                LoggerService.LogError(
                       Messages.TTIMEOUT_EXCEPTION(timeoutEx, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                        Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                        Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(
                        Messages.CONEXION_CLOSE());
            }

            // Two rows removed gives 2 and true. No match, or a logged error, leaves 0 and false.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar todos
        /// </summary>
        /// <returns>resultado de la operación</returns>
        public bool deleteAll()
        {

            int resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    // The transaction covers a single statement, so it commits or rolls back the
                    // whole table delete as one unit.
                    using (var transaction = connection.BeginTransaction())
                    {
                        // No parameters are needed, hence param null. Every row of the table is
                        // removed.
                        resultado = connection.Execute(SQL_DELETE_All
                                       , param: null
                                       , transaction: transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                        Messages.DELETE_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeoutEx)
            {
                LoggerService.LogError(
                        Messages.TTIMEOUT_EXCEPTION(timeoutEx,OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                        Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                        Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(
                        Messages.CONEXION_CLOSE());
            }

            // An already empty table deletes 0 rows, so this returns false just as a failure does.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar where dado procedencia
        /// </summary>
        /// <param name="procedencia">procedencia</param>
        /// <returns>resultado de la operación</returns>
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
                        // Removes every row whose Procedencia equals the argument, whatever its
                        // UUID.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA
                                       , param: new { Procedencia = procedencia }
                                       , transaction: transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                        Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeoutEx)
            {
                // Timeout, SQL and any other exceptions are logged here.
                LoggerService.LogError(
                        Messages.TTIMEOUT_EXCEPTION(timeoutEx, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                        Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                        Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(
                        Messages.CONEXION_CLOSE());
            }

            // True when at least one row from that source was deleted.
            return resultado >= 1;
        }

        /// <summary>
        /// Obtener todos
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ParcialConstruccion> findAll()
        {
            IEnumerable<ParcialConstruccion> resultados = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // buffered true plus ToList reads every row into a list before the
                        // transaction and connection are disposed. The returned sequence can
                        // therefore be enumerated after the connection is gone.
                        resultados = connection.Query<ParcialConstruccion>(SQL_SELECT_All
                                        , param: null,
                                        transaction: transaction,
                                        buffered: true)
                                        .ToList<ParcialConstruccion>();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeoutEx)
            {
                LoggerService.LogError(
                        Messages.TTIMEOUT_EXCEPTION(timeoutEx, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                        Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                        Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(
                        Messages.CONEXION_CLOSE());
            }

            // An empty table yields an empty list, while a logged error yields null, so callers
            // must check for null as well as for no rows.
            return resultados;
        }

        /// <summary>
        /// Obtener por UUIDs
        /// </summary>
        /// <param name="UUIDs">UUID</param>
        /// <returns>resultado de la acción</returns>
        public ParcialConstruccion findOne(string UUIDs)
        {
            ParcialConstruccion resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID goes through ConvertToLower.UUID before binding. This lookup
                        // and delete can therefore send different text for the same input.
                        IEnumerable<ParcialConstruccion> resultados = connection.Query<ParcialConstruccion>(SQL_SELECT_WHERE_UUIDs
                                        , param: new { UUID = ConvertToLower.UUID(UUIDs) },
                                        transaction: transaction,
                                        buffered: true);

                        // The query has no ORDER BY, so when several rows share the UUID, which
                        // one comes first is not fixed. No match gives null.
                        resultado = resultados.FirstOrDefault();
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                        Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeoutEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutEx, OPERACION_ACTUAL));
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
                // This close log carries the operation label, unlike the parameterless form used
                // by the methods above.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;

        }

        /// <summary>
        /// Actulizar ParcialConstruccion
        /// </summary>
        /// <param name="instance">PArcialConstruccion a actulizar</param>
        /// <returns>resultado de la operación</returns>
        public bool update(ParcialConstruccion instance)
        {
            int resultado = 0;
            try
            {
                // No Open call here. When the injected connection is closed, Dapper opens it for
                // the call and closes it again. Rows are matched by UUID alone, and all five other
                // columns are overwritten, IdGuidParcialConstruccion included, so every row
                // sharing that UUID gets the same values.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs
                                , param: instance);

                LoggerService.LogDebug(
                        Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeoutEx)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(timeoutEx, OPERACION_ACTUAL));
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

            // True when at least one row matched the UUID. No match and a logged error both give
            // false.
            return resultado >= 1;
        }

        #region Disposer
        /// <summary>
        /// Destrucción de la insancia de la clase
        /// </summary>
        public void Dispose()
        {
            // Runs the managed clean-up, then tells the GC there is nothing left to finalize.
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Descartar referencias
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    // Only the reference is dropped. The connection object is neither closed nor
                    // disposed here.
                    _Connection = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // SQL_DELETE_WHERE ends in a space, so the concatenation gives "DELETE FROM
                    // parcialConstruccion WHERE UUID = @UUID AND Procedencia = @Procedencia". Both
                    // conditions must hold for a row to be removed. The UUID is normalised as in
                    // findOne, and no transaction is used.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // One catch covers every failure, and there is no finally, so _Connection is not
                // touched and no close is logged.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // At least one row removed gives true. No match or an error gives false.
            return resultado >= 1;
        }

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ParcialConstruccion> findAllProcedencia(string procedencia)
        {
            IEnumerable<ParcialConstruccion> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // ToList materialises the rows before the using block disposes the connection.
                    // A Procedencia with no rows gives an empty list, not null.
                    resultado = connection.Query<ParcialConstruccion>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // Null here means an error was logged, not an empty result.
            return resultado;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public ParcialConstruccion findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            ParcialConstruccion resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The query text filters on UUID only. The Procedencia property in the
                    // parameter object is not referenced by it, so the Procedencia match is done
                    // in memory on the returned rows. For example, with two rows of that UUID
                    // whose Procedencia is "A" and "B", asking for "B" returns the second row and
                    // asking for "C" returns null.
                    resultado = connection.Query<ParcialConstruccion>(SQL_SELECT_WHERE_UUID, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs), Procedencia = procedencia }).FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // Null covers both no matching row and a logged error.
            return resultado;
        }
    }
}
