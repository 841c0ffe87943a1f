/*
 * Runs insert, update, delete and select statements against the BlackContribuyentes table through
 * Dapper, with the SQL text held in the private static strings at the end of the class. Every
 * public method follows the same path. It asks DBConnection.GetConnection for a connection using
 * the stored configuration and database type, opens it, begins a transaction, runs one statement,
 * commits, and lets the using blocks dispose the transaction and connection. Any exception is
 * caught, logged through LoggerService and swallowed, so callers get 0, false or null instead of
 * an exception. The constructor must run first because it sets the configuration and database type
 * that every call reads.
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
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.ListaNegra;
using Common.src.Model.Configuraciones;
using Dapper;
using AccesoDatos.src.Contratos.Lista_Negra;
using AccesoDatos.src.Contratos.OrigenProdencia;
using Common.src.Enum;
using System.Data.Common;

namespace AccesoDatos.src.Repositorios.Lista_negra
{
    /// <summary>
    /// Implementa la interfaz <see cref="IBlackContribuyenteRepository" />
    /// que enumera todos los metodos que realiza el CRUD con la tabla BlackContribuyentes
    /// </summary>
    public class BlackContribuyenteRepository : IBlackContribuyenteRepository
    {
        /// <summary>
        /// Holds the connection given to the constructor. No statement in this class runs on it.
        /// The finally blocks only call Close on it, and each query uses its own connection from
        /// DBConnection.GetConnection.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Configuration passed, together with _TypeDB, to DBConnection.GetConnection on every
        /// call; the constructor also reads Server.GestorBd from it.
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// The SqlServer initializer is always replaced in the constructor by the value parsed from
        /// the configuration, so this default never reaches a query.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        
        /// <summary>
        /// Constructor Obtiene la conexion a la bd.
        /// </summary>
        /// <param name="Connection">valida que haya cadena de conexion.</param>
        public BlackContribuyenteRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only Connection is checked for null; a null configuracion gets past this check and
            // then throws a NullReferenceException when Server is read a few lines below.
            if (Connection == null)
                throw new ArgumentNullException(paramName: "A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // Turns the GestorBd text from the configuration into a TypeDB once, so each later
            // call to DBConnection.GetConnection receives the same database type without parsing
            // it again.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Manda llamar el INSERT INTO de la tabla al crear un nuevo contribuyente.
        /// </summary>
        /// <param name="value"> recibe un objeto con los datos a insertar.</param>
        /// <returns>regreso de datos.</returns>
        public int add(BlackContribuyentes value)
        {
            // Stays 0 when any exception is caught, so a failed insert and an insert that affected
            // no rows both return 0 to the caller.
            int resultado = 0;
            try
            {
                // The using block disposes the connection that GetConnection returns when the call
                // ends, whether the statement succeeds or throws.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    // If Execute throws, Commit is skipped and the transaction is disposed without
                    // being committed, so the insert does not persist.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper fills each @name in SQL_INSERT from the property of value with
                        // the same name, so BlackContribuyentes needs a property for each of the
                        // eleven parameters. The result is the affected row count, which is 1 for
                        // this single-row insert.
                        resultado = connection.Execute(sql: SQL_INSERT, transaction: transaction, param: value);

                        // Commit has to run before the using block ends; if it is removed,
                        // disposal closes the transaction without saving the row.
                        transaction.Commit();
                    }
                }

                // This line runs only after both using blocks have closed without an exception, so
                // the success message is never logged for a failed insert.
                LoggerService.LogDebug(
                    message: Messages.add(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );

            }
            catch (TimeoutException ex)
            {
                // TimeoutException, SqlException and every other exception each get their own log
                // message, and none of them is rethrown. Execution carries on to the finally block
                // and then returns resultado, which is still 0.
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                // This general catch has to stay after the two specific ones, because C# rejects a
                // catch clause placed after a clause that already catches its base type.
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                // Runs on both success and failure. It closes the connection from the constructor,
                // not the one the statement used, which the using block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // For example, a successful insert returns 1, while a timeout returns 0 after the
            // error has been logged.
            return resultado;
        }

        /// <summary>
        /// Metodo asincrono que manda llamar el INSERT INTO de la tabla al crear un nuevo contribuyente.
        /// </summary>
        /// <param name="value"> recibe un objeto con los datos a insertar.</param>
        /// <returns>regreso de datos.</returns>
        public async Task<int> addAsync(BlackContribuyentes value)
        {
            // Same contract as add. 0 comes back whenever an exception is caught, so awaiting this
            // task never throws for database errors.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Opens the connection without blocking the calling thread. The transaction
                    // that follows is started synchronously with BeginTransaction.
                    await connection.OpenAsync();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ExecuteAsync binds the same properties of value to SQL_INSERT as the
                        // synchronous add does and yields the affected row count.
                        resultado = await connection.ExecuteAsync(sql: SQL_INSERT, transaction: transaction, param: value);

                        // The commit comes after the awaited insert has finished, so the row is
                        // committed only if the insert completed without throwing.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    message: Messages.add(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                // The finally block also runs when the awaited call faults, because an exception
                // from an await is rethrown at that point and caught above.
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }       

        /// <summary>
        /// Metodo que manda a llamar el DELETE FROM de la tabla, segun el RFC.
        /// </summary>
        /// <param name="instance">Recibe el RFC del contribuyente.</param>
        /// <returns>regreso de una bandera sobre el estado del proceso de eliminacion.</returns>
        public bool delete(string instance)
        {
            // Number of rows removed for the given RFC. It is turned into the boolean result at
            // the end.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The anonymous object has one property, RFC, which fills @RFC in
                        // SQL_DELETE_WHERE. Every row whose RFC equals instance is deleted, so
                        // duplicate RFC rows are all removed together.
                        resultado = connection.Execute(
                            sql: SQL_DELETE_WHERE,
                            transaction: transaction,
                            param: new
                            {
                                RFC = instance
                            }
                        );

                        transaction.Commit();
                    }
                }

                // This DELETE message is logged even when no row matched, since reaching this line
                // only means the statement did not throw.
                LoggerService.LogDebug(
                    message: Messages.DELETE(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // Any count of 1 or more gives true. For example, two rows sharing the RFC give
            // resultado 2 and return true. An RFC with no rows, or a caught exception, gives 0 and
            // returns false.
            return resultado >= 1;
        }

        /// <summary>
        /// Metodo que manda a llamar el DELETE FROM de todos los registros de la tabla.
        /// </summary>
        /// <returns>regreso de una bandera sobre el estado del proceso de eliminacion.</returns>
        public bool deleteAll()
        {
            // Receives the number of rows SQL_DELETE_All removed from the whole table.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // param is null because SQL_DELETE_All has no parameters; the statement
                        // removes every row of BlackContribuyentes inside this one transaction.
                        resultado = connection.Execute(
                            sql: SQL_DELETE_All,
                            transaction: transaction,
                            param: null
                        );

                        // Commits the removal of all rows at once. If Execute throws first,
                        // nothing is committed and the table keeps its rows.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    message: Messages.DELETE_ALL(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // Returns false both for a table that was already empty, where 0 rows were removed,
            // and for a failure, so false alone does not show which case happened.
            return resultado >= 1;
        }
        
        /// <summary>
        /// Metodo asincrono que manda a llamar el DELETE FROM de la tabla, segun el RFC.
        /// </summary>
        /// <param name="instance">Recibe el RFC del contribuyente.</param>
        /// <returns>regreso de una bandera sobre el estado del proceso de eliminacion.</returns>
        public async Task<bool> deleteAsync(string instance)
        {
            // Asynchronous form of delete; it uses the same SQL_DELETE_WHERE and the same rule
            // that at least one removed row means true.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Binds instance to @RFC through the anonymous object's RFC property,
                        // exactly as the synchronous delete does.
                        resultado = await connection.ExecuteAsync(
                            sql: SQL_DELETE_WHERE,
                            transaction: transaction,
                            param: new
                            {
                                RFC = instance
                            }
                        );

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    message: Messages.DELETE(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // Returns true only when the awaited delete removed at least one row and no exception
            // was caught.
            return resultado >= 1;
        }
        

        /// <summary>
        /// Metodo para eliminar registros segun un origenProcedencia.
        /// </summary>
        /// <param name="origenProcedencia">Recibe el origen de procedencia como parametro.</param>
        /// <returns>regreso de una bandera sobre el estado del proceso de eliminacion.</returns>
        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            // Number of rows whose OrigenProcedencia matched and were deleted.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The OrigenProcedencia property fills @OrigenProcedencia, so every row
                        // carrying that origin is removed in one statement, however many there
                        // are.
                        resultado = connection.Execute(
                            sql: SQL_DELETE_WHERE_ORIGEN_PROCEDENCIA,
                            transaction: transaction,
                            param: new
                            {
                                OrigenProcedencia = origenProcedencia
                            }
                        );

                        // All matching rows are removed together at this commit; if the statement
                        // throws, none of them are removed.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    message: Messages.DELETE(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                // This finally block only logs the close message; the connection used by the
                // statement was already disposed by its using block.
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // For example, three rows with the given origin give resultado 3 and return true,
            // while an origin with no rows returns false.
            return resultado >= 1;
        }
        

        /// <summary>
        /// Metodo que manda a llamar el SELECT * FROM.
        /// </summary>
        /// <returns>regreso de todas las instancias de la tabla.</returns>
        public IEnumerable<BlackContribuyentes> findAll()
        {
            // Stays null when an exception is caught, so callers must tell a null result (a
            // failure) apart from an empty list (an empty table).
            IEnumerable<BlackContribuyentes> lista = null;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList copies the rows into a list while the connection is still open.
                        // Dapper maps each column to the BlackContribuyentes property of the same
                        // name.
                        lista = connection.Query<BlackContribuyentes>(
                            sql: SQL_SELECT_All,
                            transaction: transaction,
                            param: null
                        ).ToList();

                        // Commits a transaction that only read data; this keeps the same
                        // begin-and-commit sequence that the writing methods use.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    message: Messages.SELECT_ALL(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // Returns the filled list on success, an empty list for an empty table, or null after
            // a caught exception.
            return lista;
        }

        /// <summary>
        /// Metodo asincrono que manda a llamar el SELECT * FROM.
        /// </summary>
        /// <returns>regreso de todas las instancias de la tabla.</returns>
        public async Task<IEnumerable<BlackContribuyentes>> findAllAsync()
        {
            // As in findAll, null here means an exception was caught and logged, not that the
            // table is empty.
            IEnumerable<BlackContribuyentes> lista = null;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper's QueryAsync buffers by default, so every row has been read
                        // before the using blocks dispose the transaction and connection.
                        lista = await connection.QueryAsync<BlackContribuyentes>(
                            sql: SQL_SELECT_All,
                            transaction: transaction,
                            param: null
                        );

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    message: Messages.SELECT_ALL(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // The returned sequence needs no open connection to enumerate, because its rows were
            // already buffered inside the using block.
            return lista;
        }       

        /// <summary>
        /// Metodo que manda a llamar el SELECT * FROM con el where.
        /// </summary>
        /// <param name="RFC">Recibe el RFC del contribuyente como parametro.</param>
        /// <returns>regreso de la instancia encontrada.</returns>
        public BlackContribuyentes findOne(string RFC)
        {
            // Stays null both when no row has this RFC and when an exception is caught.
            BlackContribuyentes resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The shorthand new { RFC } makes a property named RFC that fills @RFC.
                        // FirstOrDefault then keeps only the first matching row, or null if there
                        // is none, so any duplicate RFC rows after the first are dropped.
                        resultado = connection.Query<BlackContribuyentes>(
                            sql: SQL_SELECT_WHERE_UUIDs,
                            transaction: transaction,
                            param: new
                            {
                                RFC
                            }
                        ).FirstOrDefault();

                        // The method logs no success message. Only errors and the close message
                        // appear in the log for this lookup.
                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // For example, an RFC present in two rows returns whichever row the database sent
            // first, and an unknown RFC returns null.
            return resultado;
        }

        /// <summary>
        /// Metodo asincrono que manda a llamar el SELECT * FROM con el where.
        /// </summary>
        /// <param name="RFC">Recibe el RFC del contribuyente como parametro.</param>
        /// <returns>regreso de la instancia encontrada.</returns>
        public async Task<BlackContribuyentes> findOneAsync(string RFC)
        {
            // Same result rule as findOne: the matching row, or null when there is no match or an
            // exception is caught.
            BlackContribuyentes valor = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // QueryFirstOrDefaultAsync gives back the first row mapped to
                        // BlackContribuyentes, or the type's default value (null) when no row
                        // matches.
                        valor = await connection.QueryFirstOrDefaultAsync<BlackContribuyentes>(
                            sql: SQL_SELECT_WHERE_UUIDs,
                            transaction: transaction,
                            param: new
                            {
                                RFC
                            }
                        );

                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // Returns valor, which is still null unless the awaited query found a row.
            return valor;
        }

        /// <summary>
        /// Metodo asincrono que nos regresa los registros que cumplen las condiciones agregadas a la consulta
        /// </summary>
        /// <param name="whereConditions">Condiciones que se agregan al final de la consulta</param>
        /// <returns>Lista de los registros encontrados</returns>
        public async Task<IEnumerable<BlackContribuyentes>> findWHereAsync(string whereConditions)
        {
            // Null after a caught exception; an empty sequence when the conditions match no row.
            IEnumerable<BlackContribuyentes> lista = null;

            try
            {
                // whereConditions is appended straight after the select text with no space added,
                // so the caller has to supply its own leading space and keyword. For example, "
                // WHERE IsLCO = 1" produces "SELECT * FROM BlackContribuyentes WHERE IsLCO = 1".
                // An empty string selects the whole table.
                string sql = $"{BlackContribuyenteRepository.SQL_SELECT_All}{whereConditions}";

                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // param is null, so any values in the condition have to be written into
                        // whereConditions itself; the query has no @ parameters for Dapper to
                        // bind.
                        lista = await connection.QueryAsync<BlackContribuyentes>(
                            sql: sql,
                            transaction: transaction,
                            param: null
                        );

                        transaction.Commit();
                    }
                }

                // Logs with the same message helper that add uses, after the select has finished
                // without an exception.
                LoggerService.LogDebug(
                    message: Messages.add(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // The rows are buffered by QueryAsync, so this result can be enumerated after the
            // connection has been disposed.
            return lista;
        }

        /// <summary>
        /// Manda llamar el UPDATE SET de la tabla al actualizar un nuevo contribuyente.
        /// </summary>
        /// <param name="instance"> recibe un objeto con los datos a actualizar.</param>
        /// <returns>regreso de datos.</returns>
        public bool update(BlackContribuyentes instance)
        {
            // Number of rows whose RFC matched and whose other columns were overwritten.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper fills every @ parameter of SQL_UPDATE_SET_UUIDs from the
                        // same-named property of instance. RFC is used only to pick the rows, so
                        // this method cannot change a row's RFC.
                        resultado = connection.Execute(
                            sql: SQL_UPDATE_SET_UUIDs,
                            transaction: transaction,
                            param: instance
                        );

                        // The new values are saved only when Commit runs; if Execute throws, the
                        // row keeps its old values.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    message: Messages.UPDATE(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // Returns true when at least one row had the given RFC. For example, an instance whose
            // RFC is not in the table updates 0 rows and returns false.
            return resultado >= 1;
        }

        /// <summary>
        /// Metodo que nos sirve para actualizar el origen de procedencia de los registros
        /// </summary>
        /// <param name="origenProcedencia">Nuevo origen de procedencia de los registros</param>
        /// <param name="origenProcedenciaTodos">Origen de procedencia de los registros que van a ser actualizados</param>
        /// <returns>Regresa true si se actualizo al menos un registro, de lo contrario regresa false</returns>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            // Number of rows moved from the old origin to the new one.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // OrigenProcedenciaTodos selects the rows and OrigenProcedencia is the
                        // value written into them. For example, passing "B" and "A" turns every
                        // row with origin A into origin B. If both arguments are equal, the rows
                        // are rewritten with the same value and still count as updated.
                        resultado = connection.Execute(
                            sql: SQL_UPDATE_SET_OrigenProcedencia,
                            transaction: transaction,
                            param: new
                            {
                                OrigenProcedencia = origenProcedencia,
                                OrigenProcedenciaTodos = origenProcedenciaTodos,
                            }
                        );

                        // All matching rows change together at this commit; after a failure none
                        // of them change.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(
                    message: Messages.UPDATE(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                // This finally block logs the close message only; the statement's connection was
                // already disposed by its using block.
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // Any positive count returns true. For example, when no row has origin A, resultado is
            // 0 and the result is false.
            return resultado >= 1;
        }
        
        /// <summary>
        /// Metodo que nos sirve para buscar los registro que se filtren por origen procedencia
        /// </summary>
        /// <param name="OrigenProcedencia">Origen del registro el cual nos van a permitir o no Buscar</param>
        /// <returns>Nos regresa una lista de lo ue se buscaron con respecto al parametro de entrada de origen de procedencia</returns>
        public IEnumerable<BlackContribuyentes> findWhereOrigenProcedencia(string OrigenProcedencia)
        {
            // Null after a caught exception; an empty list when no row has the requested origin.
            IEnumerable<BlackContribuyentes> lista = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The shorthand new { OrigenProcedencia } takes its property name from the
                        // parameter, which matches @OrigenProcedencia. ToList reads every matching
                        // row before the connection closes.
                        lista = connection.Query<BlackContribuyentes>(
                            sql: SQL_SELECT_WHERE_PROCEDENCIA,
                            transaction: transaction,
                            param: new
                            {
                                OrigenProcedencia
                            }
                        ).ToList();

                        transaction.Commit();
                    }
                }

                // Reuses the SELECT_ALL message, so in the log this filtered read looks the same
                // as findAll.
                LoggerService.LogDebug(
                    message: Messages.SELECT_ALL(OPERACION_ACTUAL),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(
                    message: Messages.TTIMEOUT_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(
                    message: Messages.SQL_EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            catch (Exception ex)
            {
                LoggerService.LogError(
                    message: Messages.EXCEPTION(
                        ex: ex,
                        value: OPERACION_ACTUAL
                    ),
                    tipoLog: TipoLog.LOG_INFO
                );
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(message: AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            // The list holds every row whose origin equals the argument, in the order the database
            // returned them.
            return lista;
        }


        #region CONSTANTES & VARIABLES

        /// <summary>
        /// Passed as the value to every Messages helper, so each log line from this class names the
        /// table it worked on.
        /// </summary>
        private static string OPERACION_ACTUAL = "BlackContribuyentes";

        /// <summary>
        /// Query para seleccionar toda los registros de la tabla
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM BlackContribuyentes";

        /// <summary>
        /// Query para obtener un contribuyente de la lista Negra segun su RFC
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM BlackContribuyentes WHERE RFC = @RFC";

        /// <summary>
        /// Query para eliminar todos los registros de la tabla de Lista Negra
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM BlackContribuyentes";

        /// <summary>
        /// Query para obtener todos los contribuyentes de la Lista Negra segun su origen de procedencia
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM BlackContribuyentes WHERE OrigenProcedencia = @OrigenProcedencia";

        /// <summary>
        /// Variable para eliminar un contribuyente de la lista Negra segun su RFC
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM BlackContribuyentes WHERE RFC = @RFC ";

        /// <summary>
        /// Variable para eliminar todos los contribuyentes de la lista Negra segun su origen de procedencia
        /// </summary>
        private static string SQL_DELETE_WHERE_ORIGEN_PROCEDENCIA = "DELETE FROM BlackContribuyentes WHERE OrigenProcedencia = @OrigenProcedencia ";

        /// <summary>
        /// Variable para actualizar origen de procedencia de los contribuyentes de la lista Negra
        /// </summary>
        private static string SQL_UPDATE_SET_OrigenProcedencia = "UPDATE BlackContribuyentes " +
            "SET OrigenProcedencia = @OrigenProcedencia " +
            "WHERE OrigenProcedencia = @OrigenProcedenciaTodos ";

        /// <summary>
        /// Variable para insertar un contribuyente de la lista Negra
        /// </summary>
        private static string SQL_INSERT =
            "INSERT INTO BlackContribuyentes " +
            "(RFC,RazonSocial,TipoPersona,IsCreditos,IsLocalizaciones,IsOperacionesInexistentes,FechaActualizacion,IsEstatusSAT,IsLCO,OrigenProcedencia,IdGuidContribuyente)" +
            "VALUES " +
            "(@RFC,@RazonSocial,@TipoPersona,@IsCreditos,@IsLocalizaciones,@IsOperacionesInexistentes,@FechaActualizacion,@IsEstatusSAT,@IsLCO,@OrigenProcedencia,@IdGuidContribuyente); " +
            " ";

        /// <summary>
        /// Variable para actualizar la informacion de un contribuyente de la lista Negra
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE BlackContribuyentes " +
            "SET RazonSocial = @RazonSocial, " +
            " TipoPersona = @TipoPersona, " +
            " IsCreditos = @IsCreditos, " +
            " IsLocalizaciones = @IsLocalizaciones, " +
            " IsOperacionesInexistentes = @IsOperacionesInexistentes, " +
            "FechaActualizacion = @FechaActualizacion," +
            "IsEstatusSAT = @IsEstatusSAT," +
            "IsLCO = @IsLCO, " +
            "OrigenProcedencia = @OrigenProcedencia, " +
            "IdGuidContribuyente = @IdGuidContribuyente " +
            "WHERE  RFC = @RFC";

        #endregion
    }
}
