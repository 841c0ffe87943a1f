/*
 * Stores and reads service-detail rows of the DetallesServicio table through Dapper, with one
 * SqlKata query for filtered reads. Most methods take a fresh connection from
 * DBConnection.GetConnection, built from the configuration and the database kind parsed in the
 * constructor, run one statement, and dispose that connection; delete instead runs its statement
 * on the connection injected at construction. Inside each method's try block, exceptions are
 * caught and logged through LoggerService, and the method returns its default of 0, false or null.
 * As a result, a caller cannot tell an empty result from a failure. Rows are keyed by UUID and
 * grouped by Procedencia, and the lookups by UUID pass the given UUID through ConvertToLower.UUID
 * before binding it.
 */
using AccesoDatos.src.Contratos.Retencion;
using AccesoDatos.Utilerias;

using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;

using Dapper;

using SqlKata.Execution;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios.Retencion
{
    /// <summary>
    /// Implements IDetallesDelServicioRepository and keeps both an injected connection and the
    /// configuration needed to open new ones per call.
    /// </summary>
    public class DetallesDelServicioRepository : IDetallesDelServicioRepository
    {
        /// <summary>
        /// Only delete runs a statement on this connection. Several other methods call Close on it
        /// in their finally blocks while doing their work on a connection of their own.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Starts as Sqlite and is replaced in the constructor. It decides which connection
        /// GetConnection builds and which SqlKata compiler findAllProcedenciaFull uses.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// Passed to every Messages builder so that the log entries name the DetallesServicio
        /// table.
        /// </summary>
        private static string OPERACION_ACTUAL = "DetallesServicio";

        public DetallesDelServicioRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked here. A null configuration instead fails when the
            // constructor reads configuracion.Server.GestorBd.
            if (Connection is null)
                throw new ArgumentNullException("A valid database connection is required");

            this._Connection = Connection;
            this._configuracion = configuracion;
           
            // Parses the GestorBd text of the configuration into a TypeDB. Every method that opens
            // its own connection depends on this value.
            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region Sentencias SQL

        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT  *  FROM DetallesServicio  WHERE Procedencia = @Procedencia";

        private static string SQL_INSERT = "INSERT INTO DetallesServicio (FormaPagoServ,TipoDeServ,SubTipServ,RFCTerceroAutorizado,FechaServ,PrecioServSinIVA,ImpuestosTrasladadosBase,ImpuestosTrasladadosImpuesto,ImpuestosTrasladadosTipoFactor,ImpuestosTrasladadosTasaCuota,ImpuestosTrasladadosImporte,ImpContrib,EntidadDondePagaLaContribucion,ComisionDelServicioBase,ComisionDelServicioPorcentaje,ComisionDelServicioImporte,UUID,Procedencia)" +
           "values(@FormaPagoServ,@TipoDeServ,@SubTipServ,@RFCTerceroAutorizado,@FechaServ,@PrecioServSinIVA,@ImpuestosTrasladadosBase,@ImpuestosTrasladadosImpuesto,@ImpuestosTrasladadosTipoFactor,@ImpuestosTrasladadosTasaCuota,@ImpuestosTrasladadosImporte,@ImpContrib,@EntidadDondePagaLaContribucion,@ComisionDelServicioBase,@ComisionDelServicioPorcentaje,@ComisionDelServicioImporte,@UUID,@Procedencia); ";

        /// <summary>
        /// Every column except UUID is overwritten. UUID appears only in the WHERE clause as the
        /// key, so update can never change a row's UUID.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE DetallesServicio " +
                                                     "SET FormaPagoServ= @FormaPagoServ, TipoDeServ = @TipoDeServ, SubTipServ = @SubTipServ, RFCTerceroAutorizado= @RFCTerceroAutorizado, FechaServ = @FechaServ, PrecioServSinIVA = @PrecioServSinIVA, ImpuestosTrasladadosBase= @ImpuestosTrasladadosBase, ImpuestosTrasladadosImpuesto = @ImpuestosTrasladadosImpuesto, ImpuestosTrasladadosTipoFactor = @ImpuestosTrasladadosTipoFactor, ImpuestosTrasladadosTasaCuota = @ImpuestosTrasladadosTasaCuota, ImpuestosTrasladadosImporte = @ImpuestosTrasladadosImporte, ImpContrib = @ImpContrib, EntidadDondePagaLaContribucion = @EntidadDondePagaLaContribucion, ComisionDelServicioBase = @ComisionDelServicioBase, ComisionDelServicioPorcentaje = @ComisionDelServicioPorcentaje, ComisionDelServicioImporte = @ComisionDelServicioImporte, Procedencia = @Procedencia " +
                                                     "WHERE  UUID = @UUID";

        private static string SQL_DELETE_WHERE = "DELETE FROM DetallesServicio WHERE UUID = @UUID ";

        /// <summary>
        /// This statement has no WHERE clause, so it removes every row of the table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM DetallesServicio";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM DetallesServicio WHERE  Procedencia = @Procedencia ";

        private static string SQL_SELECT_All = "Select * From DetallesServicio";

        /// <summary>
        /// findOne and findAnByUUIDAndProcedencia share this query. The latter filters by
        /// Procedencia in memory after the rows come back.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM DetallesServicio WHERE UUID = @UUID";

        #endregion

        #region metodos CRUD

        /// <summary>
        /// Opens a new connection, inserts the row inside a transaction and commits. It returns the
        /// affected-row count, which is 1 for this single-row insert. If anything throws, it
        /// returns 0, and the transaction is disposed without Commit.
        /// </summary>
        public int add(DetalleDelServicio value)
        {

            var resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                { 
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Execute returns the number of rows affected by the INSERT.
                        resultado = connection.Execute(SQL_INSERT, value, transaction: transaction);

                        transaction.Commit();
                    }
                }

                // This debug entry is written only when the insert has been committed and the
                // connection disposed without an exception.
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
                // The using block has already disposed the connection by this point, so this line
                // only writes the close message to the log.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Same flow as add, but the open and the insert are awaited. BeginTransaction and Commit
        /// remain synchronous calls. The method returns 0 when any step throws.
        /// </summary>
        public async Task<int> addAsync(DetalleDelServicio value)
        {

            var resultado = 0;
            try
            {
                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction: transaction);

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
        /// Deletes the rows whose UUID equals the given text as passed, without ConvertToLower. The
        /// statement runs on the injected connection and outside any transaction.
        /// </summary>
        public bool delete(string instance)
        {

            var resultado = 0;
            try
            {
                // The finally block closes this shared connection, which leaves it closed for the
                // next method that opens it.
                _Connection.Open();

                 resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });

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
                _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // Returns false when nothing was removed or an exception was logged. For example, if
            // two rows share the UUID, Execute returns 2 and the method returns true.
            return resultado >= 1;
        }


        /// <summary>
        /// Empties the table inside one transaction. It also returns false when the table was
        /// already empty, because the affected-row count is then 0.
        /// </summary>
        public bool deleteAll()
        {

            var resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {     

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                       resultado = connection.Execute(SQL_DELETE_All, transaction: transaction);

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
                _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;

        }

        /// <summary>
        /// As in the rest of this class, timeouts, SqlException and any other exception are logged,
        /// and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            var resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row of the given Procedencia. An unknown Procedencia
                        // matches nothing, and the method returns false just as it does on an
                        // error.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia },transaction: transaction);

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
                _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Returns every row as a list. An empty table gives an empty list, while a logged error
        /// gives null, so callers need to check for null before enumerating.
        /// </summary>
        public IEnumerable<DetalleDelServicio> findAll()
        {

            IEnumerable<DetalleDelServicio> resultado = null;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The rows are collected into a list here, so the result stays usable
                        // after the using block disposes the connection.
                        resultado = connection.Query<DetalleDelServicio>(SQL_SELECT_All, transaction: transaction).ToList();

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
                _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;

        }

        /// <summary>
        /// Works like findAll, but only rows whose Procedencia equals the argument are returned.
        /// The result is an empty list when none match and null when an error was logged.
        /// </summary>
        public IEnumerable<DetalleDelServicio> findAllProcedencia(string procedencia)
        {
            IEnumerable<DetalleDelServicio> resultado = null;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Query<DetalleDelServicio>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia },transaction: transaction).ToList();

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
                _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Reads the rows of one Procedencia through SqlKata instead of a fixed SQL string. The
        /// compiler chosen from _TypeDB makes the generated SQL follow the dialect of the
        /// configured database.
        /// </summary>
        public IEnumerable<DetalleDelServicio> findAllProcedenciaFull(string procedencia, Common.src.Model.Parametros.ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
       
            IEnumerable<DetalleDelServicio> resultado = null;

            QueryFactory db;
            SqlKata.Query query;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // The 30 passed here is the default command timeout of the query factory.
                    db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB), 30);


                    // Aliasing the table to its own name allows the Where clause to use the
                    // qualified column DetallesServicio.Procedencia.
                    query = db.Query("DetallesServicio as DetallesServicio")                        
                                        .Where("DetallesServicio.Procedencia", procedencia);

                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The query is only read under this transaction, and the transaction is
                        // disposed without a Commit call.
                        resultado = query.Get<DetalleDelServicio>(transaction: transaction, timeout: 100000000);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Returns the first row with the given UUID after ConvertToLower.UUID. The result is null
        /// both when no row matches and when an error was logged.
        /// </summary>
        public DetalleDelServicio findOne(string UUIDs)
        {

             DetalleDelServicio resultado = null;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // With duplicate UUIDs, FirstOrDefault keeps the first row in the order
                        // the database returns them.
                        resultado = connection.Query<DetalleDelServicio>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) },transaction: transaction).FirstOrDefault();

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
                // This call uses the CONEXION_CLOSE overload that also takes the operation name.
                _Connection.Close(); LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }


        #endregion


        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public DetalleDelServicio findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            DetalleDelServicio resultado = null;
            try
            {
                // Unlike the CRUD methods above, this method uses no transaction and catches only
                // the general Exception. It writes no debug entries.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The SQL filters by UUID only, and the Procedencia match is an ordinal,
                    // case-sensitive string comparison in memory. For example, if the stored rows
                    // for a UUID have Procedencia "A" and "B", a request for "b" returns null.
                    resultado = connection.Query<DetalleDelServicio>(SQL_SELECT_WHERE_UUIDs, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs) })
                        .FirstOrDefault(x => x.Procedencia == procedencia);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Overwrites the row of the instance's UUID; true when a row changed, false when none did
        /// or an error was logged.
        /// </summary>
        public bool update(DetalleDelServicio instance)
        {
            int resultado = 0;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // All parameters, including @UUID, come from the instance's properties. The
                    // UUID is bound exactly as stored on the instance, with no ConvertToLower.
                    resultado = connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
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
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The concatenation gives "DELETE FROM DetallesServicio WHERE UUID = @UUID AND
                    // Procedencia = @Procedencia". Both values are bound from the anonymous
                    // object, and the UUID passes through ConvertToLower.UUID.
                    resultado = connection.Execute(SQL_DELETE_WHERE + "AND Procedencia = @Procedencia", new { UUID = Common.src.Utilerias.ConvertToLower.UUID(uuid), Procedencia = procedencia });
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
    }
}
