/*
 * Reads and writes rows of the TimbreFiscal table through Dapper, and builds one filtered, joined
 * query through SqlKata. Most methods open their own connection from DBConnection.GetConnection,
 * using the stored configuration and database type, and run their statement in a transaction that
 * they commit. delete, findOne and update instead run on the connection passed to the constructor,
 * with no transaction. Only add passes errors on to the caller. Every other method logs the error
 * and returns its default: 0, false or null. Dispose releases the injected connection; the
 * per-call connections are disposed by their using blocks.
 */
using AccesoDatos.Utilerias;
using Common.Contratos;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades;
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

namespace AccesoDatos.Repositorios
{
    public class TimbreFiscalRepository : ITimbreFiscalRepository
    {
        /// <summary>
        /// Define la operacion que ha realizar en este repositorio
        /// relacionada al repositorio actual.
        /// </summary>
        private static string OPERACION_ACTUAL = "TimbreFiscal";
        private static string SQL_SELECT_All = "Select * From TimbreFiscal";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM TimbreFiscal WHERE UUID = @UUID";
        /// <summary>
        /// Selects only the UUID column, so a row mapped from it has UUID set and every other
        /// property left at its default.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs_IsExiste = "SELECT UUID FROM TimbreFiscal WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM TimbreFiscal WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM TimbreFiscal  WHERE UUID = @UUID AND Procedencia = @Procedencia";
        private static string SQL_DELETE_All = "DELETE FROM TimbreFiscal";
        private static string SQL_DELETE_WHERE = "DELETE FROM TimbreFiscal WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM TimbreFiscal WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM TimbreFiscal WHERE  Procedencia = @Procedencia ";
        /// <summary>
        /// Ten columns, each read from the TimbreFiscal property of the same name; a successful
        /// single-row insert makes Execute return 1.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO TimbreFiscal (UUID,Version,FechaTimbrado,RFCProveedorCertificado,Leyenda,SelloCFD,NumeroCertificadoSAT,IdGuidComprobante,Procedencia,SelloSAT) VALUES (@UUID,@Version,@FechaTimbrado,@RFCProveedorCertificado,@Leyenda,@SelloCFD,@NumeroCertificadoSAT,@IdGuidComprobante,@Procedencia,@SelloSAT);";
        /// <summary>
        /// Keyed on UUID: the nine other columns are all overwritten with the instance's values, so
        /// unset properties become null or default in the row, and the UUID itself cannot be
        /// changed by this statement.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE TimbreFiscal SET Version = @Version,  FechaTimbrado = @FechaTimbrado,  RFCProveedorCertificado = @RFCProveedorCertificado,  Leyenda = @Leyenda,  SelloCFD = @SelloCFD,  NumeroCertificadoSAT = @NumeroCertificadoSAT,  IdGuidComprobante = @IdGuidComprobante,  Procedencia = @Procedencia, SelloSAT = @SelloSAT  WHERE  UUID = @UUID";

        /// <summary>
        /// Establece la connecion a la amanera BD con la que se trabajara.
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// Determina el tipo de BD de SQL que se utilizara
        /// para ejecutar las sentencias
        /// </summary>
        private readonly TypeDB _typeDB;

        /// <summary>
        /// Almacena la configuracion de acceso a la BD
        /// </summary>
        private Configuracion _configuracion;

        /// <summary>
        /// The SqlServer default is always replaced in the constructor; the parsed value chooses
        /// the connection type from DBConnection.GetConnection and, in findAllProcedenciaFull, the
        /// SqlKata compiler.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;


        /// <summary>
        /// The injected connection serves only delete, findOne and update, while configuracion
        /// feeds every per-call connection; configuracion.Server.GestorBd is read here, so it must
        /// be set before construction.
        /// </summary>
        public TimbreFiscalRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; configuracion is dereferenced below without a check.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;

            _configuracion = configuracion;

            // Parsed once, so a change to GestorBd after construction has no effect on this
            // instance.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row on a fresh connection and returns the affected-row count, 1 on success;
        /// unlike the other methods, failures reach the caller.
        /// </summary>
        public int add(TimbreFiscal value)
        {
            var resultado = 0;

            try
            {

                // This check sits inside the try, so the generic catch turns it into a plain
                // Exception that carries only the message; callers see Exception, not
                // ArgumentNullException.
                if (value == null) { throw new ArgumentNullException("value"); }

                // A new connection per call; the using block disposes it whether the insert
                // succeeds or fails.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);

                        // Commit comes after Execute succeeds; if Execute throws, the transaction
                        // is disposed without a commit and the insert is not kept.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex) { throw new TimeoutException(ex.Message); }
            catch (Exception ex) { throw new Exception(ex.Message); }
            finally
            {
                // Only logs; the per-call connection was already disposed by its using block.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Same insert as add, run asynchronously, but with no null check and no rethrow: timeout,
        /// SQL and other errors are logged and the task completes with 0.
        /// </summary>
        public async Task<int> addAsync(TimbreFiscal value)
        {
            int resultado = 0;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await  connection.OpenAsync();

                    using (var transaction =  connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);

                        // The commit itself is synchronous, after the awaited insert has returned
                        // its count.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // The connection used for the insert was disposed by its using block; this closes
                // the separate injected connection.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Runs on the injected connection with no transaction. Dapper opens a closed connection
        /// for the call, and the UUID is bound as given, without ConvertToLower.UUID.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;

            try
            {
                resultado =  _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            // True when at least one row was removed. A UUID with no matching row gives 0 and
            // returns false, the same result as a logged error.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row in one transaction. An empty table gives 0 affected rows, so it
        /// returns false even though nothing failed.
        /// </summary>
        public bool deleteAll()
        {
            var resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // No parameters are needed, so null is passed as the parameter object.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));



            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            return resultado >= 1;
        }

        /// <summary>
        /// Looks up the row matching both UUID and origin on a fresh connection. It returns null
        /// when there is no match and when an error is logged.
        /// </summary>
        public TimbreFiscal findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            TimbreFiscal resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID is first passed through ConvertToLower.UUID, while procedencia
                        // is bound as given; FirstOrDefault keeps the first row if several match.
                        resultado = connection.Query<TimbreFiscal>(
                                SQL_SELECT_WHERE_UUIDAndProcedencia,
                                new
                                {
                                    UUID = ConvertToLower.UUID(UUIDs),
                                    Procedencia = procedencia
                                },
                                transaction
                                ).FirstOrDefault();

                        // Nothing is written; the commit ends the read transaction before the
                        // connection is disposed.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Returns every row as a list. It returns null only when an error was logged and an empty
        /// list when the table has no rows, so callers can tell the two apart.
        /// </summary>
        public IEnumerable<TimbreFiscal> findAll()
        {
            IEnumerable<TimbreFiscal> resultado = null;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows while the connection and transaction are still
                        // open; a lazy sequence could not be read after the using block disposes
                        // them.
                        resultado = connection.Query<TimbreFiscal>(
                                SQL_SELECT_All,
                                null,
                                transaction
                                ).ToList();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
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
        /// Same UUID lookup on the injected connection without a transaction; Dapper opens it if
        /// closed, and the finally block closes it again.
        /// </summary>
        public TimbreFiscal findOne(string UUIDs)
        {
            TimbreFiscal resultado = null;

            try
            {
                // The UUID goes through ConvertToLower.UUID before binding, as in the other find
                // methods.
                resultado = _Connection.Query<TimbreFiscal>(
                    SQL_SELECT_WHERE_UUIDs,
                    new { UUID = ConvertToLower.UUID(UUIDs) }
                    ).FirstOrDefault();

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            return resultado;
        }

        /// <summary>
        /// Existence check: a non-null result means the UUID is stored, but only its UUID property
        /// is filled, because the query selects that one column.
        /// </summary>
        public TimbreFiscal findOneUUID(string uuid)
        {
            TimbreFiscal resultado = null;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {

                        // For example, a stored UUID returns a TimbreFiscal whose UUID is set and
                        // whose SelloSAT, Leyenda and other properties stay at their defaults; no
                        // match returns null.
                        resultado = connection.Query<TimbreFiscal>(
                        SQL_SELECT_WHERE_UUIDs_IsExiste,
                        new { UUID = ConvertToLower.UUID(uuid) },
                        transaction
                        ).FirstOrDefault();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Overwrites the row whose UUID equals instance.UUID, on the injected connection with no
        /// transaction.
        /// </summary>
        public bool update(TimbreFiscal instance)
        {
            int resultado = 0;

            try
            {
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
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

            // A UUID with no row gives 0 and returns false, so update never inserts.
            return resultado >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // Stays 0 if any exception is caught, which is what makes the method return false.
            var resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both values are bound as given; the UUID is not passed through
                        // ConvertToLower.UUID here, unlike the find methods.
                        resultado = connection.Execute(
                                SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID,
                                new
                                {
                                    UUID = uuid,
                                    Procedencia = procedencia
                                },
                                transaction);

                        // The commit runs only after Execute returns, so a failing delete leaves
                        // the rows untouched.
                        transaction.Commit();
                    }
                }


                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Metodo que implementa el patrón Dispose
        /// </summary>
        public void Dispose()
        {
            // Releases the injected connection, then tells the GC that no finalizer needs to run
            // for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Metodo del patron Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The class holds no unmanaged handles of its own, so a call with disposing false
            // releases nothing.
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    // Setting the field to null makes a second Dispose call skip the release.
                    _Connection = null;
                }
            }
        }

        /// <summary>
        /// Removes every row of the given origin. As deleteWhereUUIDAndProcedencia does, it also
        /// logs exceptions other than timeout and SQL errors, and returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            var resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {

                        // Every row with this origin is removed in one statement, so a count of 3
                        // means three rows went and the method returns true.
                        resultado = connection.Execute(
                        SQL_DELETE_WHERE_PROCEDENCIA,
                        new { Procedencia = procedencia },
                        transaction);

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Same as findAll filtered by origin: an empty list means no rows for that origin, and
        /// null means an error was logged.
        /// </summary>
        public IEnumerable<TimbreFiscal> findAllProcedencia(string procedencia)
        {
            IEnumerable<TimbreFiscal> resultado = null;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows before the transaction and connection are
                        // disposed.
                        resultado = connection.Query<TimbreFiscal>(
                                SQL_SELECT_WHERE_PROCEDENCIA,
                                new { Procedencia = procedencia },
                                transaction
                                ).ToList();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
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
        /// Builds a SqlKata query on TimbreFiscal, adds the join and ordering from JoinUtil,
        /// filters by origin and reads the rows. The query factory is given 30 as its timeout.
        /// </summary>
        public IEnumerable<TimbreFiscal> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL,string orderBy = "ASC")
        {
            IEnumerable<TimbreFiscal> resultado = null;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    
                    //Generador de consultar SQKata
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);

                    //La consultar ha realizar
                    var query = db.Query("TimbreFiscal as TimbreFiscal");

                    // The join helper receives the search parameters, the origin, the table alias
                    // and the sort direction, and its returned query replaces the current one; it
                    // must run before Where so the filter is added to the joined query.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL,procedencia, "TimbreFiscal", orderBy);

                    // The column is qualified with the alias set in db.Query, so it can be told
                    // apart from columns of any joined table.
                    query = query.Where("TimbreFiscal.Procedencia", procedencia);

                    // The query is only built up to this point, so the connection is not needed
                    // open until the rows are read.
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The second argument is passed to SqlKata as this read's timeout, in
                        // place of the factory's 30. The transaction is never committed; it is
                        // disposed with its using block, which does not affect a read.
                        resultado =query.Get<TimbreFiscal>(transaction, 100000000);
                    }

                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Null means an error was logged; otherwise these are the rows returned by the SqlKata
            // Get call.
            return resultado;
        }

    }
}
