/*
 * Persists and removes rows of the CartaPorteTiposFiguraPartesTransporte table with Dapper, one
 * row per entry the caller passes in. Configuration and database type are kept from construction,
 * and most methods use them to ask DBConnection.GetConnection for a new connection. On that
 * connection they run a single statement, inside a committed transaction for insert, delete-all
 * and delete-by-Procedencia. Delete by UUID instead runs directly on the injected connection.
 * Failures never leave a method: each catches any exception, logs it with OPERACION_ACTUAL and
 * reports 0 or false.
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
    public class CartaPorteFiguraTransporteTiposFiguraPartesTransporteRepository : ICartaPorteFiguraTransporteTiposFiguraPartesTransporteRepository
    {
        /// <summary>
        /// Injected at construction; delete executes on it, and the finally blocks of add,
        /// addAsync, delete, deleteAll and deleteWhereProcedencia close it.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion = null;
        /// <summary>
        /// Starts as SqlServer but is replaced in every constructor call by the parsed GestorBd
        /// value.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        public CartaPorteFiguraTransporteTiposFiguraPartesTransporteRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // A null connection fails fast with ArgumentNullException; a null configuracion
            // instead throws NullReferenceException when the constructor reads its Server
            // property.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // Computed once here and reused by each GetConnection call in the methods below.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row built from value's properties. It returns how many rows Execute
        /// reported, normally 1, or 0 if an exception was logged before Execute returned.
        /// </summary>
        public int add(CartaPorteTiposFiguraPartesTransporte value)
        {
            int resultado = 0;

            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    // Commit only follows a successful Execute. When Execute throws, disposing the
                    // transaction without a commit rolls the insert back before the catch blocks
                    // log the error.
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                // Written only once the commit has gone through.
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                // The narrower catches precede the general Exception catch, so timeouts and SQL
                // Server errors each keep their own log message.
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
                // Closes the injected connection rather than the one opened above, which the using
                // block already disposed; it runs whether or not the insert failed.
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }


            return resultado;
        }

        /// <summary>
        /// Async version of add: the open and the insert are awaited, but the transaction is begun
        /// and committed synchronously; the awaited result is 0 after a logged error.
        /// </summary>
        public async Task<int> addAsync(CartaPorteTiposFiguraPartesTransporte value)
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
        /// Deletes rows with UUID equal to instance as given, on the injected connection and
        /// without a transaction.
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


            // Any positive count is true, for example 1 deleted row gives 1 >= 1; zero rows and a
            // logged exception both give false, so the two cases look alike to the caller.
            return resultado >= 1;
        }

        /// <summary>
        /// Clears the table in one committed transaction and reports false when there was nothing
        /// to delete.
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
                        // No parameter object is passed because SQL_DELETE_All has no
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
                        // Drops all rows sharing this Procedencia regardless of UUID.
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
        /// Dapper fills each @ name in these statements from the same-named property of the
        /// parameter object passed with it.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From CartaPorteTiposFiguraPartesTransporte";

        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CartaPorteTiposFiguraPartesTransporte WHERE UUID = @UUID";

        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CartaPorteTiposFiguraPartesTransporte WHERE Procedencia = @Procedencia";

        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CartaPorteTiposFiguraPartesTransporte  WHERE UUID = @UUID";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CartaPorteTiposFiguraPartesTransporte WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_All = "DELETE FROM CartaPorteTiposFiguraPartesTransporte";

        private static string SQL_DELETE_WHERE = "DELETE FROM CartaPorteTiposFiguraPartesTransporte WHERE UUID = @UUID ";

        /// <summary>
        /// Five columns, each read from the matching property of the entity passed to add or
        /// addAsync.
        /// </summary>
        private static string SQL_INSERT = "INSERT INTO CartaPorteTiposFiguraPartesTransporte (IdGuidCartaPorteTiposFiguraPartesTransporte,ParteTransporte,UUID,IdGuidCartaPorteFiguraTransporteTiposFigura,Procedencia)values(@IdGuidCartaPorteTiposFiguraPartesTransporte,@ParteTransporte,@UUID,@IdGuidCartaPorteFiguraTransporteTiposFigura,@Procedencia); ";

        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CartaPorteFiguraTransporteTiposFigura SET ParteTransporte= @ParteTransporte, RFCFigura = @RFCFigura, IdGuidCartaPorteFiguraTransporteTiposFigura = @IdGuidCartaPorteFiguraTransporteTiposFigura, IdGuidCartaPorteTiposFiguraPartesTransporte = @IdGuidCartaPorteTiposFiguraPartesTransporte, Procedencia = @Procedencia WHERE  UUID = @UUID";

        /// <summary>
        /// Table label that every Messages helper puts into this repository's log entries.
        /// </summary>
        private static string OPERACION_ACTUAL = "CartaPorteTiposFiguraPartesTransporte";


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
                    // Uses a fresh connection and no transaction; uuid is passed through
                    // ConvertToLower.UUID before binding, unlike delete, which binds its argument
                    // unchanged.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // Only a general catch here, with no success log, and _Connection is neither used
                // nor closed by this method.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
