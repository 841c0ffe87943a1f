/*
 * Reads, inserts, updates and deletes rows of the Operacionesconderivados table, mostly through
 * Dapper calls on the SQL strings kept as static fields, with one query built by SqlKata. Most
 * methods open their own short-lived connection from DBConnection.GetConnection, using the
 * configuration and database type fixed by the constructor. delete instead works on the connection
 * injected at construction. Each method catches exceptions in its body and logs them rather than
 * passing them on, so callers see failure only as null, 0 or false. The constructor must run with
 * a non-null connection and a configuration that names the database manager.
 */
using Common.src.DataBase.SqlKataUtil;
using Common.src.Entidades.Retenciones;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using SqlKata.Execution;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;
using AccesoDatos.src.Contratos.Retencion;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Parametros;
using Dapper;
using Common.src.Utilerias;
using Common.src.Model.Configuraciones;
using System.Threading.Tasks;
using Common.src.Contractos.CRUD.Add;
using System.Data.SqlClient;

namespace AccesoDatos.src.Repositorios.Retencion
{
    /// <summary>
    /// Representa la implementación del repositorio para el proceso 'Operaciones con Derivados'.
    /// </summary>
    public class OperacionesConDerivadosRepository : IOperacionesConDerivadosRepository
    {
        /// <summary>
        /// Injected connection. delete runs its statement on it, and several other methods close it
        /// in their finally blocks even though they do their work on a separate connection.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The Sqlite default is always replaced in the constructor by the value parsed from the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        ///  'Constant' Para generar los querys según la base de datos 
        /// </summary>

        private static string OPERACION_ACTUAL = "Operacionesconderivados";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT  *  FROM Operacionesconderivados  WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Called with the entity itself, so the entity must expose Version, MontGanAcum,
        /// MontPerdDed, UUID and Procedencia properties with these exact names.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO Operacionesconderivados (Version,MontGanAcum,MontPerdDed,UUID,Procedencia)values(@Version,@MontGanAcum,@MontPerdDed,@UUID,@Procedencia); ";
        /// <summary>
        /// Keyed on UUID; the other four columns are overwritten and the UUID itself never changes.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE Operacionesconderivados SET MontGanAcum = @MontGanAcum, MontPerdDed= @MontPerdDed, Version = @Version, Procedencia = @Procedencia WHERE  UUID = @UUID";
        private static string SQL_DELETE_WHERE = "DELETE FROM Operacionesconderivados WHERE UUID = @UUID ";
        private static string SQL_DELETE_All = "DELETE FROM Operacionesconderivados";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Operacionesconderivados WHERE  Procedencia = @Procedencia ";
        private static string SQL_SELECT_All = "Select * From Operacionesconderivados";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Operacionesconderivados WHERE UUID = @UUID";
        
        /// <summary>
        /// Constructor del repositorio.
        /// </summary>
        /// <param name="Connection">Conexión a la base de datos.</param>
        public OperacionesConDerivadosRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here. A null configuration fails one line later with
            // a NullReferenceException, when Server.GestorBd is read.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            // This type decides both which connection GetConnection builds and which SqlKata
            // compiler is used, so every query follows the configured database manager.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Retorna todos los registros.
        /// </summary>
        public IEnumerable<OperacionesConDerivado> findAllProcedenciaFull(string procedencia,
           ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<OperacionesConDerivado> entities = null;

            try
            {
                using (var db = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler has to match the database dialect so that the SQL SqlKata
                    // generates is valid for the configured manager.
                    var compiler = KataCompilerFactory.selectDB(_TypeDB);
                    var query = new SqlKata.Execution.QueryFactory(db, compiler, 30);

                    // SqlKata turns the Where into a parameterized "WHERE
                    // Operacionesconderivados.Procedencia = value", so procedencia is never pasted
                    // into the SQL text.
                    var queryBody = query.Query("Operacionesconderivados as Operacionesconderivados")
                                                            .Where("Operacionesconderivados.Procedencia", procedencia);

                    // The connection must be open before BeginTransaction, or the provider refuses
                    // to start the transaction.
                    db.Open();

                    using (var transaction = db.BeginTransaction())
                    {
                        // The query runs inside the transaction, and 100000000 is passed as its
                        // command timeout. Get fetches every matching row before the using blocks
                        // dispose the connection.
                        entities = queryBody.Get<OperacionesConDerivado>(transaction, 100000000);
                    }
                }

                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // The more specific catches must come before the general one, or C# rejects the
                // later clause as unreachable.
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // SqlException comes from the SQL Server client, so errors raised by other
                // providers, such as Sqlite, fall through to the general catch below.
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            // Null means an exception was logged. A successful query with no matching rows gives
            // an empty sequence instead.
            return entities;
        }

        /// <summary>
        /// Elimina registros por procedencia 
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // rows stays 0 when an exception is caught; every exception type is caught and
            // logged.
            int rows = 0;
            try
            {
                using (var db = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    db.Open();
                    using (var transaction = db.BeginTransaction())
                    {
                        // Execute returns the number of rows the DELETE removed, and that count
                        // drives the return value.
                        rows = db.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia,
                        }, transaction);

                        // Without Commit, disposing the transaction at the end of the using block
                        // would roll the delete back.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }

            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // For example, removing 3 rows returns true. No match returns false, and so does a
            // logged error, so the caller cannot tell these two apart.
            return rows >= 1;
        }

        /// <summary>
        /// Añade un nuevo registro.
        /// </summary>
        /// <param name="value">Entidad a añadir en la base de datos.</param>
        public int add(OperacionesConDerivado value)
        {
            int rows = 0;
            try
            {
                using (var db = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    db.Open();
                    using (var transaction = db.BeginTransaction())
                    {
                        // Dapper reads the parameter values from the entity's properties, and a
                        // successful single-row insert reports 1.
                        rows = db.Execute(SQL_INSERT, value, transaction);

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // Returns 0 when an exception was logged or when no row was inserted.
            return rows;
        }

        /// <summary>
        /// Recupera todos los registros.
        /// </summary>
        /// <returns>Todos los registro de la base de datos</returns>
        public IEnumerable<OperacionesConDerivado> findAll()
        {
            IEnumerable<OperacionesConDerivado> entities = null;

            try
            {
                using (var db = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    db.Open();
                    using (var transaction = db.BeginTransaction())
                    {
                        // With buffered set to true and the ToList call, every row is loaded
                        // before the connection is disposed. A lazy sequence would otherwise read
                        // from a closed connection.
                        entities = db.Query<OperacionesConDerivado>(SQL_SELECT_All, transaction: transaction,buffered:true).ToList();

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            // Null after a logged error; an empty table gives an empty list.
            return entities;
        }

        /// <summary>
        /// Recupera un registro.
        /// </summary>
        /// <param name="UUIDs">'UUIDs' del la entidad en la base de datos.</param>
        public OperacionesConDerivado findOne(string UUIDs)
        {
            OperacionesConDerivado entity = null;

            try
            {

                using (var db = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    db.Open();
                    using (var transaction = db.BeginTransaction())
                    {
                        // FirstOrDefault gives null when no row matches and the first row when
                        // several share the UUID.
                        entity = db.Query<OperacionesConDerivado>(SQL_SELECT_WHERE_UUIDs, new
                        {
                            UUID = ConvertToLower.UUID(UUIDs),
                        }, transaction: transaction,buffered:true).FirstOrDefault();

                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // Null stands both for "not found" and for a logged error.
            return entity;
        }

        /// <summary>
        /// Elimina un registro.
        /// </summary>
        /// <param name="instance">Identificador de la entidad a eliminar.</param>
        public bool delete(string instance)
        {
            int rows = 0;
            try
            {
                // Uses the injected connection with no transaction. It is opened here, and the
                // finally block closes it again. The UUID is bound exactly as passed, without the
                // ConvertToLower.UUID step that findOne uses.
                _Connection.Open();
                rows = _Connection.Execute(SQL_DELETE_WHERE, new
                {
                    UUID = instance,
                });
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // True when at least one row with this UUID was removed.
            return rows >= 1;
        }

        /// <summary>
        /// Elimina todos los registros.
        /// </summary>
        public bool deleteAll()
        {
            int rows = 0;
            try
            {
                using (var db = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    db.Open();
                    using (var transaction = db.BeginTransaction())
                    {
                        // The statement takes no parameters, so null is passed for the parameter
                        // object and the transaction is given by position.
                        rows = db.Execute(SQL_DELETE_All, null, transaction);

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // An empty table deletes 0 rows and returns false, just as a logged error does.
            return rows >= 1;
        }

        /// <summary>
        /// Añade un nuevo registro.
        /// </summary>
        /// <param name="value">Entidad a añadir en la base de datos.</param>
        public async Task<int> addAsync(OperacionesConDerivado value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // OpenAsync exists only on DbConnection, so GetConnection's result must be a
                    // DbConnection for this line to compile.
                    await connection.OpenAsync();
                    // The transaction is started synchronously, and ExecuteAsync enlists the
                    // insert in it.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT,
                            value,
                            transaction
                            );
                        // The commit makes the insert permanent; disposing the transaction without
                        // it would roll the insert back.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            // 1 after a successful single-row insert, 0 after a logged error.
            return resultado;
        }

        /// <summary>
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<OperacionesConDerivado> findAllProcedencia(string procedencia)
        {
            IEnumerable<OperacionesConDerivado> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Runs without a transaction. ToList loads every row before the connection is
                    // disposed.
                    resultado = connection.Query<OperacionesConDerivado>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                // There is only a general catch here, so timeouts and SQL errors are logged with
                // the generic exception message.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Overwrites the row of the instance's UUID; true when a row changed, false when none did
        /// or an error was logged.
        /// </summary>
        public bool update(OperacionesConDerivado instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Every column value and the UUID used in the WHERE clause come from the
                    // instance. The UUID is compared as given, without ConvertToLower.UUID.
                    resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // For example, if one row matches the UUID, Execute returns 1 and the method returns
            // true; if no row matches, it returns 0 and false.
            return resultado >= 1;
        }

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
                    // After the append, the command reads "DELETE FROM Operacionesconderivados
                    // WHERE UUID = @UUID AND Procedencia = @Procedencia". A row is removed only
                    // when both the converted UUID and the procedencia match.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // True when at least one row was removed. Returns false when nothing matched or when
            // an error was logged.
            return resultado >= 1;
        }
    }
}
