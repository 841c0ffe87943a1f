/*
 * Stores and reads payment rows in the Pago table through Dapper, with one method per statement
 * held in the static SQL strings. Most methods open a fresh connection from
 * DBConnection.GetConnection using the stored configuration and database type, then run their
 * statement inside a transaction and commit it. delete, findOne and update run instead on the
 * connection given to the constructor. Every data method closes that injected connection in its
 * finally block, whichever connection it actually used. Caught errors are logged through
 * LoggerService and the caller gets 0, false or null instead of an exception;
 * findAnyByUUIRelacionAndUUIDAndProcedencia catches only timeout and SQL errors.
 */
using AccesoDatos.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Pago_;
using Common.src.Enum;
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

namespace AccesoDatos.Repositorios.Pagos
{
    /// <summary>
    /// Each instance keeps one injected connection plus the configuration needed to create further
    /// connections on demand.
    /// </summary>
    public class PagoRepository : IPagoRepository
    {
        /// <summary>
        /// Used directly only by delete, findOne and update, but closed at the end of every data
        /// method; it becomes null after Dispose.
        /// </summary>
        IDbConnection _Connection;
        Configuracion _configuracion;
        /// <summary>
        /// The Sqlite default never survives construction, because the constructor always replaces
        /// it with the type parsed from the configuration.
        /// </summary>
        TypeDB _TypeDB = TypeDB.Sqlite;
        #region  DECLARACION DE COMADOS SQL 

        /// <summary>
        /// Parameter names in these statements must match Pago property names or anonymous-object
        /// members, because Dapper binds them by name.
        /// </summary>
        static string SQL_SELECT_All = "Select * From Pago";
        static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM Pago WHERE UUID = @UUID";
        static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM Pago WHERE Procedencia = @Procedencia";
        /// <summary>
        /// All three conditions must match; the caller's relation UUID is bound to the IdGuidPagos
        /// column.
        /// </summary>
        static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM Pago  WHERE IdGuidPagos = @IdGuidPagos and  UUID = @UUID  and  Procedencia = @Procedencia";

        static string SQL_DELETE_All = "DELETE FROM Pago";
        /// <summary>
        /// Matches on UUID alone, so every row sharing that UUID is removed, whatever its
        /// Procedencia.
        /// </summary>
        static string SQL_DELETE_WHERE = "DELETE FROM Pago WHERE UUID = @UUID ";
        static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM Pago WHERE  Procedencia = @Procedencia ";
        static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM Pago WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Dapper fills each @ parameter from the Pago property of the same name, so a renamed
        /// property breaks the insert.
        /// </summary>
        static string SQL_INSERT = "INSERT INTO Pago (FechaPago,FormaPago,Moneda,TipoCambio,Monto,NumeroOperacion,RFCEmisorCuentaOrdinaria,NombreBancoOrdinarioExterior,CuentaOrdenante,RFCEmisorCuentaBeneficiaria,CuentaBeneficiaria,CertificadoPago,TipoCadenaPago,CadenaPago,SelloPago,Procedencia,IdGuidPago,IdGuidPagos,UUID) VALUES (@FechaPago,@FormaPago,@Moneda,@TipoCambio,@Monto,@NumeroOperacion,@RFCEmisorCuentaOrdinaria,@NombreBancoOrdinarioExterior,@CuentaOrdenante,@RFCEmisorCuentaBeneficiaria,@CuentaBeneficiaria,@CertificadoPago,@TipoCadenaPago,@CadenaPago,@SelloPago,@Procedencia,@IdGuidPago,@IdGuidPagos,@UUID);";

        /// <summary>
        /// Overwrites every column except UUID, which is only the match key; if several rows share
        /// a UUID, all of them receive the same values.
        /// </summary>
        static string SQL_UPDATE_SET_UUIDs = "UPDATE Pago " +
                 "SET FechaPago = @FechaPago, FormaPago = @FormaPago" +
                 ",  Moneda = @Moneda" +
                 ",  TipoCambio = @TipoCambio" +
                 ",  Monto = @Monto" +
                 ",  NumeroOperacion = @NumeroOperacion" +
                 ",  RFCEmisorCuentaOrdinaria = @RFCEmisorCuentaOrdinaria" +
                 ",  NombreBancoOrdinarioExterior = @NombreBancoOrdinarioExterior" +
                 ",  CuentaOrdenante = @CuentaOrdenante" +
                 ",  RFCEmisorCuentaBeneficiaria = @RFCEmisorCuentaBeneficiaria" +
                 ",  CuentaBeneficiaria = @CuentaBeneficiaria" +
                 ",  CertificadoPago = @CertificadoPago" +
                 ",  TipoCadenaPago = @TipoCadenaPago" +
                 ",  CadenaPago = @CadenaPago" +
                 ",  SelloPago = @SelloPago" +
                 ", IdGuidPago = @IdGuidPago" +
                 ",Procedencia = @Procedencia" +
                 ", IdGuidPagos = @IdGuidPagos" +
                 "  WHERE  UUID = @UUID";

        #endregion

        #region CONSTANTES
        /// <summary>
        /// Label passed to each Messages builder so log entries name the Pago operation.
        /// </summary>
        private static string OPERACION_ACTUAL = "Pago";
        #endregion

        public PagoRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; configuracion is read straight away, so it must be
            // non-null and carry a Server whose GestorBd the parser accepts.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            this._Connection = Connection;
            _configuracion = configuracion;
            // Fixes the database type once; every later GetConnection call in this class reuses
            // it.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }


        #region Crud no cfdi

        public int add(Pago value)
        {
            // Stays 0 when any exception is caught, so the caller cannot tell a failure from an
            // insert that affected no rows.
            int resultado = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // Dapper's Execute returns the affected row count, normally 1 for a single
                        // insert.
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
                        // If Execute throws, Commit is skipped and disposing the uncommitted
                        // transaction rolls the insert back.
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the local one, which the using block already
                // disposed.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Same flow as add, except that opening the connection and executing the insert are
        /// awaited while BeginTransaction and Commit run synchronously.
        /// </summary>
        public async Task<int> addAsync(Pago value)
        {
            int resultado = 0;
            try
            {
               
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();
                    using (System.Data.IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // Errors thrown by the awaited call surface here and reach the catch
                        // blocks below, so the returned task completes with 0 instead of faulting.
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                 LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Returns true when at least one row was removed; a UUID with no rows, or any caught
        /// error, yields false.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                // Runs without a transaction on the shared connection, so each matching row is
                // deleted as soon as the statement succeeds.
                _Connection.Open();
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new
                {
                    UUID = UUIDs
                });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
             
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Returns false both on failure and when the table was already empty, because both leave
        /// the affected count at 0.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // No parameters are needed, so null is passed and only the transaction is
                        // supplied.
                        resultado = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;
        }

        /// <summary>
        /// Returns a fully loaded list, which is empty when the table has no rows, or null when an
        /// error was caught.
        /// </summary>
        public IEnumerable<Pago> findAll()
        {
            IEnumerable<Pago> resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList reads every row before the commit, so the returned data does not
                        // depend on the connection that the using block then disposes.
                        resultado = connection.Query<Pago>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }                          
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        /// <summary>
        /// Returns the first row for the UUID, or null when none exists or an error was caught;
        /// with duplicate UUIDs the others are ignored.
        /// </summary>
        public Pago findOne(String UUIDs)
        {
            Pago resultado = null;
            try
            {
                // The shared connection is not opened here; Dapper opens it if it is closed and
                // closes it again once the query finishes.
                resultado = _Connection.Query<Pago>(SQL_SELECT_WHERE_UUIDs, new
                {
                    UUID =ConvertToLower.UUID(UUIDs)
                }).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// Returns true when at least one row had that UUID; an unknown UUID or a caught error
        /// gives false.
        /// </summary>
        public bool update(Pago instance)
        {
            int resultado = 0;
            try
            {
                // Binds every SET value and the WHERE UUID from the instance, without a
                // transaction, on the shared connection.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }

        #endregion

        #region Disposable
        public void Dispose()
        {
            // Passing true releases managed resources; suppressing finalization afterwards tells
            // the runtime no finalizer work remains.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Managed objects are touched only on the explicit Dispose path, never from a
            // finalizer.
            if (disposing)
            {
                // Free any other managed objects here.
                if (_Connection != null)
                {
                    _Connection.Dispose();
                    // Nulling the field makes a second Dispose call skip the block.
                    _Connection = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Removes rows matching both the UUID in instance and the Procedencia; for example, 2
        /// matching rows give result 2 and true, and none give false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int result = 0;
            // TimeoutException, SqlException and any other exception are logged here, and the method
            // returns false.
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID is bound as passed, without ConvertToLower.UUID, so it must
                        // already match the stored form.
                        result = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new
                        {
                            UUID = instance,
                            Procedencia = procedencia
                        },transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return result >= 1;
        }

        /// <summary>
        /// Removes every row with that Procedencia in one committed statement; true means at least
        /// one row was deleted.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int result = 0;
            // TimeoutException, SqlException and any other exception are caught here and logged.
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.IDbTransaction transaction = connection.BeginTransaction())
                    {
                        result = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia
                        },transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return result >= 1;
        }

        #region Crud cfdi

        /// <summary>
        /// Returns every row matching the relation, UUID and Procedencia, as a list that is empty
        /// when nothing matches.
        /// </summary>
        public IEnumerable<Pago> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<Pago> resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both UUID arguments go through ConvertToLower.UUID while procedencia is
                        // bound unchanged.
                        resultado = connection.Query<Pago>(SQL_SELECT_WHERE_UUIDRelacion, new
                        {
                            IdGuidPagos = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia = procedencia
                        },transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                // Only timeout and SQL errors are handled here; any other exception skips the null
                // return and reaches the caller once finally has run.
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }


        /// <summary>
        /// Returns the loaded rows for that Procedencia, an empty list if none match, or null when
        /// an error was caught.
        /// </summary>
        public IEnumerable<Pago> findAllProcedencia(string procedencia)
        {
            IEnumerable<Pago> resultado = null;
            try
            {
                using (IDbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (System.Data.IDbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList reads all rows before Commit, so the result stays usable after
                        // the connection is disposed.
                        resultado = connection.Query<Pago>(SQL_SELECT_WHERE_PROCEDENCIA, new
                        {
                            Procedencia = procedencia 
                        },transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (System.TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado;
        }

        #endregion
    }
}
