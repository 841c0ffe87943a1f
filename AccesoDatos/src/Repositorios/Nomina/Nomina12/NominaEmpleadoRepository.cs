/*
 * Reads and writes Empleado rows in the V12Empleados table with Dapper, plus one SqlKata query
 * that goes through JoinUtil before filtering by Procedencia. Most methods build a fresh
 * connection from the stored configuration and the database type parsed in the constructor, open
 * it, run one statement inside a transaction and let the using blocks dispose it. delete, findOne
 * and update run on the connection injected at construction instead. Each data method catches and
 * logs its exceptions through LoggerService with messages tagged by OPERACION_ACTUAL, so callers
 * see a failure only as a 0, false or null result.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Contratos.CRUD.Find;
using Common.src.Contratos.CRUD;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Consultas;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using SqlKata.Execution;
using Common.src.DataBase.SqlKataUtil;


namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Repository for the V12Empleados table. Most methods open their own connection from the
    /// configuration, but delete, findOne and update use the injected connection instead. Failures
    /// are logged and never rethrown, except in deleteWhereUUIDAndProcedencia. On failure,
    /// counts come back as 0, booleans as false, and queries as null.
    /// </summary>
    public class NominaEmpleadoRepository : INominaEmpleadoRepository
    {
        #region Declaracion_Project
        /// <summary>
        /// Injected connection, used directly only by delete, findOne and update; the other methods
        /// get their own connection from DBConnection.GetConnection.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Configuration handed to DBConnection.GetConnection; its Server.GestorBd value also picks
        /// the database type in the constructor.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as SqlServer but is always overwritten in the constructor, so this initial value
        /// is never what the methods use.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        #endregion

        #region declaracion_SQL
        /// <summary>
        /// Table label passed to every Messages call so log lines name the operation's table.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12Empleados";

        private static string SQL_SELECT_All = $"Select * From V12Empleados";

        /// <summary>
        /// Matches on UUID alone; findOne lowercases the value before binding it, so rows stored
        /// with uppercase UUIDs would not match.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12Empleados WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = $"SELECT * FROM V12Empleados WHERE Procedencia = @Procedencia";

        /// <summary>
        /// Three-way match on IdGuidNomina, UUID and Procedencia; used by
        /// findByUUIRelacionAndUUIDAndProcedencia, which lowercases the first two values before
        /// binding.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM V12Empleados  " +
            "WHERE IdGuidNomina = @IdGuidNomina  " +
            "and  UUID = @UUID  " +
            "and  Procedencia = @Procedencia";

        /// <summary>
        /// No WHERE clause: removes every row in the table.
        /// </summary>
        private static string SQL_DELETE_All = $"DELETE FROM V12Empleados";

        private static string SQL_DELETE_WHERE = $"DELETE FROM V12Empleados WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = $"DELETE FROM V12Empleados WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = $"DELETE FROM V12Empleados WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        private static string SQL_INSERT = $"INSERT INTO V12Empleados (CURP,NumeroSeguridadSocial,FechaInicioRelacionLaboral,Antiguedad,TipoContracto,Sindicalizado,TipoJornada,TipoRegimen,NumeroEmpleado,Departamento,Puesto,RiesgoPuesto,PeriodicidadPago,Banco,CuentaBancario,SalarioBaseCoutaAportacion,SalarioDiarioIntegrado,ClaveEntidadFederativa,Procedencia, IdGuidEmpleado,IdGuidNomina,UUID) VALUES (@CURP,@NumeroSeguridadSocial,@FechaInicioRelacionLaboral,@Antiguedad,@TipoContracto,@Sindicalizado,@TipoJornada,@TipoRegimen,@NumeroEmpleado,@Departamento,@Puesto,@RiesgoPuesto,@PeriodicidadPago,@Banco,@CuentaBancario,@SalarioBaseCoutaAportacion,@SalarioDiarioIntegrado,@ClaveEntidadFederativa,@Procedencia, @IdGuidEmpleado,@IdGuidNomina,@UUID);";

        /// <summary>
        /// Rewrites every column except UUID, which is only the key in the WHERE clause; unlike the
        /// select methods, the UUID is bound as the caller gave it, without lowercasing.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE V12Empleados " +
            "SET CURP = @CURP, " +
            "NumeroSeguridadSocial = @NumeroSeguridadSocial, " +
            " FechaInicioRelacionLaboral = @FechaInicioRelacionLaboral, " +
            " Antiguedad = @Antiguedad, " +
            " TipoContracto = @TipoContracto, " +
            " Sindicalizado = @Sindicalizado, " +
            " TipoJornada = @TipoJornada, " +
            " TipoRegimen = @TipoRegimen, " +
            " NumeroEmpleado = @NumeroEmpleado, " +
            " Departamento = @Departamento, " +
            " Puesto = @Puesto, " +
            " RiesgoPuesto = @RiesgoPuesto, " +
            " PeriodicidadPago = @PeriodicidadPago, " +
            " Banco = @Banco, " +
            " CuentaBancario = @CuentaBancario, " +
            " SalarioBaseCoutaAportacion = @SalarioBaseCoutaAportacion, " +
            " SalarioDiarioIntegrado = @SalarioDiarioIntegrado, " +
            " ClaveEntidadFederativa = @ClaveEntidadFederativa, " +
            "IdGuidEmpleado = @IdGuidEmpleado," +
            "Procedencia = @Procedencia, " +
            " IdGuidNomina = @IdGuidNomina " +
            " WHERE " +
            " UUID = @UUID";
        #endregion

        #region Cosntructor
        public NominaEmpleadoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; configuracion is dereferenced a few lines below, so
            // passing null for it raises a NullReferenceException from the constructor instead.
            if (Connection == null)
            {
                throw new ArgumentNullException("A valid database connection is required Connection");
            }

            _Connection = Connection;
            _configuracion = configuracion;
            // Converts the configured database manager name into a TypeDB; this value decides
            // which connection GetConnection builds and which SqlKata compiler
            // findAllProcedenciaFull uses.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }
        #endregion

        #region Interfaz
        /// <summary>
        /// Insercion a la tabla
        /// </summary>
        public int add(Empleado value)
        {
            // Stays 0 if anything below throws, so a failed insert returns 0.
            int resultado = 0;
            try
            {
                // The local connection is disposed by the using block on every path, including
                // when Execute throws.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Execute returns the affected row count, so a successful single-row
                        // insert gives 1.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // If Execute throws, Commit is skipped and the transaction is disposed
                        // uncommitted, so no partial row is kept.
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Insercion a la tabla Asyncrona
        /// </summary>
        public async Task<int> addAsync(Empleado value)
        {
            // Same flow as add, with the open and the insert awaited; 0 is returned on any
            // failure.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        // Commit stays synchronous even though the insert before it is awaited.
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Eliminacion por UUID
        /// </summary>
        public bool delete(string instance)
        {
            // Left at 0 on failure, which makes the method return false exactly as when no row
            // matched.
            int resultado = 0;
            try
            {
                // Runs on the injected connection without a transaction, so the delete takes
                // effect as soon as the statement finishes.
                _Connection.Open();
                // The UUID is bound as given, not lowercased the way findOne does, so casing must
                // match the stored value.
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
            }
            catch (TimeoutException)
            {
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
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

            // True when at least one row was removed; deleting a UUID that does not exist returns
            // false, the same as a failed call.
            return (resultado >= 1);
        }

        public bool deleteAll()
        {
            // Stays 0 both on failure and on an already empty table, so either case returns false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Passes null as the parameter object because the statement has no
                        // placeholders; the transaction still wraps the delete so it commits as a
                        // unit.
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

            // Example: a table holding 3 rows gives Execute 3 and returns true; an empty table
            // gives 0 and returns false.
            return (resultado >= 1);
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row whose Procedencia equals the argument, regardless of
                        // UUID.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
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

            return (resultado >= 1);
        }

        /// <summary>
        /// TimeoutException, SqlException and any other exception are caught and logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both conditions must hold, so a UUID that exists under another
                        // Procedencia is left in place and the call returns false.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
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

            return (resultado >= 1);
        }

        public IEnumerable<Empleado> findAll()
        {
            // Stays null only when an exception is caught; a successful query over an empty table
            // yields an empty list instead.
            IEnumerable<Empleado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // buffered is true and ToList materialises the rows while the connection
                        // is still open, so the result can be used after the connection is
                        // disposed.
                        resultado = connection.Query<Empleado>(SQL_SELECT_All, null, transaction, true).ToList();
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
            return resultado;
        }

        public IEnumerable<Empleado> findAllProcedencia(string procedencia)
        {
            // Null signals failure; an empty list means the query ran and no row had that
            // Procedencia.
            IEnumerable<Empleado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Rows are read into a list inside the transaction, which is then
                        // committed even though the statement only reads.
                        resultado = connection.Query<Empleado>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction, true).ToList();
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
            return resultado;
        }

        /// <summary>
        /// Builds the query with SqlKata instead of a fixed SQL string; orderBy is accepted but not
        /// read by this code.
        /// </summary>
        public IEnumerable<Empleado> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Empleado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The compiler is chosen from the configured database type so the generated
                    // SQL fits that engine; 30 is the command timeout passed to the factory.
                    QueryFactory query = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);
                    // The alias lets JoinUtil and the Where clause below refer to columns as
                    // V12Empleados.column.
                    var variable = query.Query($"V12Empleados as V12Empleados");
                    // JoinUtil receives the query, the search parameters, the Procedencia and the
                    // base table alias, and returns the query to continue building.
                    variable = JoinUtil.joinUUIDCFDISATOrCFDILocal(variable, parametrosBusquedaSQL, procedencia, "V12Empleados");
                    variable = variable.Where($"V12Empleados.Procedencia", procedencia);
                    // The connection is opened only after the query is built, since composing a
                    // SqlKata query does not touch the database.
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The transaction is never committed here; it is disposed when the using
                        // block ends, which is harmless because the query only reads.
                        resultado = variable.Get<Empleado>(transaction);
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
                // Only logs; this is the one method whose finally does not close the injected
                // connection.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }


        public Empleado findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            // Null means either that no row matched or that an exception was caught; the log is
            // the only way to tell them apart.
            Empleado resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // IdGuidNomina and UUID are lowercased through ConvertToLower.UUID before
                        // binding, while Procedencia is sent unchanged; FirstOrDefault keeps only
                        // the first row if several match.
                        resultado = connection.Query<Empleado>(SQL_SELECT_WHERE_UUIDAndProcedencia, new { IdGuidNomina = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia }, transaction, true).FirstOrDefault();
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
            return resultado;
        }

        public Empleado findOne(string UUIDs)
        {
            // Null both when no row has the UUID and when the query fails.
            Empleado resultado = null;
            try
            {
                // Opens the injected connection; the finally closes it again, so it is left closed
                // after each call.
                _Connection.Open();
                // Query runs without a transaction; the UUID is lowercased first so it matches
                // rows stored in lowercase.
                resultado = _Connection.Query<Empleado>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, null, true).FirstOrDefault();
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
            return resultado;
        }

        public bool update(Empleado instance)
        {
            // Left at 0 on failure, giving false just like an update whose UUID matched no row.
            int resultado = 0;
            try
            {
                // The injected connection is not opened first; Dapper opens a closed connection
                // itself for the call and closes it when done.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
            // True when at least one row carried the UUID; if several rows share it, all are
            // overwritten and the result is still true.
            return (resultado >= 1);
        }
        #endregion

    }
}
