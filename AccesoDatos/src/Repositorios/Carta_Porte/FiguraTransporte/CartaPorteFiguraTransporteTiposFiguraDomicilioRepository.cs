/*
 * Stores and removes rows of the CartaPorteTiposFiguraDomicilio table through Dapper. The
 * constructor reads the database type once. Most methods then pass that type and the stored
 * configuration to DBConnection.GetConnection to get a fresh connection of their own. Insert,
 * delete-all and delete-by-Procedencia run one statement on that connection inside a transaction
 * and commit it. Delete by UUID runs on the injected connection instead. Each public method
 * catches every exception, logs it under OPERACION_ACTUAL and returns 0 or false, so callers see
 * failure only through the return value and the log.
 */
using AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte;

using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Enum;
using Common.src.Model.Configuraciones;

using Dapper;

using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Carta_Porte.FiguraTransporte
{
    public class CartaPorteFiguraTransporteTiposFiguraDomicilioRepository : ICartaPorteFiguraTransporteTiposFiguraDomicilioRepository
    {
        /// <summary>
        /// Injected connection: delete executes on it, and the finally blocks of add, addAsync,
        /// delete, deleteAll and deleteWhereProcedencia close it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion = null;
        /// <summary>
        /// The SqlServer default is always overwritten by the constructor from
        /// configuracion.Server.GestorBd.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        public CartaPorteFiguraTransporteTiposFiguraDomicilioRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion fails with
            // NullReferenceException when the constructor reads configuracion.Server.GestorBd.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once, so every later GetConnection call reuses the same database type without
            // reading the configuration string again.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Dapper binds the properties of value to the @ parameters of SQL_INSERT. The method
        /// returns the affected row count, 1 for one inserted row, or 0 when an exception was
        /// caught before Execute returned.
        /// </summary>
        public int add(CartaPorteTiposFiguraDomicilio value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    // Commit runs only after Execute returns. If Execute throws, the using block
                    // disposes the uncommitted transaction, which rolls the insert back, and
                    // control moves to the catch blocks.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                // Reached only after a successful commit, so this debug entry marks a stored row.
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // The timeout and SQL catches sit before the general one so each of these errors
                // is logged with its own message.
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
                // Closes the injected _Connection, not the connection used above, which its using
                // block has already disposed; it runs on success and on failure alike.
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }


            return resultado;
        }

        /// <summary>
        /// Works like add but awaits the open and the insert; BeginTransaction and Commit still run
        /// synchronously, and the awaited result is 0 after a logged error.
        /// </summary>
        public async Task<int> addAsync(CartaPorteTiposFiguraDomicilio value)
        {
            int resultado = 0;


            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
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


            return resultado;
        }

        /// <summary>
        /// Deletes rows whose UUID equals instance exactly as passed. It uses the injected
        /// connection with no transaction, so the statement stands on its own.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new
                {
                    UUID = instance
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


            // Turns the count into a flag: 2 rows deleted gives 2 >= 1, true, while 0 rows and a
            // caught exception both give false.
            return resultado >= 1;
        }

        /// <summary>
        /// Empties the whole table in one committed transaction; an already empty table yields 0
        /// rows and so returns false.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // null is passed as the parameter object because SQL_DELETE_All has no
                        // placeholders.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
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


            return resultado >= 1;
        }

        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row of this Procedencia, whatever its UUID;
                        // deleteWhereUUIDAndProcedencia narrows the same delete to one UUID.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia
                        }, transaction);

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


            return resultado >= 1;
        }

        /// <summary>
        /// The @ names in these statements must match property names of the object handed to
        /// Dapper, such as the entity in add or the anonymous objects in the delete methods.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From CartaPorteTiposFiguraDomicilio";

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CartaPorteTiposFiguraDomicilio WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CartaPorteTiposFiguraDomicilio WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CartaPorteTiposFiguraDomicilio  WHERE UUID = @UUID";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CartaPorteTiposFiguraDomicilio WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_All = "DELETE FROM CartaPorteTiposFiguraDomicilio";

        private static string SQL_DELETE_WHERE = "DELETE FROM CartaPorteTiposFiguraDomicilio WHERE UUID = @UUID ";

        /// <summary>
        /// Thirteen columns, each filled from the matching property of the entity given to add or
        /// addAsync; a property missing from the entity would leave its @ name unbound.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO CartaPorteTiposFiguraDomicilio (calle,numeroExterior,numeroInterior,colonia,localidad,referencia,municipio,estado,pais,codigoPostal,IdGuidCartaPorteFiguraTransporteTiposFigura,UUID,procedencia)values(@calle,@numeroExterior,@numeroInterior,@colonia,@localidad,@referencia,@municipio,@estado,@pais,@codigoPostal,@IdGuidCartaPorteFiguraTransporteTiposFigura,@UUID,@Procedencia); ";

        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CartaPorteTiposFiguraDomicilio SET calle = @calle,  numeroExterior = @numeroExterior,  numeroInterior = @numeroInterior,  colonia = @colonia,  localidad = @localidad,  referencia = @referencia,  municipio = @municipio,  estado = @estado,  pais = @pais,  codigoPostal = @codigoPostal,  IdGuidCartaPorteFiguraTransporteTiposFigura = @IdGuidCartaPorteFiguraTransporteTiposFigura, Procedencia = @Procedencia WHERE  UUID = @UUID";

        /// <summary>
        /// Label passed to every Messages helper so each log line names this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "CartaPorteTiposFiguraDomicilio";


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
                    // Runs without a transaction on its own fresh connection. The uuid first goes
                    // through ConvertToLower.UUID, whereas delete binds its argument unchanged.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // This method has only the general catch and writes no debug line on success, and
                // it leaves _Connection untouched.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
