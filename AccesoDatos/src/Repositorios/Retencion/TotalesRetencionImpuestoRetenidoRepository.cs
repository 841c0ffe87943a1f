/*
 * Reads and writes rows of the TotalesImpuestoRetenidoRetencion table, which holds withheld-tax
 * totals (base, tax, amount, payment type) keyed by UUID and tagged with a Procedencia. Most
 * methods bind a fixed SQL string with Dapper. findAllProcedenciaFull instead builds a SqlKata
 * query with a join. The constructor turns the configured database engine into _TypeDB. Most
 * methods then open their own connection from DBConnection.GetConnection with that configuration
 * and type; delete is the one that uses the injected connection. Each method catches and logs
 * exceptions from its database work and returns 0, false or null instead, so callers see failures
 * only through those defaults and the log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata.Execution;
using AccesoDatos.src.Contratos.Retencion;

namespace AccesoDatos.src.Repositorios.Retencion
{
    public class TotalesRetencionImpuestoRetenidoRepository : ITotalesRetencionImpuestoRetenidoRepository
    {

        /// <summary>
        /// Las variables globales de la clase.
        /// </summary>
        private static string OPERACION_ACTUAL = "TotalesImpuestoRetenidoRetencion";

        /// <summary>
        /// Filters on Procedencia only, so all rows of one source come back whatever their UUID.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = @"SELECT"
                                + "  *" //Se obtiene el objeto completo con sus variables.
                                + "  FROM"
                                + " TotalesImpuestoRetenidoRetencion"
                                + "  WHERE Procedencia = @Procedencia";

        private static string SQL_INSERT = @"INSERT INTO TotalesImpuestoRetenidoRetencion "
                                        + "(BaseRet,"
                                        + "ImpuestoRet,"
                                        + "MontoRet,"
                                        + "TipoPagoRet,"
                                        + "IdGuidTotalesRetencion,"
                                        + "UUID,Procedencia)"
                                        + "values("
                                        + "@BaseRet,"
                                        + "@ImpuestoRet,"
                                        + "@MontoRet,"
                                        + "@TipoPagoRet,"
                                        + "@IdGuidTotalesRetencion,"
                                        + "@UUID,@Procedencia); ";

        /// <summary>
        /// Matches on UUID alone and rewrites Procedencia too, so one call changes every row
        /// sharing that UUID and can move a row to another Procedencia.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE"
                                                    + " TotalesImpuestoRetenidoRetencion"
                                                    + " SET "
                                                    + "BaseRet= @BaseRet,"
                                                    + " ImpuestoRet = @ImpuestoRet,"
                                                    + " MontoRet = @MontoRet,"
                                                    + " TipoPagoRet = @TipoPagoRet,"
                                                    + " IdGuidTotalesRetencion = @IdGuidTotalesRetencion,"
                                                    + " Procedencia = @Procedencia "
                                                    + "WHERE "
                                                    + " UUID = @UUID";

        private static string SQL_DELETE_WHERE = "DELETE FROM TotalesImpuestoRetenidoRetencion WHERE UUID = @UUID "; //Sentencia sql delete where UUIDS (un registro).

        /// <summary>
        /// No WHERE clause, so it clears the whole table, not only one Procedencia.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM TotalesImpuestoRetenidoRetencion"; //Sentencia sql delete all (Todos los registros).

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM TotalesImpuestoRetenidoRetencion WHERE "
                                        + " Procedencia = @Procedencia ";

        private static string SQL_SELECT_All = "Select * From TotalesImpuestoRetenidoRetencion";//Sentencia sql select all.

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM TotalesImpuestoRetenidoRetencion WHERE UUID = @UUID";//Sentencia sql select where UUIDs (un registro).

        /// <summary>
        /// Injected connection, used for the work of delete; the other methods only call Close on
        /// it.
        /// </summary>
        private IDbConnection _Connection;

        private Configuracion _configuracion;

        /// <summary>
        /// Starts as SqlServer but the constructor always replaces it with the engine parsed from
        /// the configuration; it chooses both the connection kind and the SqlKata compiler.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// </summary>
        /// <param name="Connection"></param>
        public TotalesRetencionImpuestoRetenidoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuracion fails on the next lines at
            // configuracion.Server with a NullReferenceException.
            if (Connection == null) throw new ArgumentNullException("A valid database connection is required");
            this._Connection = Connection;
            this._configuracion = configuracion;
            // The engine name comes from configuracion.Server.GestorBd, so switching databases is
            // a configuration change, not a code change.
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Método que agrega un registro a la base de datos.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int add(TotalesRetencionImpuestoRetenido value)
        {
            // Stays 0 when anything throws, which is what the caller gets back on failure.
            int res = 0;
            try
            {
                using (var conn = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conn.Open();
                    // If Execute throws, the transaction is disposed without Commit, so the insert
                    // is rolled back before the error is logged.
                    using (var transaction = conn.BeginTransaction())
                    {
                        // Execute returns the affected row count, so a successful single insert
                        // yields 1.
                        res = conn.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                Common.Loggin.LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return res;
        }

        /// <summary>
        /// Same insert as add, awaited for the open and the execute; the commit itself is
        /// synchronous.
        /// </summary>
        public async Task<int> addAsync(TotalesRetencionImpuestoRetenido value)
        {
            // 0 is returned when the open, the insert or the commit throws, after the error is
            // logged.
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
                Common.Loggin.LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Método para eliminar un registro de la base de datos where UUIDs.
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool delete(string instance)
        {

            // Unlike the other methods, this one works on the injected _Connection: it opens it
            // here and closes it in finally, so the connection must be closed on entry. If it is
            // already open, Open throws, the error is logged and false is returned.
            int res = 0;
            try
            {
                this._Connection.Open();
                // The UUID is bound exactly as given, without the ConvertToLower.UUID call that
                // findOne and deleteWhereUUIDAndProcedencia make.
                res = this._Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // True only when at least one row went; a UUID with no row gives false, the same as an
            // error.
            return res >= 1;
        }

        /// <summary>
        /// Método que borra todos los registros de la tabla. 
        /// </summary>
        /// <returns></returns>
        public bool deleteAll()
        {
            // An empty table deletes 0 rows, so deleteAll returns false there although nothing
            // failed.
            int res = 0;
            try
            {
                using (var conn = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        // Null parameters are fine because SQL_DELETE_All has no placeholders.
                        res = conn.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                Common.Loggin.LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return res >= 1;
        }

        /// <summary>
        /// Método que borra todos los registros con esta procedencia de la tabla.
        /// </summary>
        /// <returns></returns>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Counts rows of every UUID with this Procedencia; 3 matching rows give res = 3 and
            // true, none gives false.
            int res = 0;
            try
            {
                using (var conn = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        res = conn.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                        {

                            Procedencia = procedencia
                        }, transaction);
                        transaction.Commit();
                    }
                }

                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return res >= 1;
        }

        /// <summary>
        /// Método para recuperar todos los registros de la tabla.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TotalesRetencionImpuestoRetenido> findAll()
        {
            // Null marks an error; a table with no rows gives an empty list instead, so callers
            // can tell the two apart.
            IEnumerable<TotalesRetencionImpuestoRetenido> res = null;
            try
            {
                using (var conn = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        // buffered: true plus ToList reads every row before the connection is
                        // disposed, so the caller can enumerate after this method returns.
                        res = conn.Query<TotalesRetencionImpuestoRetenido>(SQL_SELECT_All, null, transaction: transaction, buffered: true)
                                       .ToList();
                        transaction.Commit();
                    }
                }

                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return res;
        }

        /// <summary>
        /// Método para recuperar todos los registros de la tabla from procedencia.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TotalesRetencionImpuestoRetenido> findAllProcedencia(string procedencia)
        {
            // As in findAll, null means a logged error and an empty list means no row has this
            // Procedencia.
            IEnumerable<TotalesRetencionImpuestoRetenido> res = null;
            try
            {
                using (var conn = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        // The anonymous object's Procedencia property fills @Procedencia in
                        // SQL_SELECT_WHERE_PROCEDENCIA.
                        res = conn.Query<TotalesRetencionImpuestoRetenido>(SQL_SELECT_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia

                        }, transaction: transaction, buffered: true)
                                       .ToList();
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return res;
        }

        /// <summary>
        /// Returns the rows of one Procedencia together with the joined columns that JoinUtil adds.
        /// orderBy defaults to "ASC" and is passed straight to the join helper.
        /// </summary>
        public IEnumerable<TotalesRetencionImpuestoRetenido> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<TotalesRetencionImpuestoRetenido> res = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    // The compiler from KataCompilerFactory must match _TypeDB so the generated
                    // SQL fits the engine the connection talks to.
                    QueryFactory db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB));
                    // Entidad principal que contiene los datos
                    var query = db.Query("TotalesImpuestoRetenidoRetencion as TotalesImpuestoRetenidoRetencion");

                    // The join is applied before the Procedencia filter so the joined invoice
                    // columns, chosen by procedencia, come back with each row; the sort direction
                    // is the orderBy the caller gives.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "TotalesImpuestoRetenidoRetencion", orderBy);

                    // Qualified with the table alias so the filter stays unambiguous once the
                    // joined tables are in the FROM clause.
                    query = query.Where("TotalesImpuestoRetenidoRetencion.Procedencia", procedencia);


                    // Building the SqlKata query does not touch the database, so the connection
                    // only has to be open before Get runs it.
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Get compiles the built query for the engine and runs it inside the
                        // transaction, mapping each row to TotalesRetencionImpuestoRetenido.
                        res = query.Get<TotalesRetencionImpuestoRetenido>(transaction, 100000000);
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return res;
        }

        /// <summary>
        /// Método para buscar un registro por UUIDs.
        /// </summary>
        /// <param name="UUIDs"></param>
        /// <returns></returns>
        public TotalesRetencionImpuestoRetenido findOne(string UUIDs)
        {
            // Null is returned both when no row has the UUID and when an error was logged.
            TotalesRetencionImpuestoRetenido res = null;
            try
            {
                using (var conn = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    conn.Open();
                    using (var transaction = conn.BeginTransaction())
                    {
                        // The UUID is passed through ConvertToLower.UUID before binding, and
                        // FirstOrDefault keeps only the first match if several rows share it.
                        res = conn.Query<TotalesRetencionImpuestoRetenido>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction: transaction, buffered: true)
                                       .FirstOrDefault();
                        transaction.Commit();
                    }
                }


                Common.Loggin.LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException te)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(te, OPERACION_ACTUAL));
            }
            catch (SqlException se)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(se, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                // This is the only CONEXION_CLOSE call that is given the operation name.
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return res;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public TotalesRetencionImpuestoRetenido findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            TotalesRetencionImpuestoRetenido resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Fetches every row of the UUID and picks the Procedencia in memory: rows (u,
                    // "A") and (u, "B") with procedencia "B" return the second. The comparison is
                    // ordinal and case-sensitive, so "b" would match neither.
                    resultado = connection.Query<TotalesRetencionImpuestoRetenido>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) })
                        .FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Overwrites the row of the instance's UUID; true when a row changed, false when none did
        /// or an error was logged.
        /// </summary>
        public bool update(TotalesRetencionImpuestoRetenido instance)
        {
            // Holds the count from Execute, which SQL_UPDATE_SET_UUIDs makes the number of rows
            // with the instance's UUID.
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Every @ parameter, including UUID in the WHERE clause, is read from instance
                    // unchanged, without ConvertToLower.UUID, so the stored UUID must match the
                    // instance's value as given.
                    resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // Stays 0 when nothing matches or an error is caught, and both cases return false.
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The concatenation runs "DELETE FROM TotalesImpuestoRetenidoRetencion WHERE
                    // UUID = @UUID AND Procedencia = @Procedencia", so rows of the same UUID under
                    // another Procedencia are kept.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
