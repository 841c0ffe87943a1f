/*
 * Stores and reads rows of the comercioMercanciaDescripcionesEspecificas table through Dapper,
 * with one SQL statement per public method. Every method gets its own connection from
 * DBConnection.GetConnection, using the configuration and database type fixed in the constructor.
 * It opens that connection, runs its statement inside a transaction, commits, and disposes both.
 * Failures are caught, logged through LoggerService under OPERACION_ACTUAL, and turned into a
 * neutral result of 0, false or null instead of an exception. Each finally block closes the
 * connection injected in the constructor, which no statement runs on. UUID arguments to lookups
 * and deletes pass through ConvertToLower.UUID, while add and update bind the entity's UUID as it
 * stands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Comercio_Exterior;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;

namespace AccesoDatos.src.Repositorios.Comercio_Exterior
{
    /// <summary>
    /// Specific descriptions (brand, model, serial number) of the goods of the foreign trade
    /// complement, table comercioMercanciaDescripcionesEspecificas (DataMigrations migration).
    /// </summary>
    public class ComercioMercanciaDescripcionesEspecificasRepository : IDescripcionesEspecificasRepository
    {
        /// <summary>
        /// Label handed to every Messages builder, so the debug and error lines of this class name
        /// the table.
        /// </summary>
        private static string OPERACION_ACTUAL = "comercioMercanciaDescripcionesEspecificas";

        /// <summary>
        /// SELECT * lets Dapper map each column by name onto a property of the entity; a column
        /// with no matching property is skipped.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM comercioMercanciaDescripcionesEspecificas";
        /// <summary>
        /// Used by findOne; nothing in the statement limits it to one row or fixes their order.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM comercioMercanciaDescripcionesEspecificas WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM comercioMercanciaDescripcionesEspecificas WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Has no WHERE clause, so it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM comercioMercanciaDescripcionesEspecificas";
        private static string SQL_DELETE_WHERE_UUID = "DELETE FROM comercioMercanciaDescripcionesEspecificas WHERE UUID = @UUID";
        /// <summary>
        /// Narrower than SQL_DELETE_WHERE_UUID: rows with the same UUID under another Procedencia
        /// stay in place.
        /// </summary>
        private static string SQL_DELETE_WHERE_UUID_PROCEDENCIA = "DELETE FROM comercioMercanciaDescripcionesEspecificas WHERE UUID = @UUID AND Procedencia = @Procedencia";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM comercioMercanciaDescripcionesEspecificas WHERE Procedencia = @Procedencia";
        private static string SQL_INSERT = "INSERT INTO comercioMercanciaDescripcionesEspecificas (IdGuidMercanciaDescripcionEspecifica,Marca,Modelo,SubModelo,NumeroSerie,IdGuidComercioMercancia,UUID,Procedencia) VALUES (@IdGuidMercanciaDescripcionEspecifica,@Marca,@Modelo,@SubModelo,@NumeroSerie,@IdGuidComercioMercancia,@UUID,@Procedencia)";
        /// <summary>
        /// Matches on UUID alone, so every row with that UUID is overwritten, whatever its current
        /// Procedencia, and Procedencia itself is rewritten too. UUID is not in the SET list, so
        /// update can never change it.
        /// </summary>
        private static string SQL_UPDATE_SET_UUID = "UPDATE comercioMercanciaDescripcionesEspecificas SET IdGuidMercanciaDescripcionEspecifica = @IdGuidMercanciaDescripcionEspecifica, Marca = @Marca, Modelo = @Modelo, SubModelo = @SubModelo, NumeroSerie = @NumeroSerie, IdGuidComercioMercancia = @IdGuidComercioMercancia, Procedencia = @Procedencia WHERE UUID = @UUID";

        /// <summary>
        /// Only checked for null in the constructor and closed in each finally block; statements
        /// run on connections obtained from DBConnection.GetConnection instead.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The constructor always replaces this Sqlite default with the value parsed from
        /// configuracion.Server.GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Requires a non-null connection. configuracion is not checked, and a null one throws
        /// NullReferenceException when GestorBd is read.
        /// </summary>
        public ComercioMercanciaDescripcionesEspecificasRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException($"A valid database connection is required {nameof(Connection)}");

            _Connection = Connection;
            _configuracion = configuracion;
            // The stored configuration and this parsed type together choose the provider for every
            // GetConnection call in the class.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row built from every mapped property of value and returns the affected-row
        /// count Dapper reports, normally 1. Any caught failure is logged and yields 0, so the
        /// caller never sees the exception.
        /// </summary>
        public int add(ComercioMercanciaDesripcionesEspecificas value)
        {
            int resultado = 0;
            try
            {
                // A new connection per call; the using block disposes it even when Execute throws.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and the uncommitted transaction is
                    // disposed, which rolls it back.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The transaction is passed to Dapper because, with SqlClient, a command
                        // on a connection with a pending local transaction fails unless it is
                        // enlisted in that transaction.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                // Reached only after a successful commit; any failure jumps to the catch blocks
                // and skips this message.
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // This type comes from System.Data.SqlClient; errors raised by any other
                // provider's exception types fall through to the general Exception branch below.
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // Runs on every path, closing the injected _Connection; the connection that ran
                // the insert was already disposed by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // 0 means either that nothing was inserted or that an exception was logged; the caller
            // cannot tell the two apart.
            return resultado;
        }

        /// <summary>
        /// Same flow as add, except that opening the connection and executing the insert are
        /// awaited; BeginTransaction and Commit still run synchronously. Database errors are logged
        /// and give 0 rather than faulting the returned Task.
        /// </summary>
        public async Task<int> addAsync(ComercioMercanciaDesripcionesEspecificas value)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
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
        /// Deletes every row whose UUID equals the converted argument, whatever its Procedencia.
        /// Returns true when at least one row was removed, and false when none matched or an error
        /// was logged.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Unlike add and update, the UUID goes through ConvertToLower.UUID before
                        // binding. A row is matched only if its stored UUID equals that converted
                        // form.
                        resultado = connection.Execute(SQL_DELETE_WHERE_UUID, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction);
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

            // Example: three matching rows give resultado 3 and true, while no match or a caught
            // exception leaves 0 and false.
            return resultado >= 1;
        }

        /// <summary>
        /// Removes every row of the table. On an already empty table Execute reports 0, so the
        /// result is false even though nothing failed.
        /// </summary>
        public bool deleteAll()
        {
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

        /// <summary>
        /// Deletes every row of one origin regardless of UUID. procedencia is bound unchanged, so
        /// the match follows the database's own string comparison.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // A null procedencia binds as SQL NULL, and Procedencia = NULL matches no
                        // row, so the method then returns false.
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

            return resultado >= 1;
        }

        /// <summary>
        /// Removes only rows whose converted UUID and Procedencia both match, so copies of the same
        /// UUID under other origins survive, unlike with delete.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_DELETE_WHERE_UUID_PROCEDENCIA, new { UUID = ConvertToLower.UUID(uuid), Procedencia = procedencia }, transaction);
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

            return resultado >= 1;
        }

        /// <summary>
        /// Overwrites every row having instance.UUID with the other properties of instance and
        /// returns true when at least one row changed. instance.UUID is bound as it stands, without
        /// the ConvertToLower.UUID step that delete and findOne apply.
        /// </summary>
        public bool update(ComercioMercanciaDesripcionesEspecificas instance)
        {
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The affected count covers all rows sharing that UUID, so true does not
                        // mean that exactly one row was updated.
                        resultado = connection.Execute(SQL_UPDATE_SET_UUID, instance, transaction);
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

        /// <summary>
        /// Reads the whole table into a list. An empty table gives an empty list, but a caught
        /// failure gives null, so callers must check for null before enumerating.
        /// </summary>
        public IEnumerable<ComercioMercanciaDesripcionesEspecificas> findAll()
        {
            IEnumerable<ComercioMercanciaDesripcionesEspecificas> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The read runs inside a transaction only to follow the same open, execute
                        // and commit pattern as the writes; committing it changes no data.
                        resultado = connection.Query<ComercioMercanciaDesripcionesEspecificas>(SQL_SELECT_All, null, transaction).ToList();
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
        /// Same as findAll but restricted to one Procedencia: an empty list when nothing matches,
        /// and null after a logged failure. It writes the same SELECT_ALL debug message as findAll.
        /// </summary>
        public IEnumerable<ComercioMercanciaDesripcionesEspecificas> findAllProcedencia(string procedencia)
        {
            IEnumerable<ComercioMercanciaDesripcionesEspecificas> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // As with the deletes, a null procedencia matches nothing and yields an
                        // empty list, not null.
                        resultado = connection.Query<ComercioMercanciaDesripcionesEspecificas>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();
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
        /// Returns the first row whose UUID equals the converted argument. The query has no ORDER
        /// BY, so when several origins share the UUID the database decides which one comes back.
        /// </summary>
        public ComercioMercanciaDesripcionesEspecificas findOne(string UUIDs)
        {
            ComercioMercanciaDesripcionesEspecificas resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // QueryFirstOrDefault yields null for a class type when no row matches, so
                        // absence is not an error here.
                        resultado = connection.QueryFirstOrDefault<ComercioMercanciaDesripcionesEspecificas>(SQL_SELECT_WHERE_UUID, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction);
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

            // null here has two causes, no matching row or a logged failure, and the caller cannot
            // tell which.
            return resultado;
        }
    }
}
