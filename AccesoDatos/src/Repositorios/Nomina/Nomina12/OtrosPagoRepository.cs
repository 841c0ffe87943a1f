/*
 * Reads and writes the rows of V12OtrosPagos for the IOtrosPagoRepository contract, using Dapper
 * with fixed SQL strings and SqlKata for the two searches that need extra conditions. Most methods
 * create a fresh connection from DBConnection.GetConnection with the stored configuration and
 * database type, run their statement inside a transaction and commit it. delete, findOne and
 * update instead work on the connection passed to the constructor. Each data method catches and
 * logs its errors through LoggerService and returns 0, false or null instead of throwing, except
 * findAnyByUUIRelacionAndUUIDAndProcedencia, which lets exceptions other than timeouts and
 * SqlException reach the caller.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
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
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// MetodosCRUD de la entidad otros pagos
    /// </summary>
    public class OtrosPagoRepository : IOtrosPagoRepository
    {
        #region instrucciones sql
        /// <summary>
        /// OperacionActual
        /// </summary>
        private static string OPERACION_ACTUAL = "V12OtrosPagos";

        /// <summary>
        /// SQL_SELECT_All
        /// </summary>
        private static string SQL_SELECT_All = "Select * From V12OtrosPagos";

        /// <summary>
        /// SQL_SELECT_WHERE_UUIDs: true -> ok
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12OtrosPagos WHERE UUID = @UUID";

        /// <summary>
        /// SQL_SELECT_WHERE_PROCEDENCIA
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM V12OtrosPagos WHERE Procedencia = @Procedencia";
        
        /// <summary>
        /// SQL_SELECT_WHERE_UUIDRelacion: true -> ok
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V12OtrosPagos "
            + " WHERE IdGuidNomina = @IdGuidNomina "
            + " and "
            + " UUID = @UUID "
            + " and "
            + " Procedencia = @Procedencia";

        /// <summary>
        /// SQL_DELETE_All
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM V12OtrosPagos";

        
        /// <summary>
        /// SQL_DELETE_WHERE: true -> ok
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM V12OtrosPagos WHERE UUID = @UUID ";

        /// <summary>
        /// SQL_DELETE_WHERE_PROCEDENCIA
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12OtrosPagos WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12OtrosPagos WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// SQL_INSERT de V12OtrosPagos
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO V12OtrosPagos (TipoOtroPago,Clave,Concepto,Importe,Procedencia, " +
                    "IdGuidOtroPago,IdGuidNomina,UUID) VALUES " +
                    "(@TipoOtroPago,@Clave,@Concepto,@Importe,@Procedencia, @IdGuidOtroPago,@IdGuidNomina,@UUID);";

        /// <summary>
        /// SQL_UPDATE_SET_UUIDs: true -> ok
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
                "UPDATE V12OtrosPagos SET " +
                "TipoOtroPago = @TipoOtroPago, " +
                "Clave = @Clave, " + 
                " Concepto = @Concepto, " + 
                " Importe = @Importe, " +
                "Procedencia = @Procedencia, " +
                "IdGuidOtroPago = @IdGuidOtroPago, " +
                "IdGuidNomina = @IdGuidNomina " +
                " WHERE " + 
                " UUID = @UUID" +
                " and IdGuidOtroPago = @IdGuidOtroPago";
        #endregion

        /// <summary>
        /// Conexión de base de datos
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// configuraciones de BD
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// Tipo de BD
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Constructor para conexiones de base de datos
        /// </summary>
        /// <param name="Connection"></param>
        public OtrosPagoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuracion is not rejected here and fails
            // at the GestorBd read below with a NullReferenceException.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            // Kept for delete, findOne and update, which run on it directly; most finally blocks
            // also close it.
            _Connection = Connection;
            // Kept so that every other method can build its own short-lived connection through
            // DBConnection.GetConnection.
            _configuracion = configuracion;
            // The GestorBd text of the server settings becomes the TypeDB that selects both the
            // per-call connection and the SqlKata compiler, replacing the SqlServer default of the
            // field.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #region Metodos Add

        /// <summary>
        /// add: 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int add(OtroPago value)
        {
            // With one OtroPago the INSERT affects one row, so a successful call returns 1 and any
            // logged failure leaves 0.
            int resultado = 0;

            try
            {
                // A new connection per call, disposed when the using block ends, independent of
                // the injected _Connection.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The connection must be open before BeginTransaction; ADO.NET cannot start a
                    // transaction on a closed connection.
                    connection.Open();
                    /// Abrimos transacción
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper binds the properties of value by name to the @ parameters of
                        // SQL_INSERT and returns the affected row count; if Execute throws, Commit
                        // is skipped and disposing the transaction rolls the insert back.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        /// Commit or rollback
                        transaction.Commit();
                    }
                }
                // Reached only after the insert and the commit finished without an exception, so
                // the debug entry marks a stored row.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                // Handlers go from TimeoutException to SqlException to Exception because C#
                // requires the specific types before the general one; each writes its own message.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                // This is the System.Data.SqlClient type, so errors raised by another database
                // provider fall through to the general handler below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                // Any other error is only logged; nothing is rethrown, so the caller sees just the
                // 0 result.
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the one used above, which its using block
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Either the affected row count or 0; database errors never surface as exceptions from
            // add.
            return resultado;
        }

        /// <summary>
        /// addAsync: async -> SQL
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public async Task<int> addAsync(OtroPago value)
        {
            // Same flow as add, except that opening and inserting are awaited while the
            // transaction is begun and committed synchronously.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    /// Abrimos transacción
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Awaiting ExecuteAsync before Commit keeps the commit after the insert
                        // has completed on the same transaction.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        /// Commit or rollback
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // As in add, only the injected connection is closed; the awaited one was disposed
                // by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // The task completes with 0 rather than faulting when an error was logged.
            return resultado;
        }

        #endregion

        #region Metodos Delete

        /// <summary>
        /// delete: true -> ok
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool delete(string instance)
        {
            int resultado = 0;

            try
            {
                // delete opens the injected connection itself; opening a connection that is
                // already open throws InvalidOperationException, which the general handler logs,
                // leaving 0.
                _Connection.Open();
                // No transaction is passed, so the DELETE runs as its own statement and removes
                // every row carrying that UUID, for example three other-payment lines of one
                // receipt give resultado 3.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance }, null);
            }
            catch (TimeoutException)
            {
                // A timeout here is written at debug level with the delete message rather than
                // through the error log.
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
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
            // True when at least one row was removed; a UUID with no rows and a logged failure
            // both give false.
            return resultado >= 1;
        }

        /// <summary>
        /// deleteAll: true -> ok
        /// </summary>
        /// <returns></returns>
        public bool deleteAll()
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    /// Abrimos transacción
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The unfiltered DELETE removes every row of V12OtrosPagos, all inside one
                        // transaction.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        /// Commit or rollback
                        transaction.Commit();
                    }
                }
                // Logged only when the delete and the commit both succeeded.
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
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
            // An already empty table affects 0 rows, so deleteAll also reports false when nothing
            // failed.
            return resultado >= 1;
        }

        /// <summary>
        /// deleteWhereProcedencia: 
        /// </summary>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Timeouts, SqlException and any other error are logged, and the method returns false.
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    /// Abrimos transacción
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row whose Procedencia equals the argument, whatever its
                        // UUID or IdGuidNomina.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new {Procedencia = procedencia }, transaction);
                        /// Commit or rollback
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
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
            // False also when no row had that Procedencia, not only after an error.
            return resultado >= 1;
        }

        /// <summary>
        /// deleteWhereUUIDAndProcedencia
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    /// Abrimos transacción
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both conditions must match, so a UUID stored under several Procedencia
                        // values loses only the rows of the given one.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, 
                            new { UUID = instance, Procedencia = procedencia }, transaction);
                        /// Commit or rollback
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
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
            // Same rule as the other deletes: at least one removed row means true.
            return resultado >= 1;
        }

        #endregion

        #region Metodos de busqueda

        /// <summary>
        /// findAll: true -> ok
        /// </summary>
        /// <returns></returns>
        public IEnumerable<OtroPago> findAll()
        {
            // Stays null after a logged error, so callers must tell null (failure) apart from an
            // empty list (no rows).
            IEnumerable<OtroPago> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    /// Abrimos transacción
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList yields a List that stays usable after the connection is disposed;
                        // the commit that follows ends a transaction that only read.
                        resultado = connection.Query<OtroPago>(SQL_SELECT_All, null, transaction).ToList();

                        /// Commit or rollback
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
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

            // A List of all rows, possibly empty, or null after a logged error.
            return resultado;
        }

        /// <summary>
        /// findAllProcedenciaFull:--> listo! SQLKata
        /// </summary>
        /// <param name="procedencia"></param>
        /// <param name="parametrosBusquedaSQL"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public IEnumerable<OtroPago> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<OtroPago> resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler picked from _TypeDB emits the SQL dialect of the configured
                    // database, and 30 is the command timeout in seconds for queries run through
                    // this factory.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    // The table is aliased with its own name so that qualified names such as
                    // V12OtrosPagos.Procedencia refer to it.
                    var query = db.Query(OPERACION_ACTUAL + " as " + OPERACION_ACTUAL);

                    // JoinUtil receives the query, the search parameters, the procedencia and the
                    // alias and returns the query to extend; the reassignment matters because the
                    // returned query is the one that runs.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, OPERACION_ACTUAL);

                    /// LAS CONDICIONES SON ESTRICTAS, SOLO SE AGREGAN LA PROCEDENCIA
                    /// ESTO ES PARA EL ESTADO DE CUENTA
                    query = query.Where(OPERACION_ACTUAL + ".Procedencia", procedencia);

                    // Building the SqlKata query does not touch the database, so the connection is
                    // opened only right before the query executes.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction is disposed without a commit; for a SELECT the rollback
                        // on disposal changes no data.
                        resultado = query.Get<OtroPago>(transaction);
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // The injected connection is not closed here; the only connection used was
                // disposed by its using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // The rows SqlKata returned, or null after a logged error.
            return resultado;
        }

        /// <summary>
        /// findAllProcedenciaClaveFull: un registro por tipo de otro pago
        /// </summary>
        /// <param name="procedencia"></param>
        /// <param name="parametrosBusquedaSQL"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public IEnumerable<OtroPago> findAllProcedenciaClaveFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC", bool isClaveSAT = true)
        {
            IEnumerable<OtroPago> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    var query = db.Query($"{OPERACION_ACTUAL} as {OPERACION_ACTUAL}");

                    // Same join step as in findAllProcedenciaFull, so both searches start from the
                    // same filtered set.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, OPERACION_ACTUAL);

                    /// LAS CONDICIONES SON ESTRICTAS, SOLO SE AGREGAN LA PROCEDENCIA
                    /// ESTO ES PARA EL ESTADO DE CUENTA
                    query = query.Where($"{OPERACION_ACTUAL}.Procedencia", procedencia);

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Reads the full rows first; the reduction to one row per TipoOtroPago
                        // happens in memory below.
                        resultado = query.Get<OtroPago>(transaction);
                    }

                    /// Por dplicidad de concepto
                    if (resultado != null)
                    {
                        // Rows are grouped by TipoOtroPago and one row of each group becomes a new
                        // OtroPago holding only TipoOtroPago and Concepto, every other property
                        // left at its default; for example rows (001, A), (001, B) and (002, C)
                        // yield two items, 001 with A or B and 002 with C, and with PLINQ the
                        // order of the items is not fixed by this code.
                        resultado = resultado.AsParallel().Distinct().GroupBy(x => x.TipoOtroPago).Select(y => new { Concepto = y.First()}).Select(z => new OtroPago() { TipoOtroPago = z.Concepto.TipoOtroPago, Concepto = z.Concepto.Concepto }).ToList();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            
            // One reduced OtroPago per TipoOtroPago, or null after a logged error.
            return resultado;
        }

        /// <summary>
        /// findAllProcedencia: true -> ok
        /// </summary>
        /// <param name="procedencia"></param>
        /// <returns></returns>
        public IEnumerable<OtroPago> findAllProcedencia(string procedencia)
        {
            IEnumerable<OtroPago> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    /// Abrimos transacción
                    using (var transaction = connection.BeginTransaction())
                    {
                        // A plain Dapper query with no JoinUtil step, matching only Procedencia
                        // and returning full rows.
                        resultado = connection.Query<OtroPago>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();

                        /// Commit or rollback
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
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

            // Full rows for that Procedencia, an empty list when none exist, or null after a
            // logged error.
            return resultado;
        }

        /// <summary>
        /// findAnyByUUIRelacionAndUUIDAndProcedencia: true -> ok
        /// </summary>
        /// <param name="UUIDRelacion"></param>
        /// <param name="UUID"></param>
        /// <returns></returns>
        public IEnumerable<OtroPago> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            // Only TimeoutException and SqlException are handled here; any other exception reaches
            // the caller once the finally block has run.
            IEnumerable<OtroPago> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    /// Abrimos transacción
                    using (var transaction = connection.BeginTransaction())
                    {
                        // UUIDRelacion is compared with the IdGuidNomina column and UUID with
                        // UUID, both after ConvertToLower.UUID, while Procedencia is bound
                        // unchanged.
                        resultado = connection.Query<OtroPago>(SQL_SELECT_WHERE_UUIDRelacion,
                            new
                            {
                                IdGuidNomina = ConvertToLower.UUID(UUIDRelacion),
                                UUID = ConvertToLower.UUID(UUID),
                                Procedencia = procedencia
                            }, transaction).ToList();

                        /// Commit or rollback
                        transaction.Commit();
                    }

                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException exh)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(exh, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // null after a logged timeout or SqlException; an empty list when no row matched all
            // three conditions.
            return resultado;
        }

        /// <summary>
        /// findOne: true -> ok
        /// </summary>
        /// <param name="UUIDs"></param>
        /// <returns></returns>
        public OtroPago findOne(string UUIDs)
        {
            OtroPago resultado = null;
            try
            {
                // Uses the injected connection like delete; if it is already open, Open throws and
                // the general handler logs it, so the method returns null.
                _Connection.Open();
                // FirstOrDefault takes the first of possibly several rows with that UUID, or null
                // when none match; without ORDER BY the database decides which row comes first.
                resultado = _Connection.Query<OtroPago>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, null).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException tm)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tm, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // The injected connection is closed whether the lookup succeeded or failed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // The found OtroPago, or null for no match and for any logged error alike.
            return resultado;
        }

        #endregion

        #region Metodos Update

        /// <summary>
        /// update: true -> ok
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public bool update(OtroPago instance)
        {
            int resultado = 0;
            // The connection is not opened here; Dapper opens a closed connection for the command
            // and closes it afterwards, so update works after other methods have closed
            // _Connection.
            try
            {
                // Only the line matching both UUID and IdGuidOtroPago is overwritten. The other
                // lines of the same receipt keep their values.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException tm)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tm, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException exs)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(exs, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closing a connection that Dapper already closed has no further effect.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // True when the UUID and IdGuidOtroPago pair matched a row; the SET assigns
            // IdGuidOtroPago its own value and leaves UUID out, so neither key changes.
            return resultado >= 1;
        }
        #endregion
    }
}
