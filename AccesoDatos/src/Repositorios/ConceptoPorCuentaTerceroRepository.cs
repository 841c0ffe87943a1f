/*
 * Stores, reads, updates and deletes rows of the PorCuentaTerceros table through Dapper. The
 * constructor keeps an injected connection and the configuration, and derives the database engine
 * type from that configuration. Most methods use the configuration and engine type to build a
 * fresh connection per call and run one statement inside a transaction; delete and update run on
 * the injected connection instead. Each CRUD method catches exceptions, logs them under the class
 * tag, and returns a neutral value (0, false or null) rather than throwing. The SQL text lives in
 * static strings near the end, and Dapper maps each @-parameter to a property of the entity or of
 * an anonymous object.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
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

namespace AccesoDatos.src.Repositorios
{
    /// <summary>
    /// Esta clase es el repositorio de la tabla PorCuentaTerceros
    /// </summary>
    public class ConceptoPorCuentaTerceroRepository : IConceptoPorCuentaTerceroRepository
    {
        #region PROPIEDADES

        /// <summary>
        /// Tag passed into every log message, so log lines from this repository can be told apart
        /// from those of other repositories.
        /// </summary>
        private static string OPERACION_ACTUAL = "ConceptoPorCuentaTerceroRepository";

        /// <summary>
        /// Starting value only; the constructor replaces it with the engine parsed from
        /// configuration, and it is then handed to DBConnection.GetConnection to choose which kind
        /// of connection to build.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Injected connection shared across calls; delete and update execute on it directly, and
        /// the finally blocks of the CRUD methods close it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;

        #endregion PROPIEDADES

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="Connection">Esquema de conexion a la base de datos</param>
        /// <exception cref="ArgumentNullException"></exception>
        public ConceptoPorCuentaTerceroRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; configuracion must also be non-null, because
            // its Server.GestorBd is read a few lines below and a null would raise
            // NullReferenceException.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
            _configuracion = configuracion;
            // The engine name stored in configuration decides the database type used by every
            // method that builds its own connection.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #endregion CONSTRUCTOR

        #region CRUD

        #region AddAsync

        /// <summary>
        /// Inserts one row, using the entity's properties as @-parameters, and returns the
        /// affected-row count, normally 1 for a single insert; it returns 0 when any exception was
        /// caught, so the caller sees a count but not the cause.
        /// </summary>
        public async Task<int> addAsync(PorCuentaTercero value)
        {
            int resultado = 0;

            try
            {
                // A new connection is built from configuration on each call and disposed at the
                // end of the using block, so this path does not depend on the state of the
                // injected connection.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper binds @IdPorCuentaTercero, @version, @RFC, @Nombre, @UUID,
                        // @IdGuidConcepto and @Procedencia from the same-named properties of
                        // value.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction: transaction);

                        // If ExecuteAsync throws, Commit is skipped and disposing the uncommitted
                        // transaction rolls the insert back.
                        transaction.Commit();
                    }
                }

                // Reached only on success; any failure jumps straight to one of the catch blocks.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException er)
            {
                // Exceptions are logged and swallowed, so resultado stays at 0 and is returned as
                // if nothing was inserted.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(er, OPERACION_ACTUAL));
            }
            catch (SqlException er)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(er, OPERACION_ACTUAL));
            }
            catch (Exception er)
            {
                LoggerService.LogError(Messages.EXCEPTION(er, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        #endregion AddAsync

        #region ADD

        /// <summary>
        /// Synchronous counterpart of addAsync, with the same SQL, the same transaction handling
        /// and the same return rules: the row count on success, 0 after a caught error.
        /// </summary>
        public int add(PorCuentaTercero value)
        {
            int s = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        s = connection.Execute(SQL_INSERT, value, transaction: transaction);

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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return s;
        }

        #endregion ADD

        #region DELETE

        /// <summary>
        /// Deletes the rows whose UUID equals the argument and returns true when at least one row
        /// was removed; for example, 1 deleted gives true and 0 matched gives false. A caught error
        /// also yields false, so false alone does not say which case happened.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int s = 0;
            try
            {
                _Connection.Open();
                // Runs on the injected connection without an explicit transaction; the anonymous
                // object's UUID property supplies @UUID.
                s = _Connection.Execute(SQL_DELETE_WHERE, new
                {
                    UUID = UUIDs,
                });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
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
            return s >= 1;
        }

        /// <summary>
        /// Removes every row of the table in one transaction; it returns true if the table held at
        /// least one row, and false if the table was already empty or the delete failed.
        /// </summary>
        public bool deleteAll()
        {
            int s = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The statement has no parameters, so null is passed as the parameter
                        // object.
                        s = connection.Execute(SQL_DELETE_All,null, transaction: transaction);

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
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
            return s >= 1;
        }

        /// <summary>
        /// Deletes all rows whose Procedencia matches, committed as one transaction so that either
        /// all matching rows go or none do; the return value follows the same rule as delete.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int s = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The anonymous object's single property supplies the Procedencia filter
                        // value.
                        s = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                        {
                            procedencia,
                        }, transaction: transaction);

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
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
            return s >= 1;
        }
        #endregion DELETE

        #region SELECT

        #region SELECT ( FIND ALL)

        /// <summary>
        /// Returns every row as a list, or null if an exception was caught; an empty table gives an
        /// empty list, not null, so callers can tell the two cases apart.
        /// </summary>
        public IEnumerable<PorCuentaTercero> findAll()
        {
            IEnumerable<PorCuentaTercero> s = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materialises all rows while the connection is still open; the
                        // read-only transaction is committed only to close it before the using
                        // blocks dispose it.
                        s = connection.Query<PorCuentaTercero>(SQL_SELECT_All, transaction: transaction).ToList();

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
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
            return s;
        }

        /// <summary>
        /// Same flow as findAll, but limited to rows with the given Procedencia; the result is an
        /// empty list when nothing matches and null after a caught error.
        /// </summary>
        public IEnumerable<PorCuentaTercero> findAllProcedencia(string procedencia)
        {
            IEnumerable<PorCuentaTercero> s = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The filter value comes from the anonymous object and is bound to the
                        // Procedencia parameter in SQL_SELECT_WHERE_PROCEDENCIA.
                        s = connection.Query<PorCuentaTercero>(SQL_SELECT_WHERE_PROCEDENCIA, new
                        {
                            procedencia,

                        }, transaction: transaction).ToList();

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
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
            return s;
        }

        #endregion SELECT ( FIND ALL)

        #region SELECT (FIND)

        /// <summary>
        /// Looks up one row by UUID; null means either that no row matched or that an error was
        /// caught and logged.
        /// </summary>
        public PorCuentaTercero findOne(string UUIDs)
        {
            PorCuentaTercero s = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault keeps only the first row if several share the UUID, and
                        // gives null when none match.
                        s = connection.Query<PorCuentaTercero>(SQL_SELECT_WHERE_UUIDs, new
                        {
                            UUID = ConvertToLower.UUID(UUIDs),
                        }, transaction: transaction).FirstOrDefault();

                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return s;
        }

        #endregion SELECT (FIND)

        #endregion SELECT

        #region UPDATE

        /// <summary>
        /// Updates the row matched by instance.UUID with version, RFC, Nombre, IdGuidConcepto and
        /// Procedencia; UUID itself appears only in the WHERE clause and is never changed. Returns
        /// true when at least one row was updated.
        /// </summary>
        public bool update(PorCuentaTercero instance)
        {
            int s = 0;
            try
            {
                // Runs on the injected connection with no explicit transaction; Dapper opens a
                // closed connection for the duration of the call and closes it again afterwards.
                s = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return s >= 1;
        }

        #endregion UPDATE

        #endregion CRUD

        #region Dispose

        /// <summary>
        /// Holds no resources of its own, and the injected connection is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion Dispose

        #region QUERYS

        /// <summary>
        /// Filter query by source, used by findAllProcedencia.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = $"SELECT  *  FROM PorCuentaTerceros  WHERE Procedencia = @Procedencia";

        #endregion QUERYS
        #region ConceptoPorCuentaTerceroRepository  SQL

        /// <summary>
        /// The column list and the VALUES list must stay in the same order, and each @-name must
        /// match a PorCuentaTercero property or Dapper cannot bind it.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO PorCuentaTerceros (IdPorCuentaTercero,version,RFC,Nombre,UUID,IdGuidConcepto,Procedencia)values(@IdPorCuentaTercero,@version,@RFC,@Nombre,@UUID,@IdGuidConcepto,@Procedencia); ";

        /// <summary>
        /// Used by update; the row is located by UUID, so changing any other column through this
        /// statement leaves its identity intact.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE PorCuentaTerceros SET version= @version, RFC = @RFC, Nombre = @Nombre, IdGuidConcepto = @IdGuidConcepto, Procedencia = @Procedencia WHERE  UUID = @UUID";

        /// <summary>
        /// Used by delete; removes every row that shares the given UUID.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM PorCuentaTerceros WHERE UUID = @UUID ";

        /// <summary>
        /// Used by deleteAll; without a WHERE clause it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM PorCuentaTerceros";

        /// <summary>
        /// Used by deleteWhereProcedencia to remove all rows of one source at once.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM PorCuentaTerceros WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// Used by findAll; returns all columns, mapped by name onto PorCuentaTercero.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From PorCuentaTerceros";

        /// <summary>
        /// Used by findOne, which reads only the first row returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM PorCuentaTerceros WHERE UUID = @UUID";

        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            return false;
        }

        public IEnumerable<PorCuentaTercero> findWHere(string whereConditions)
        {
            return null;
        }

        public PorCuentaTercero findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            return null;
        }

        #endregion ConceptoPorCuentaTerceroRepository  SQL
    }
}
