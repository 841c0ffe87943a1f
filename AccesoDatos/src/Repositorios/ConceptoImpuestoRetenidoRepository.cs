/*
 * Reads and writes rows of the ConceptoImpuestosRetenidos table through Dapper, keyed by a
 * document UUID, the concept's IdGuidConcepto and a Procedencia value. The constructor stores an
 * injected connection and the configuration, and derives the database type from
 * configuration.Server.GestorBd. Most methods ask DBConnection.GetConnection for a fresh
 * connection with that configuration and type, run one statement inside a transaction and commit
 * it. delete and update instead run directly on the injected connection without a transaction.
 * Each query and command method closes the injected connection in its finally block, and caught
 * timeouts and SQL errors are logged rather than rethrown, so callers get 0, false or null instead
 * of an exception.
 */
using Common.Contratos;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using src = Common.src.Entidades;

namespace AccesoDatos.Repositorios
{
    /// <summary>
    /// The repository owns the injected connection: Dispose disposes it, and each query and command
    /// method closes it on exit whether or not that method used it.
    /// </summary>
    public class ConceptoImpuestoRetenidoRepository : IConceptosRetenidosRepository
    {
        #region variables de solo lecturas de Impuestos
        /// <summary>
        /// Label passed to every log message, so log lines from this repository can be told apart
        /// from other operations.
        /// </summary>
        private static string OPERACION_ACTUAL = "Concepto Impuesto Retenido";

        private static string SQL_SELECT_All = "SELECT * FROM ConceptoImpuestosRetenidos";
        /// <summary>
        /// Used by findOne with the UUID exactly as the caller passes it; no lowercasing is applied
        /// on that path.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = $"SELECT * FROM ConceptoImpuestosRetenidos WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = $"SELECT * FROM ConceptoImpuestosRetenidos WHERE Procedencia = @Procedencia";
        /// <summary>
        /// All three conditions must hold, so a row is returned only for that concept
        /// (IdGuidConcepto), that document (UUID) and that origin (Procedencia) together.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = $"SELECT * FROM ConceptoImpuestosRetenidos " +
                                                              $" WHERE IdGuidConcepto = @IdGuidConcepto " +
                                                              $" and  UUID = @UUID " +
                                                              $" and  Procedencia = @Procedencia";


        /// <summary>
        /// Has no WHERE clause, so it empties the whole table across all documents and origins.
        /// </summary>
        private static string SQL_DELETE_All = $"DELETE FROM ConceptoImpuestosRetenidos";
        private static string SQL_DELETE_WHERE = $"DELETE FROM ConceptoImpuestosRetenidos WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = $"DELETE FROM ConceptoImpuestosRetenidos WHERE UUID = @UUID AND Procedencia = @Procedencia ";
        /// <summary>
        /// Matches on origin alone, so it removes rows of every document that share that
        /// Procedencia.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA = $"DELETE FROM ConceptoImpuestosRetenidos WHERE  Procedencia = @Procedencia ";

        private static string SQL_INSERT = $"INSERT INTO ConceptoImpuestosRetenidos " +
                                           $"(Base,Impuesto,TipoFactor,TasaCouta,Importe,Procedencia,IdGuidConcepto,UUID) " +
                                           $"VALUES (@Base,@Impuesto,@TipoFactor,@TasaCouta,@Importe,@Procedencia,@IdGuidConcepto,@UUID); ";
        /// <summary>
        /// Matches on UUID, IdGuidConcepto, Procedencia and Impuesto, so only the entry of that
        /// concept, origin and tax within the document is changed.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = $"UPDATE ConceptoImpuestosRetenidos " +
                                                     $"SET Base = @Base, Impuesto = @Impuesto,  TipoFactor = @TipoFactor,  TasaCouta = @TasaCouta,  Importe = @Importe,  Procedencia = @Procedencia, IdGuidConcepto = @IdGuidConcepto  " +
                                                     $"WHERE  UUID = @UUID AND IdGuidConcepto = @IdGuidConcepto AND Procedencia = @Procedencia AND Impuesto = @Impuesto";

        #endregion variables de solo lecturas de Impuestos


        #region variables


        /// <summary>
        /// Shared connection used directly by delete and update; closed in every finally block and
        /// set to null by Dispose.
        /// </summary>
        private IDbConnection _Connection;
        private Common.src.Model.Configuraciones.Configuracion _configuracion;

        /// <summary>
        /// The Sqlite default is overwritten in the constructor, so the configured manager is the
        /// value actually used by GetConnection.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.Sqlite;

        #endregion variables


        #region Constructores

        public ConceptoImpuestoRetenidoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; a null configuracion fails with a
            // NullReferenceException when its Server property is read below.
            if (Connection is null)
            {
                throw new ArgumentNullException("A valid database connection is required");
            }

            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once here and reused on every GetConnection call, so a change to the
            // configuration after construction has no effect on the database type.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #endregion Constructores


        #region metodos FindOne Any

        //Retorna el resultado SELECT
        public src::ConceptoImpuestoRetenido findOne(string UUIDs)
        {
            // Stays null when no row matches or when a timeout or SQL error is caught, so callers
            // cannot tell those cases apart from the return value.
            var instancia = default(src::ConceptoImpuestoRetenido);

            try
            {
                // A fresh connection is opened for this call and disposed by the using block; the
                // injected _Connection is not used for the query.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // If several rows share the UUID, the first one the database returns is
                        // taken; the statement has no ORDER BY, so which one is not fixed.
                        instancia = connection.Query<src::ConceptoImpuestoRetenido>
                                    (SQL_SELECT_WHERE_UUIDs, new { UUID = UUIDs }, transaction).FirstOrDefault();

                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
                }
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                // This closes the injected connection, not the one opened above, which the using
                // block has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            return instancia;
        }

        public IEnumerable<src::ConceptoImpuestoRetenido> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            // Null after a caught error but an empty list when nothing matches, so callers should
            // check for null before enumerating.
            IEnumerable<src::ConceptoImpuestoRetenido> instancias = default(IEnumerable<src::ConceptoImpuestoRetenido>);
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both identifiers pass through ConvertToLower.UUID while procedencia is
                        // sent as given; ToList materialises the rows before the connection is
                        // disposed at the end of the using block.
                        instancias = connection.Query<src::ConceptoImpuestoRetenido>
                                    (SQL_SELECT_WHERE_UUIDRelacion,
                                    new { IdGuidConcepto = ConvertToLower.UUID(UUIDRelacion), UUID = ConvertToLower.UUID(UUID), Procedencia = procedencia },
                                    transaction).ToList();
                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));
                }
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            return instancias;
        }

        #endregion metodos FindOne Any






        #region metodos CRUD

        //Retorna el resultado DELETE
        public bool delete(string UUIDs)
        {
            // Stays 0 if an error is caught, which makes the method return false.
            int result = 0;

            try
            {
                // Runs on the injected connection without a transaction; Dapper opens the
                // connection for the call if it is closed. The UUID passes through
                // ConvertToLower.UUID first.
                result = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = ConvertToLower.UUID(UUIDs) });
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            // True when at least one row was removed; a UUID with no rows gives false, the same
            // result as a caught error.
            return result >= 1;
        }

        //Retorna el resultado DELETE ALL
        public bool deleteAll()
        {
            int result = 0;

            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The statement takes no parameters, so null is passed and the transaction
                        // is supplied positionally.
                        result = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));

                }
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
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

            // Deleting from an already empty table affects 0 rows and returns false even though
            // the statement succeeded.
            return result >= 1;

        }

        //Retorna el resultado INSERT
        public int add(src::ConceptoImpuestoRetenido value)
        {
            int result = 0;

            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Dapper maps the entity's properties onto the INSERT parameters and
                        // returns the number of affected rows, 1 for a successful single insert.
                        result = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            // 0 means nothing was inserted or an error was caught; only timeouts and SqlException
            // are caught here, so other exceptions reach the caller.
            return result;
        }

        public async Task<int> addAsync(src::ConceptoImpuestoRetenido value)
        {
            int resultado = 0;
            try
            {

                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // Opening and executing are awaited, but BeginTransaction and Commit run
                    // synchronously on the same connection.
                    await connection.OpenAsync();
                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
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


        //Retorna el resultado UPDATE
        public bool update(src::ConceptoImpuestoRetenido instance)
        {
            int result = 0;

            try
            {
                // Because Impuesto, IdGuidConcepto and Procedencia appear in both SET and WHERE,
                // only Base, TipoFactor, TasaCouta and Importe can actually change; runs on the
                // injected connection without a transaction, and Dapper opens it if closed.
                result = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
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

            // A matching row that does not exist yields 0 affected rows and so false, as does a
            // caught error.
            return result >= 1;
        }


        /// <summary>
        /// After this call _Connection is null, so any later method call throws a
        /// NullReferenceException from its finally block; the repository must not be used after
        /// disposal.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released; only the managed injected connection is
        /// handled.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    _Connection = null;
                }
            }
        }


        #endregion metodos CRUD


        #region interfaces nuevas CRUD

        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int result = 0;

            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID is sent as given, without ConvertToLower.UUID as in delete, so
                        // it matches only if the caller supplies the stored form.
                        result = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = uuid, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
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

            // True when at least one row of that document and origin was removed.
            return result >= 1;
        }


        public bool deleteWhereProcedencia(string procedencia)
        {
            int result = 0;

            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row with this origin in one transaction; the result counts
                        // rows across all documents.
                        result = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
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

            // No matching rows gives false, the same as a caught error.
            return result >= 1;
        }

        public IEnumerable<src::ConceptoImpuestoRetenido> findAllProcedencia(string procedencia)
        {
            IEnumerable<src::ConceptoImpuestoRetenido> instancias = default(IEnumerable<src::ConceptoImpuestoRetenido>);

            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows before commit, so the returned list stays valid
                        // after the connection is disposed.
                        instancias = connection.Query<src::ConceptoImpuestoRetenido>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction).ToList();

                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));

                }
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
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

            // Empty list when the origin has no rows, null when an error was caught.
            return instancias;
        }

        public IEnumerable<src::ConceptoImpuestoRetenido> findAll()
        {
            IEnumerable<src::ConceptoImpuestoRetenido> instancias = default(IEnumerable<src::ConceptoImpuestoRetenido>);
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {

                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Loads the whole table into memory in one list.
                        instancias = connection.Query<src::ConceptoImpuestoRetenido>(SQL_SELECT_All, null, transaction).ToList();

                        transaction.Commit();
                    }

                    LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));

                }
            }
            catch (TimeoutException timeout)
            {
                LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(timeout, OPERACION_ACTUAL));
            }
            catch (SqlException ex)
            {
                // Only timeouts and SqlException are caught here; any other exception passes to
                // the caller after the finally block runs.
                LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }

            // Null after a caught error, otherwise a list that is empty when the table has no
            // rows.
            return instancias;
        }




        #endregion interfaces nuevas CRUD


    }
}
