/*
 * Inserts and deletes CartaPorteFiguraTransporteTiposFigura rows through Dapper, with the database
 * kind read from the configuration given to the constructor. Most methods open a new connection
 * from DBConnection.GetConnection for each call, run one statement and, where they use a
 * transaction, commit it; delete instead runs on the injected connection. The data methods catch
 * their errors, log them, and return 0 or false, so a caller cannot tell a failure from a
 * statement that matched no rows. Every method except deleteWhereUUIDAndProcedencia closes the
 * injected connection in its finally block, whichever connection did the work.
 */
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Dapper;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Carta_Porte.FiguraTransporte
{
    public partial class CartaPorteFiguraTransporteTiposFiguraRepository : AccesoDatos.src.Contratos.Carta_Porte.FiguraTransporte.ICartaPorteFiguraTransporteTiposFiguraRepository
    {
        //SELECT
        private static string SQL_SELECT_All = "Select * From CartaPorteFiguraTransporteTiposFigura";
        private static string SQL_SELECT_WHERE_UUIDs = @"SELECT * FROM CartaPorteFiguraTransporteTiposFigura WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = @"SELECT * FROM CartaPorteFiguraTransporteTiposFigura WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUID = @"SELECT * FROM CartaPorteFiguraTransporteTiposFigura  WHERE UUID = @UUID";

        //DELETE
        private static string SQL_DELETE_WHERE_PROCEDENCIA = @"DELETE FROM CartaPorteFiguraTransporteTiposFigura WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_All = "DELETE FROM CartaPorteFiguraTransporteTiposFigura";

        /// <summary>
        /// The trailing space lets deleteWhereUUIDAndProcedencia append its AND clause straight
        /// onto this text.
        /// </summary>
        private static string SQL_DELETE_WHERE = @"DELETE FROM CartaPorteFiguraTransporteTiposFigura WHERE UUID = @UUID ";

        //INSERT
        private static string SQL_INSERT = @"INSERT INTO CartaPorteFiguraTransporteTiposFigura (IdGuidCartaPorteFiguraTransporteTiposFigura,TipoFigura,RFCFigura,NumLicencia,NombreFigura,NumRegIdTribFigura,ResidenciaFiscalFigura,UUID,IdGuidCartaPorte,Procedencia)values(@IdGuidCartaPorteFiguraTransporteTiposFigura,@TipoFigura,@RFCFigura,@NumLicencia,@NombreFigura,@NumRegIdTribFigura,@ResidenciaFiscalFigura,@UUID,@IdGuidCartaPorte,@Procedencia); ";
        //UPDATES
        private static string SQL_UPDATE_SET_UUIDs = @"UPDATE CartaPorteFiguraTransporteTiposFigura SET TipoFigura= @TipoFigura, RFCFigura = @RFCFigura, NumLicencia = @NumLicencia, NombreFigura = @NombreFigura, NumRegIdTribFigura = @NumRegIdTribFigura, ResidenciaFiscalFigura = @ResidenciaFiscalFigura, IdGuidCartaPorte = @IdGuidCartaPorte, IdGuidCartaPorteFiguraTransporteTiposFigura = @IdGuidCartaPorteFiguraTransporteTiposFigura, Procedencia = @Procedencia WHERE  UUID = @UUID";


        /// <summary>
        /// Passed to every log message so that entries name the table this repository works on.
        /// </summary>
        private static string OPERACION_ACTUAL = "CartaPorteFiguraTransporteTiposFigura";

        private IDbConnection _Connection;
        /// <summary>
        /// The SqlServer default never survives construction, because the constructor either throws
        /// or overwrites it from the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        private Configuracion _configuracion;

        public CartaPorteFiguraTransporteTiposFiguraRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here; a null configuracion fails on the next line
            // with a NullReferenceException instead.
            if (Connection is null) throw new ArgumentNullException("A valid database connection is required Connection");

            this._Connection = Connection;
            _configuracion = configuracion;
            // GestorBd in the server settings picks the provider type that GetConnection uses for
            // every connection this instance opens.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        public int add(CartaPorteFiguraTransporteTiposFigura value)
        {
            int resultado = 0;

            try
            {
                // Each call gets its own connection, which the using block disposes even when
                // Execute throws.
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper binds the properties of value by name to the @ parameters and
                        // returns the affected row count, 1 for a single inserted row.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // Commit runs only if Execute succeeded; after a failure the transaction
                        // is disposed uncommitted, so the insert does not persist.
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException tex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (SqlException sqlex) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            finally
            {
                // This closes the injected connection, not the one opened above, which the using
                // block has already disposed.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // 0 means either nothing was inserted or an exception was logged above.
            return resultado;
        }
        public async Task<int> addAsync(CartaPorteFiguraTransporteTiposFigura value)
        {
            int resultado = 0;

            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, this._TypeDB))
                {
                    // Opens asynchronously, but BeginTransaction and Commit below still run
                    // synchronously.
                    await connection.OpenAsync();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The awaited result is the row count, as in add.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException tex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (SqlException sqlex) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            return resultado;
        }

        public bool delete(string instance)
        {
            int resultado = 0;

            try
            {
                // Runs on the injected connection without a transaction; the instance string is
                // bound to @UUID exactly as given.
                resultado = this._Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException tex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (SqlException sqlex) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // A UUID with two matching rows gives 2 and returns true; no match or a logged error
            // both give 0 and return false.
            return resultado >= 1;
        }
        public bool deleteAll()
        {
            int resultado = 0;

            try
            {

                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The null argument means the statement has no parameters; every row of
                        // the table is removed in one committed transaction.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException tex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (SqlException sqlex) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

            // An already empty table yields 0 deleted rows, so this returns false even though
            // nothing failed.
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
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, this._TypeDB))
                {
                    connection.Open();
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The anonymous object supplies the single @Procedencia parameter.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia}, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException tex) { LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(tex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (SqlException sqlex) { LoggerService.LogError(Messages.SQL_EXCEPTION(sqlex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            catch (Exception ex) { LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO); }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(null), TipoLog.LOG_INFO);
            }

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
                // Uses its own connection with no explicit transaction, and there is no finally
                // block, so the injected connection is left untouched.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The combined text reads WHERE UUID = @UUID AND Procedencia = @Procedencia;
                    // the uuid is passed through ConvertToLower.UUID before binding, which delete
                    // does not do.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether timeout, SQL or other, goes through this single catch and
                // is logged without a TipoLog level argument.
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // resultado stays 0 when the catch ran, so an error and a missing row both return
            // false.
            return resultado >= 1;
        }
    }
}
