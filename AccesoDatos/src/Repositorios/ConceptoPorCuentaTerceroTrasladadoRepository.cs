/*
 * Stores and reads PorCuentaTercerosTrasladados rows with Dapper, one row per
 * PorCuentaTerceroTrasladado, matched by UUID and grouped by Procedencia. Most methods open a
 * fresh connection from DBConnection.GetConnection, using the configuration and database type set
 * in the constructor. They run one statement inside a transaction, commit it and let the using
 * blocks dispose both. delete and update work on the injected connection instead. Each data method
 * catches its errors, logs them and returns a neutral value (0, false or null), so callers see a
 * failure only through that value.
 */
#region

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
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using static Common.Loggin.LoggerService;

#endregion

namespace AccesoDatos.src.Repositorios
{
    public class ConceptoPorCuentaTerceroTrasladadoRepository :
        Contratos.IConceptoPorCuentaTerceroTrasladadoRepository
    {
        /// <summary>
        /// Name passed to the log messages so that entries written by this repository can be told
        /// apart from others.
        /// </summary>
        private static string OPERACION_ACTUAL = nameof(ConceptoPorCuentaTerceroTrasladadoRepository);

        private static string SQL_INSERT =
            "INSERT INTO PorCuentaTercerosTrasladados (Id,Impuesto,TasaCouta,Importe,UUID,IdPorCuentaTercero,Procedencia)" +
            "values(@Id,@Impuesto,@TasaCouta,@Importe,@UUID,@IdPorCuentaTercero,@Procedencia); ";

        /// <summary>
        /// Used by findAllProcedencia. The WHERE clause on Procedencia is applied by the database,
        /// so comparison follows the column collation.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA =
            "SELECT " + " *" + "  FROM PorCuentaTercerosTrasladados" + "  WHERE Procedencia = @Procedencia";


        /// <summary>
        /// UUID is only the match key, and Id is not in the SET list, so neither changes. Every row
        /// sharing the UUID receives the same values from the instance.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs =
            "UPDATE PorCuentaTercerosTrasladados " +
            "SET " +
            "Impuesto= @Impuesto, " +
            "TasaCouta= @TasaCouta, " +
            "Importe = @Importe, " +
            "IdPorCuentaTercero = @IdPorCuentaTercero, " +
            "Procedencia = @Procedencia " +
            "WHERE  UUID = @UUID";

        private static string SQL_DELETE_WHERE =
            "DELETE " +
            "FROM PorCuentaTercerosTrasladados " +
            "WHERE UUID = @UUID ";

        /// <summary>
        /// No WHERE clause, so the statement empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All =
            "DELETE " +
            "FROM PorCuentaTercerosTrasladados";

        private static string SQL_DELETE_WHERE_PROCEDENCIA =
            "DELETE " +
            "FROM PorCuentaTercerosTrasladados " +
            "WHERE  " +
            "Procedencia = @Procedencia ";

        private static string SQL_SELECT_All =
            "Select * From " +
            "PorCuentaTercerosTrasladados";

        private static string SQL_SELECT_WHERE_UUIDs =
            "SELECT * FROM PorCuentaTercerosTrasladados WHERE UUID = @UUID";

        /// <summary>
        /// Injected connection. Only delete and update run statements on it, yet most finally
        /// blocks close it even when the method used its own connection.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Holds SqlServer only until the constructor replaces it with the value parsed from
        /// configuracion.Server.GestorBd; GetConnection receives it to pick the provider.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        public ConceptoPorCuentaTerceroTrasladadoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here. A null configuracion is dereferenced two lines
            // below and fails there with a different exception.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            this._Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Returns Dapper's affected-row count, normally 1 for the single inserted row. It returns
        /// 0 when any error was caught and logged.
        /// </summary>
        public int add(PorCuentaTerceroTrasladado value)
        {
            var Total = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped, and disposing the uncommitted
                    // transaction rolls the insert back before the catch blocks run.
                    using (var transaction = connection.BeginTransaction())
                    {
                        Total = connection.Execute(
                            SQL_INSERT,
                            value,
                            transaction);
                       
                        transaction.Commit();
                    }
                }
                // Reached only after a successful commit. The connection-close message in finally
                // is logged whether or not the insert succeeded.
                LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return Total;
        }

        /// <summary>
        /// Same steps as add, but opening the connection and executing are awaited.
        /// BeginTransaction and Commit stay synchronous calls.
        /// </summary>
        public async Task<int> addAsync(PorCuentaTerceroTrasladado value)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(
                            SQL_INSERT,
                            value,
                            transaction);
                     
                        transaction.Commit();
                    }
                }
                LogDebug(AccesoDatos.Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the one used above, which the using block
                // already disposed.
                _Connection.Close();
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Runs on the injected connection, opened here and closed in finally, with no transaction,
        /// so the delete commits on its own. The UUID goes to SQL as given, unlike findOne, which
        /// passes it through ConvertToLower.UUID first. For example, two rows with that UUID give
        /// Registros 2 and a true result.
        /// </summary>
        public bool delete(string UUIDs)
        {
            var Registros = 0;
            try
            {
                _Connection.Open();
                Registros = _Connection.Execute(SQL_DELETE_WHERE,
                    new
                    {
                        UUID = UUIDs
                    });
                LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return Registros >= 1;
        }

        /// <summary>
        /// Returns true only if the table held rows. An empty table gives Total 0 and false, the
        /// same answer as a logged error.
        /// </summary>
        public bool deleteAll()
        {
            var Total = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The named transaction argument is needed because this statement has no
                        // parameter object to occupy the second position.
                        Total = connection.Execute(
                            SQL_DELETE_All,
                            transaction: transaction);
                        
                        transaction.Commit();
                    }
                }
                LogDebug(AccesoDatos.Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return Total >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false. Returns true
        /// when at least one row matched.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            var Registros = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // One statement removes every row of that Procedencia. If it throws, the
                        // uncommitted transaction is rolled back on dispose.
                        Registros = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA,
                            new
                            {
                                Procedencia = procedencia
                            },
                            transaction);
                       
                        transaction.Commit();
                    }
                }
                LogDebug(AccesoDatos.Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }

            return Registros >= 1;
        }

        /// <summary>
        /// On success the result is a list, empty when the table has no rows. On error it stays
        /// null, so null and empty tell a failure apart from no data.
        /// </summary>
        public IEnumerable<PorCuentaTerceroTrasladado> findAll()
        {
            IEnumerable<PorCuentaTerceroTrasladado> Lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList materializes the rows while the transaction and connection are
                        // still open, before both are disposed.
                        Lista = connection.Query<PorCuentaTerceroTrasladado>(
                            SQL_SELECT_All,
                            transaction: transaction).ToList();
                      
                        transaction.Commit();
                    }
                }
                LogDebug(AccesoDatos.Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }
            return Lista;
        }

        /// <summary>
        /// Only the first row is kept when several share the UUID. SELECT * has no ORDER BY, so
        /// which row comes first is not fixed. The result is null both when nothing matches and
        /// when an error was logged.
        /// </summary>
        public PorCuentaTerceroTrasladado findOne(string UUIDs)
        {
            PorCuentaTerceroTrasladado CuentaTerceroTrasladado = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        CuentaTerceroTrasladado = connection.Query<PorCuentaTerceroTrasladado>(
                            SQL_SELECT_WHERE_UUIDs,
                            new
                            {
                                UUID = ConvertToLower.UUID(UUIDs)
                            },
                            transaction: transaction).FirstOrDefault();
                   
                        transaction.Commit();
                    }
                }
                LogDebug(AccesoDatos.Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return CuentaTerceroTrasladado;
        }

        /// <summary>
        /// The update matches rows by instance.UUID and returns true when at least one row changed.
        /// A UUID with no row gives false, just as an error does.
        /// </summary>
        public bool update(PorCuentaTerceroTrasladado instance)
        {
            var Registros = 0;

            try {
                // The injected connection is not opened here. Dapper opens a closed connection
                // itself for the command and closes it afterwards, and the finally block closes it
                // again. No transaction is used.
                Registros = _Connection.Execute(
                    SQL_UPDATE_SET_UUIDs,
                    instance);
                LogDebug(AccesoDatos.Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return Registros >= 1;
        }

        /// <summary>
        /// Same shape as findAll but filtered by Procedencia. It yields an empty list when nothing
        /// matches and null when an error was logged.
        /// </summary>
        public IEnumerable<PorCuentaTerceroTrasladado> findAllProcedencia(string procedencia)
        {
            IEnumerable<PorCuentaTerceroTrasladado> Lista = null;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList keeps the rows usable after the connection is disposed at the end
                        // of the using block.
                        Lista = connection.Query<PorCuentaTerceroTrasladado>(
                            SQL_SELECT_WHERE_PROCEDENCIA,
                            new
                            {
                                Procedencia = procedencia
                            },
                            transaction: transaction).ToList();
                      
                        transaction.Commit();
                    }
                }

                LogDebug(AccesoDatos.Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LogDebug(AccesoDatos.Utilerias.Messages.CONEXION_CLOSE());
            }
            return Lista;
        }

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            // Catches every exception in one block and has no finally, so the injected connection
            // is left untouched.
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Concatenation yields "WHERE UUID = @UUID AND Procedencia = @Procedencia".
                    // The statement runs without a transaction, and the UUID goes through
                    // ConvertToLower.UUID as in findOne.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public PorCuentaTerceroTrasladado findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            // Only the general catch exists here, so timeouts and SQL errors are logged with the
            // generic message.
            PorCuentaTerceroTrasladado resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The database filters by UUID only. Procedencia is then matched in memory
                    // with C# string equality, which is ordinal and case-sensitive whatever the
                    // column collation. For example, rows with Procedencia "A" and "B" for one
                    // UUID and procedencia "B" return the second row, while "b" returns null.
                    resultado = connection.Query<PorCuentaTerceroTrasladado>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) }).FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }
    }
}
