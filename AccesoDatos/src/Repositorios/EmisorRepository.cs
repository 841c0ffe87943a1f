/*
 * Reads and writes rows of the Emisores table through Dapper, one method per operation: insert,
 * delete all rows or by UUID, procedencia or both, update by UUID, and several finds, one of them
 * built with SqlKata. Most methods open a fresh connection from DBConnection.GetConnection using
 * the configuration and the database type parsed in the constructor, run one statement inside a
 * transaction, and commit it. delete and update instead execute on the connection passed to the
 * constructor. Every data method closes that injected connection in its finally block and logs the
 * close, whichever connection it used. Except add, which rethrows, failures are logged and turned
 * into a default result of 0, false or null.
 */
using AccesoDatos.Utilerias;
using Common.Contratos;
using Common.DataBases;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common.src.Utilerias;
using Common.src.Contratos.CRUD;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios
{
    /// <summary>
    /// Repositorio de los emisores de los comprobantes
    /// </summary>
    public class EmisorRepository :  ICRUD_CFDI<Emisores> ,
                                    IFindFirstUUIDAndProcedencia<Emisores> , 
                                    IFindListProcedencia<Emisores> , IAddAsync<Emisores> ,
                                    Common.Contratos.IEmisoresRepository 
    {
        #region "Constructor"
        /// <summary>
        /// Connection
        /// </summary>
        IDbConnection _Connection;
        /// <summary>
        /// Configuration passed to DBConnection.GetConnection on every call that opens its own
        /// connection; its Server.GestorBd value also selects _TypeDB in the constructor.
        /// </summary>
        Configuracion _configuracion;
        /// <summary>
        /// Enumerador de tipo de base de datos
        /// </summary>
        Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.SqlServer;
        /// <summary>
        /// Constructor de la clase EmisorRepository
        /// </summary>
        /// <param name="Connection">Parametro de entrada para efectura la conexion a la base de datos</param>
        /// <param name="configuracion">Parametro para obtener la configuracion de la conexion</param>
        public EmisorRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuracion fails with
            // NullReferenceException at the GestorBd lookup below.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");
            // Kept for delete and update, which run on it, and closed by every data method's
            // finally block, so it is state shared by all calls on one repository.
            _Connection = Connection;
            _configuracion = configuracion;
            // Replaces the SqlServer default with the engine named in the configuration; the same
            // value picks both the connection from DBConnection and the SqlKata compiler in
            // findAllProcedenciaFull.
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion

        #region "Querys"
        /// <summary>
        /// Nombre de la operacion actual
        /// </summary>
        static string OPERACION_ACTUAL = "Emisores";
        /// <summary>
        /// SQL_SELECT_All:  Selecciona todos los emisores
        /// </summary>
        static string SQL_SELECT_All = @"SELECT * FROM Emisores";
        /// <summary>
        /// Selecciona los emisores filtrados por procedencia
        /// </summary>
        static string SQL_SELECT_WHERE_PROCEDENCIA = @"SELECT * FROM Emisores WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Selecciona los emisores filtrados por UUID
        /// </summary>
        static string SQL_SELECT_WHERE_UUIDs = @"SELECT * FROM Emisores WHERE UUID = @UUID";
        /// <summary>
        /// Selecciona los emisores filtrados por UUID y procedencia
        /// </summary>
        static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM Emisores  WHERE UUID = @UUID AND Procedencia = @Procedencia";

        /// <summary>
        /// Query para eliminar todos los emisores
        /// </summary>
        static string SQL_DELETE_All = "DELETE FROM Emisores";
        /// <summary>
        /// Query para eliminar un emisor por comprobante
        /// </summary>
        static string SQL_DELETE_WHERE = "DELETE FROM Emisores WHERE UUID = @UUID ";

        /// <summary>
        /// Query para eliminar un emisor por su procedencia
        /// </summary>
        static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Emisores WHERE  Procedencia = @Procedencia ";
        /// <summary>
        /// Query para eliminar un emisor por su UUID y procedencia
        /// </summary>
        static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM Emisores WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// SQL_INSERT: Script para insertar el emisor
        /// </summary>
        static string SQL_INSERT = "INSERT INTO Emisores (RFC,Nombre,RegimenFiscal,FacAtrAdquirente,IdGuidComprobante,Procedencia,UUID) VALUES (@RFC,@Nombre,@RegimenFiscal,@FacAtrAdquirente,@IdGuidComprobante,@Procedencia,@UUID); ";
        /// <summary>
        /// SQL_UPDATE_SET_UUIDs: Script para actualizar el emisor
        /// </summary>
        static string SQL_UPDATE_SET_UUIDs = "UPDATE Emisores SET RFC = @RFC, Nombre = @Nombre,  RegimenFiscal = @RegimenFiscal,  FacAtrAdquirente = @FacAtrAdquirente,  IdGuidComprobante = @IdGuidComprobante,  Procedencia = @Procedencia WHERE  UUID = @UUID";
        #endregion

        #region "Metodos CRUD ICRUD"
        #region "Add"
        /// <summary>
        /// Inserta un nuevo emisor en la base de datos
        /// </summary>
        /// <param name="value">Datos a insertar</param>
        /// <returns></returns>
        public int add(Emisores value)
        {

            // Stays 0 unless the insert runs; Dapper's Execute returns the affected row count, 1
            // for one inserted emisor.
            int resultado = 0;
            try
            {
                // The ArgumentNullException thrown here is caught by the general catch below and
                // rethrown as a plain Exception carrying only its message, with nothing appended
                // because value is null.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // A new connection for each call, disposed by the using block and separate from
                // the injected _Connection.
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // BeginTransaction needs the connection opened just above; if Execute throws,
                    // Commit is skipped and disposing the transaction discards the insert.
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper binds each @name in SQL_INSERT to the Emisores property of the
                        // same name, so the seven columns come from RFC, Nombre, RegimenFiscal,
                        // FacAtrAdquirente, IdGuidComprobante, Procedencia and UUID.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Logged only after the commit succeeded, because any earlier throw jumps to a
                // catch.
                Common.Loggin.LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // Unlike the other methods, add rethrows; the new TimeoutException carries the
                // original message but not the inner exception or its stack trace.
                throw new TimeoutException(ex.Message);

            }
            catch (Exception ex)
            {
                // Appends the emisor's UUID directly after the message with no separator, so a
                // message "X" and UUID "abc" become "Xabc".
                throw new Exception(ex.Message + value?.UUID);
            }
            finally
            {
                // Closes the injected connection, not the one used above, which the using block
                // has already disposed; this runs on success and on failure alike.
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Reached only on success, since every catch rethrows; the value is the inserted row
            // count.
            return resultado;
        }

        /// <summary>
        /// Inserta un nuevo emisor en la base de datos de manera asíncrona.
        /// </summary>
        /// <param name="value">Datos a insertar</param>
        /// <returns></returns>
        public async Task<int> addAsync(Emisores value)
        {
            // Returns 0 whenever the insert fails, because every exception below is logged and
            // swallowed; the result does not tell a timeout from an SQL error. Unlike add, a null
            // value is not rejected before the insert runs.
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // OpenAsync and ExecuteAsync are awaited, but BeginTransaction and Commit run
                    // synchronously on the same connection.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // Logged, not rethrown, so the method falls through to return 0.
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection as add does, even though the insert used its own
                // connection.
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        #endregion

        #region "Delete"
        /// <summary>
        /// Eliminar todos los emisores en la base de datos
        /// </summary>
        /// <returns>Retorna verdadero si se afecto al menos un registro</returns>
        public bool deleteAll()
        {
            // Row count from DELETE FROM Emisores; the result is true if any row was removed.
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // No WHERE clause and no parameters, so every row of Emisores is deleted
                        // regardless of procedencia or UUID.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));

            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // An empty table deletes 0 rows and returns false, the same value a logged failure
            // produces.
            return resultado >= 1;
        }

        /// <summary>
        /// Eliminar un emisor en la base de datos
        /// </summary>
        /// <returns>Retorna verdadero si se afecto al menos un registro</returns>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                // Runs on the injected connection without a transaction and binds the instance
                // string as @UUID as given, without the ConvertToLower.UUID step used by the find
                // methods, so the match depends on the form in which the UUID is stored.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)

            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Deleting a UUID that has no emisor returns false, just as an SQL error does.
            return resultado >= 1;
        }


        /// <summary>
        /// Eliminar un emisor por UUID y procedencia en la base de datos
        /// </summary>
        /// <returns>Retorna verdadero si se afecto al menos un registro</returns>
        public bool deleteWhereUUIDAndProcedencia(string uuid,string procedencia)
        {
            // Counts the rows removed for the pair; a row is deleted only when both UUID and
            // Procedencia match.
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Timeout, SQL and any other exceptions are logged below, and the method returns
                        // false.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        // Reached only if the delete succeeded; on a throw the transaction is
                        // disposed without committing.
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));

            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        #endregion
        #region "Actualizar"
        /// <summary>
        /// Actualiza un emisor en la base de datos
        /// </summary>
        /// <param name="instance">Datos a actualizar</param>
        /// <returns></returns>
        public bool update(Emisores instance)
        {
            // Runs on the injected connection outside any transaction; UUID is the key and is not
            // itself changed.
            int resultado = 0;
            try
            {
                // Every other column is overwritten from instance, so a null property writes NULL;
                // if no row has instance.UUID, 0 rows change and the method returns false.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                Common.Loggin.LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
        #endregion

        #region "Find"
        /// <summary>
        /// Obtiene todos los emisores almacenados en la base de datos
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Emisores> findAll()
        {
            // null signals a logged failure, while a successful query with no rows yields an empty
            // list.
            IEnumerable<Emisores> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows before the transaction commits and the
                        // connection is disposed, so the caller's enumeration does not touch the
                        // closed connection.
                        resultado = connection.Query<Emisores>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        /// <summary>
        /// Obtiene el emisor que corresponde al UUID y la procedencia indicados
        /// </summary>
        /// <returns></returns>
        public Emisores findAnByUUIDAndProcedencia(string UUIDs,string procedencia)
        {
            // Stays null both when no row matches and when an exception is logged, so callers
            // cannot tell the two apart.
            Emisores resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID argument goes through ConvertToLower.UUID before binding, while
                        // procedencia is bound as given; FirstOrDefault keeps only the first row
                        // if several match.
                        resultado = connection.Query<Emisores>(SQL_SELECT_WHERE_UUIDAndProcedencia,
                                                                new
                                                                {
                                                                    UUID = ConvertToLower.UUID(UUIDs),
                                                                    Procedencia = procedencia
                                                                }, transaction).FirstOrDefault();

                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Obtiene el emisor que corresponde al UUID indicado
        /// </summary>
        /// <returns></returns>
        public Emisores findOne(string UUIDs)
        {
            // Lookup by UUID alone; if several procedencias share a UUID, the first row the
            // database returns is taken, and null comes back for no match or a logged failure.
            Emisores resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Emisores>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Builds the select with SqlKata instead of a fixed SQL string. The Emisores query is
        /// passed to JoinUtil.joinUUIDCFDISATOrCFDILocal together with the search parameters,
        /// procedencia, the table name and orderBy, which defaults to "ASC". It is then restricted
        /// to rows whose Emisores.Procedencia equals procedencia. Returns null if any step throws.
        /// </summary>
        public IEnumerable<Emisores> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Emisores> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler must match _TypeDB so that SqlKata emits SQL in the dialect of
                    // the connection obtained above.
                    var compiler = KataCompilerFactory.selectDB(_TypeDB);
                    // The third argument is the factory's timeout in seconds, the default for
                    // queries built from db.
                    var db = new QueryFactory(connection, compiler, 30);
                    var query = db.Query("Emisores");
                    // [Inicio de Sentencia de JOIN]
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia,
                                                                           "Emisores",
                                                                           orderBy);
                    // [Fin de Sentencia de JOIN]


                    query = query.Where("Emisores.Procedencia", procedencia);

                    // Building the query needs no open connection; it is opened here because
                    // BeginTransaction requires it.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {

                        // Executes the compiled query inside the transaction with an explicit
                        // timeout argument of 100000000, overriding the 30 given to the factory;
                        // the transaction is only read through and is disposed without Commit.
                        resultado = query.Get<Emisores>(transaction, 100000000);
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }
        #endregion
        #endregion

        #region "Dispose"
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Releases the injected connection through Dispose(true) and tells the garbage
            // collector that no finalizer needs to run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// descarta los recursos no administrados
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check makes repeated Dispose calls harmless.
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    // After this, every data method's finally block dereferences a null
                    // _Connection, so the repository must not be used once disposed.
                    _Connection = null;
                }
            }
        }

        #endregion

        #region "Metodos Propios"

        /// <summary>
        /// Eliminar los emisores de una procedencia en la base de datos
        /// </summary>
        /// <returns>Retorna verdadero si se afecto al menos un registro</returns>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Deletes every emisor of one procedencia in a committed transaction; returns true if
            // at least one row was removed, and false for none or a logged failure.
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));

            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Plain SQL counterpart of findAllProcedenciaFull: selects emisores by procedencia alone,
        /// with no join, search parameters or ordering. Returns a materialized list, empty if none
        /// match, or null after a logged failure.
        /// </summary>
        public IEnumerable<Emisores> findAllProcedencia(string procedencia)
        {
            IEnumerable<Emisores> resultado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Emisores>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                Common.Loggin.LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        #endregion
    }
}
