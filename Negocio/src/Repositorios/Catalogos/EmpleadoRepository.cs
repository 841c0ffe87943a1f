/*
 * Reads and writes the Empleados table through Dapper, with one SQL statement per public method,
 * each held as a static string at the top of the class. Every method follows the same path. It
 * gets a new DbConnection from DBConnection.GetConnection using the configuration and the database
 * kind parsed in the constructor, opens it, and runs the statement inside a transaction. It then
 * commits and lets the using blocks dispose both. Failures are caught, logged through
 * LoggerService under the OPERACION_ACTUAL label and not rethrown, so callers see 0, false or null
 * instead of an exception. Each finally block also closes the connection injected into the
 * constructor, and the synchronous and Async pairs run the same SQL with the same parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Contratos.Catalogos
{
    /// <summary>
    /// Catalogue of Empleados (DataMigrations migration), one row per RFC with the dates of its first and
    /// last invoice, its black-list mark and the listing it came from (OrigenProcedencia).
    /// </summary>
    public class EmpleadoRepository : IEmpleadoRepository
    {
        /// <summary>
        /// Label passed to every Messages helper, so the log lines written by this class name the
        /// Empleados operation.
        /// </summary>
        private static string OPERACION_ACTUAL = "Empleados";

        /// <summary>
        /// Base select. findWHere and findWHereAsync append caller text directly after it, so the
        /// string has no trailing space or terminator.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM Empleados";
        private static string SQL_SELECT_WHERE_RFC = "SELECT * FROM Empleados WHERE RFC = @RFC";
        private static string SQL_SELECT_WHERE_ORIGEN_PROCEDENCIA = "SELECT * FROM Empleados WHERE OrigenProcedencia = @OrigenProcedencia";
        /// <summary>
        /// Has no WHERE clause, so deleteAll removes every row in one statement.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM Empleados";
        private static string SQL_DELETE_WHERE_RFC = "DELETE FROM Empleados WHERE RFC = @RFC";
        private static string SQL_DELETE_WHERE_ORIGEN_PROCEDENCIA = "DELETE FROM Empleados WHERE OrigenProcedencia = @OrigenProcedencia";
        private static string SQL_INSERT = "INSERT INTO Empleados (RFC,RazonSocial,FechaPrimeraFactura,FechaUltimaFactura,IsBlackList,OrigenProcedencia) VALUES (@RFC,@RazonSocial,@FechaPrimeraFactura,@FechaUltimaFactura,@IsBlackList,@OrigenProcedencia)";
        /// <summary>
        /// RFC appears only in the WHERE clause, so update cannot change a row's RFC. An entity
        /// whose RFC is absent from the table matches nothing, and update returns false.
        /// </summary>
        private static string SQL_UPDATE_SET_RFC = "UPDATE Empleados SET RazonSocial = @RazonSocial, FechaPrimeraFactura = @FechaPrimeraFactura, FechaUltimaFactura = @FechaUltimaFactura, IsBlackList = @IsBlackList, OrigenProcedencia = @OrigenProcedencia WHERE RFC = @RFC";
        private static string SQL_UPDATE_SET_BlackList = "UPDATE Empleados SET IsBlackList = @IsBlackList WHERE RFC = @RFC";
        private static string SQL_UPDATE_SET_PrimeraFactura = "UPDATE Empleados SET FechaPrimeraFactura = @FechaPrimeraFactura WHERE RFC = @RFC";
        private static string SQL_UPDATE_SET_UltimaFactura = "UPDATE Empleados SET FechaUltimaFactura = @FechaUltimaFactura WHERE RFC = @RFC";
        /// <summary>
        /// Changes the origin of one row chosen by RFC, unlike SQL_UPDATE_SET_OrigenProcedencia,
        /// which changes every row that has a given origin.
        /// </summary>
        private static string SQL_UPDATE_SET_Procedencia = "UPDATE Empleados SET OrigenProcedencia = @OrigenProcedencia WHERE RFC = @RFC";
        private static string SQL_UPDATE_SET_OrigenProcedencia = "UPDATE Empleados SET OrigenProcedencia = @OrigenProcedencia WHERE OrigenProcedencia = @OrigenProcedenciaTodos";

        /// <summary>
        /// Checked for null in the constructor. The methods only close it in their finally blocks
        /// and run their SQL on connections obtained from DBConnection.GetConnection.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Selects the provider for DBConnection.GetConnection. The Sqlite initializer is always
        /// replaced by the parsed configuration value once the constructor finishes.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        public EmpleadoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only Connection is checked here. A null configuracion fails further down with a
            // NullReferenceException when configuracion.Server.GestorBd is read.
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            // The database kind is fixed once, here, from the configured GestorBd text and reused
            // by every method. A later change to GestorBd in the same configuration object is
            // therefore not reflected in _TypeDB.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        public int add(Empleado value)
        {
            // Holds the row count reported for the INSERT, normally 1. It stays 0 when anything
            // throws, since every exception below is logged and not rethrown.
            int resultado = 0;
            try
            {
                // Each call gets its own connection built from the configuration. The using block
                // disposes it even when one of the catch blocks below runs.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, the transaction is disposed without Commit, which rolls
                    // back the insert under ADO.NET rules, and control passes to the catch blocks.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after the using blocks complete, so this debug line means the
                // commit succeeded.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // C# requires the more specific TimeoutException and SqlException handlers to come
                // before the general Exception handler.
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // SqlException is the SqlClient type. Errors raised by other ADO.NET providers are
                // not SqlException and reach the general catch instead.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on success and failure alike. It closes the injected _Connection, not the
                // connection used above, which its using block has already disposed.
                _Connection.Close();
                // CONEXION_CLOSE is logged on every call, including calls that threw before any
                // connection was opened.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // A 0 here can mean either that nothing was inserted or that the insert failed; only
            // the log tells the two apart.
            return resultado;
        }

        public async Task<int> addAsync(Empleado value)
        {
            // Same insert as add. Only opening and executing are awaited, while BeginTransaction
            // and Commit stay synchronous.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // An exception from the awaited call surfaces here and is caught by the
                        // same handlers, so the returned task completes with 0 rather than
                        // faulting.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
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
        /// The catalogue is keyed by RFC, so the value is the RFC of the row to remove.
        /// </summary>
        public bool delete(string rfc)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Bound as an anonymous object whose RFC property fills @RFC. A null rfc
                        // is sent as NULL, RFC = NULL matches no row in SQL, and the method
                        // returns false.
                        resultado = connection.Execute(SQL_DELETE_WHERE_RFC, new { RFC = rfc }, transaction);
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

            // True when at least one row was removed, for example 1 for an existing RFC. False
            // both for an unknown RFC and for a logged failure.
            return resultado >= 1;
        }

        public bool deleteAll()
        {
            // Empties the table. The method returns false when the table was already empty,
            // because no row is affected, as well as on error.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The parameter object is null because the statement has no placeholders.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                // Logged after the commit, so a DELETE that failed and rolled back never reaches
                // this line.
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

            return resultado >= 1;
        }

        public bool deleteByOrigenProcedencia(string origenProcedencia)
        {
            // Removes every row of one listing, that is, all rows whose OrigenProcedencia equals
            // the argument. Returns true if any row was removed.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The argument name differs from the placeholder in case, so the anonymous
                        // member is named OrigenProcedencia explicitly to bind @OrigenProcedencia.
                        resultado = connection.Execute(SQL_DELETE_WHERE_ORIGEN_PROCEDENCIA, new { OrigenProcedencia = origenProcedencia }, transaction);
                        transaction.Commit();
                    }
                }
                // Uses the same DELETE message as delete, so the log does not distinguish
                // single-row deletes from by-origin deletes.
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

            return resultado >= 1;
        }

        /// <summary>
        /// Moves every row whose origin is origenProcedenciaTodos to origenProcedencia.
        /// </summary>
        public bool updateByOrigenProcedencia(string origenProcedencia, string origenProcedenciaTodos)
        {
            // Example: with origenProcedencia "B" and origenProcedenciaTodos "A", three rows of
            // origin "A" become "B", resultado is 3 and the method returns true. With no row of
            // origin "A" it returns false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The first argument feeds SET and the second feeds WHERE. Swapping them
                        // at a call site moves rows in the opposite direction.
                        resultado = connection.Execute(SQL_UPDATE_SET_OrigenProcedencia, new { OrigenProcedencia = origenProcedencia, OrigenProcedenciaTodos = origenProcedenciaTodos }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public bool updateProcedencia(string rfc, string procedencia)
        {
            // Changes OrigenProcedencia of the single row with the given RFC. Returns false when
            // that RFC is absent or the statement fails.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The anonymous member names RFC and OrigenProcedencia are what bind to
                        // the statement, so the procedencia argument becomes @OrigenProcedencia.
                        resultado = connection.Execute(SQL_UPDATE_SET_Procedencia, new { RFC = rfc, OrigenProcedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public async Task<bool> updateProcedenciaAsync(string rfc, string procedencia)
        {
            // Async form of updateProcedencia, with the same statement, the same parameters and
            // the same false result on failure.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Awaited inside the try, so a failing update is logged here rather than
                        // propagated through the task.
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_Procedencia, new { RFC = rfc, OrigenProcedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public bool update(Empleado instance)
        {
            // Rewrites RazonSocial, both invoice dates, IsBlackList and OrigenProcedencia of the
            // row whose RFC equals instance.RFC, taking every value from the instance.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The whole entity is passed, so every column in SET is overwritten,
                        // including any property left at its default in the instance.
                        resultado = connection.Execute(SQL_UPDATE_SET_RFC, instance, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public bool updateBlackListUpdate(Empleado instance)
        {
            // Changes only IsBlackList for instance.RFC. All other properties of the instance are
            // ignored.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Members declared as instance.RFC and instance.IsBlackList take those
                        // property names, which match @RFC and @IsBlackList. A null instance
                        // throws NullReferenceException here, which the general catch logs, so the
                        // method returns false.
                        resultado = connection.Execute(SQL_UPDATE_SET_BlackList, new { instance.RFC, instance.IsBlackList }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public async Task<bool> updateBlackListUpdateAsync(Empleado instance)
        {
            // Async form of updateBlackListUpdate. It binds the same two properties and returns
            // false when no row has the RFC.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dereferences instance before any await completes a query, so a null
                        // instance is caught by the general catch and the task yields false.
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_BlackList, new { instance.RFC, instance.IsBlackList }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public bool updatePrimeraFacturaUpdate(Empleado instance)
        {
            // Overwrites FechaPrimeraFactura for instance.RFC with whatever date the instance
            // carries. No comparison with the stored date is made here.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Only RFC and FechaPrimeraFactura are read from the instance, matching
                        // the statement's two placeholders.
                        resultado = connection.Execute(SQL_UPDATE_SET_PrimeraFactura, new { instance.RFC, instance.FechaPrimeraFactura }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public async Task<bool> updatePrimeraFacturaUpdateAsync(Empleado instance)
        {
            // Async form of updatePrimeraFacturaUpdate, with identical binding and result rules.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_PrimeraFactura, new { instance.RFC, instance.FechaPrimeraFactura }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public bool updateUltimaFacturaUpdate(Empleado instance)
        {
            // Overwrites FechaUltimaFactura for instance.RFC with the instance's value, without
            // comparing it to the stored date.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Only RFC and FechaUltimaFactura are read from the instance, matching
                        // @RFC and @FechaUltimaFactura.
                        resultado = connection.Execute(SQL_UPDATE_SET_UltimaFactura, new { instance.RFC, instance.FechaUltimaFactura }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public async Task<bool> updateUltimaFacturaUpdateAsync(Empleado instance)
        {
            // Async form of updateUltimaFacturaUpdate. It returns false both for an unknown RFC
            // and for a logged failure.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_UPDATE_SET_UltimaFactura, new { instance.RFC, instance.FechaUltimaFactura }, transaction);
                        transaction.Commit();
                    }
                }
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        public IEnumerable<Empleado> findAll()
        {
            // Returns every row as a list, an empty list for an empty table, or null when the
            // query failed, so callers must check for null before enumerating.
            IEnumerable<Empleado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows while the connection is still open, so the
                        // result stays usable after the using blocks dispose the connection.
                        resultado = connection.Query<Empleado>(SQL_SELECT_All, null, transaction).ToList();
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

            // Still null if any exception was caught above.
            return resultado;
        }

        public async Task<IEnumerable<Empleado>> findAllAsync()
        {
            // Async form of findAll, with the same three possible results: a filled list, an empty
            // list or null.
            IEnumerable<Empleado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The parentheses make ToList apply to the awaited rows rather than to the
                        // Task.
                        resultado = (await connection.QueryAsync<Empleado>(SQL_SELECT_All, null, transaction)).ToList();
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
            // Returns the rows of one listing. A null procedencia is sent as NULL,
            // OrigenProcedencia = NULL matches no row, and the result is an empty list rather than
            // null.
            IEnumerable<Empleado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<Empleado>(SQL_SELECT_WHERE_ORIGEN_PROCEDENCIA, new { OrigenProcedencia = procedencia }, transaction).ToList();
                        transaction.Commit();
                    }
                }
                // Logs the same SELECT_ALL message as findAll, so filtered and unfiltered reads
                // look alike in the log.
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
        /// whereConditions is appended to the select as given (the ORDER BY the catalogue services
        /// build).
        /// </summary>
        public IEnumerable<Empleado> findWHere(string whereConditions)
        {
            IEnumerable<Empleado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The text follows the select with no separator and no parameters, so it
                        // must start with a space and carry any values inline. For example, "
                        // ORDER BY RazonSocial" gives "SELECT * FROM Empleados ORDER BY
                        // RazonSocial". A null or empty whereConditions leaves the plain select
                        // and returns all rows.
                        resultado = connection.Query<Empleado>(SQL_SELECT_All + whereConditions, null, transaction).ToList();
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

            // Null only on failure. A clause that matches nothing yields an empty list.
            return resultado;
        }

        public async Task<IEnumerable<Empleado>> findWHereAsync(string whereConditions)
        {
            // Async form of findWHere, with the same concatenation rule for whereConditions.
            IEnumerable<Empleado> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // A malformed clause throws from the awaited query and is logged by the
                        // catch blocks, leaving resultado null.
                        resultado = (await connection.QueryAsync<Empleado>(SQL_SELECT_All + whereConditions, null, transaction)).ToList();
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

        public Empleado findOne(string rfc)
        {
            // Returns the row for the RFC, or null both when no row matches and when the query
            // failed.
            Empleado resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // QueryFirstOrDefault maps the first row and returns null for an empty
                        // result. With one row per RFC, at most one row is expected.
                        resultado = connection.QueryFirstOrDefault<Empleado>(SQL_SELECT_WHERE_RFC, new { RFC = rfc }, transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Callers cannot distinguish an unknown RFC from a failed lookup, because both reach
            // this line with null.
            return resultado;
        }

        public async Task<Empleado> findOneAsync(string rfc)
        {
            // Async form of findOne, with the same null result for a missing row or a failure.
            Empleado resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The awaited lookup runs inside the transaction, which is then committed
                        // even though nothing was written.
                        resultado = await connection.QueryFirstOrDefaultAsync<Empleado>(SQL_SELECT_WHERE_RFC, new { RFC = rfc }, transaction);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }
    }
}
