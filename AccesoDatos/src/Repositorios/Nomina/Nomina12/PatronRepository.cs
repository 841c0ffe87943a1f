/*
 * Stores and reads V12Patron rows through Dapper, with one SQL statement per public method. Most
 * writes and findAll get a fresh connection from DBConnection.GetConnection, using the
 * configuration and database type resolved in the constructor, and run inside a transaction that
 * they commit. delete, findOne and update instead run on the connection passed to the constructor.
 * Every method's finally block closes that injected connection, whichever connection did the work.
 * Errors caught inside the methods are logged through LoggerService and become 0, false or null
 * return values, and the debug entry for an operation is written only after its statement
 * succeeds.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.Loggin;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Common;

namespace AccesoDatos.Repositorios.Nomina.Nomina12
{
    /// <summary>
    /// Each public method catches and logs its own errors, so callers see failure only as 0, false
    /// or null, never as an exception. deleteWhereUUIDAndProcedencia is the exception: only timeout
    /// and SQL errors are caught there.
    /// </summary>
    public class PatronRepository : IPatronRepository
    {
        /// <summary>
        /// Injected connection, used directly by delete, findOne and update and closed at the end
        /// of every public method, so it is left closed between calls.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// Only a default; the constructor always replaces it with the value parsed from
        /// configuracion.Server.GestorBd, and it is what DBConnection.GetConnection receives to
        /// build each fresh connection.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Label passed to every log message; it is the same name as the table in the queries
        /// below.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12Patron";

        //QUERYS
        private static string SQL_SELECT_All = "Select * From V12Patron";

        /// <summary>
        /// Several rows may share a UUID; findOne keeps only the first one returned.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12Patron WHERE UUID = @UUID";

        private static string SQL_DELETE_All = "DELETE FROM V12Patron";

        private static string SQL_DELETE_WHERE = "DELETE FROM V12Patron WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12Patron WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12Patron WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        

        private static string SQL_INSERT = "INSERT INTO V12Patron (Curp,RegistroPatronal,RFCPatronOrigen,IdGuidNomina,IdGuidPatron,Procedencia,UUID) VALUES (@Curp,@RegistroPatronal,@RFCPatronOrigen,@IdGuidNomina,@IdGuidPatron,@Procedencia, @UUID);";

        /// <summary>
        /// Rewrites every column except UUID, which serves only as the match key; if several rows
        /// share the UUID, all of them are updated and update still reports true.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE V12Patron SET Curp = @Curp, RegistroPatronal = @RegistroPatronal,  RFCPatronOrigen = @RFCPatronOrigen,  IdGuidNomina = @IdGuidNomina,  IdGuidPatron = @IdGuidPatron, Procedencia = @Procedencia  WHERE  UUID = @UUID";

        public PatronRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked; configuracion is read right after, so a null one
            // surfaces as a NullReferenceException when GestorBd is accessed.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            this._Connection = Connection;
            this._configuracion = configuracion;
            this._TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one row and returns the affected-row count from Execute, normally 1; 0 means the
        /// insert failed and was logged.
        /// </summary>
        public int add(Patron value)
        {
            int resultado = 0;

            // The catches run from specific to general: timeouts, then SQL Server errors, then
            // anything else, each logged with its own message while resultado stays 0.
            try
            {


                using (DbConnection connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();

                    // If Execute throws, the transaction is disposed without Commit, which rolls
                    // the insert back before the catch blocks log the error.
                    using (var transaction = connection.BeginTransaction())
                    {

                        resultado = connection.Execute(PatronRepository.SQL_INSERT, value, transaction);

                        transaction.Commit();
                    }
                }
                // Reached only after Commit succeeded, so this entry marks a completed insert.
                LoggerService.LogDebug(Messages.add( PatronRepository.OPERACION_ACTUAL));

             }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            finally
            {

                // Closes the injected connection, not the one used above, which the using block
                // has already disposed; this runs after both success and failure.
                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Same steps as add, but opening the connection and executing the insert asynchronously;
        /// the result is likewise 0 on any logged failure.
        /// </summary>
        public async Task<int> addAsync(Patron value)
        {
            int resultado = 0;

            try
            {
              
                using (DbConnection connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
                         
                        resultado = await connection.ExecuteAsync(PatronRepository.SQL_INSERT, value, transaction);

                        transaction.Commit();
                    }
                }


                LoggerService.LogDebug( Messages.add(PatronRepository.OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            finally
            {

                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Deletes rows whose UUID equals instance exactly as given, without the
        /// ConvertToLower.UUID step findOne applies, and opens no transaction.
        /// </summary>
        public bool delete(string instance)
        {
            bool resultado = false;
            int valor = 0;

            try
            {

                    // The injected connection is opened explicitly here and closed in finally,
                    // leaving it closed again for the next call.
                    this._Connection.Open();

                valor = this._Connection.Execute(PatronRepository.SQL_DELETE_WHERE, new { UUID = instance });

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE());
            }

            // valor stays 0 when an exception is caught, so a failure and a missing row both give
            // false; for example 2 deleted rows give true, 0 give false.
            return resultado = valor >= 1 ? true : false ; 
        }

        /// <summary>
        /// Empties the table in one transaction. An already-empty table deletes 0 rows and
        /// therefore returns false, the same as a failure.
        /// </summary>
        public bool deleteAll()
        {
            int resultado = 0;
            try
            {

                using (DbConnection connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(PatronRepository.SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug( Messages.DELETE_ALL(PatronRepository.OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE());
            }

            return resultado >= 1 ? true : false;
        }
        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {

                using (DbConnection connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // Removes every row with the given Procedencia as one committed unit; for
                        // example three matching rows give resultado 3 and the method returns
                        // true.
                        resultado = connection.Execute(PatronRepository.SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug( Messages.DELETE(PatronRepository.OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            finally
            {

                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE());
            }

            return resultado >= 1 ? true : false;
        }


        /// <summary>
        /// Deletes only rows matching both values, so a UUID stored under another Procedencia is
        /// left in place and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {

                using (DbConnection connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(PatronRepository.SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug( Messages.DELETE(PatronRepository.OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            finally
            {

                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE());
            }

            return resultado >= 1 ? true : false;
        }

        /// <summary>
        /// Returns null when an error was caught and an empty list when the table has no rows, so
        /// callers must test for both.
        /// </summary>
        public IEnumerable<Patron> findAll()
        {
            IEnumerable<Patron> resultado = null;

            try
            {



                using (DbConnection connection = DBConnection.GetConnection(this._configuracion, this._TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {

                        // ToList turns the rows into a list before the transaction commits and the
                        // using block disposes the connection.
                        resultado = connection.Query<Entities.Nomina.Nomina12.Patron>(PatronRepository.SQL_SELECT_All, null, transaction).ToList();


                        transaction.Commit();
                    }
                }

                LoggerService.LogDebug( Messages.SELECT_ALL(PatronRepository.OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            finally
            {

                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Looks up by UUID after passing it through ConvertToLower.UUID, and returns the first
        /// match, or null when nothing matched or an error was logged.
        /// </summary>
        public Patron findOne(string UUIDs)
        {
            Patron resultado = null;

            try
            {

                // The injected connection is not opened here; Dapper opens a closed connection for
                // the query and closes it afterwards, and finally closes it once more.
                resultado = this._Connection.Query<Patron>(PatronRepository.SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();

                LoggerService.LogDebug( Messages.FIND_ONE(PatronRepository.OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            finally
            {

                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE(PatronRepository.OPERACION_ACTUAL));
            }

            return resultado;
        }

        /// <summary>
        /// Updates the rows keyed by instance.UUID on the injected connection without a
        /// transaction; returns true when at least one row changed, false when none matched or an
        /// error was logged.
        /// </summary>
        public bool update(Patron instance)
        {       
            int resultado = 0;
            
            try
            { 
   

                // As in findOne, Dapper opens the closed injected connection for this single
                // statement itself.
                resultado = this._Connection.Execute(PatronRepository.SQL_UPDATE_SET_UUIDs, instance);

                LoggerService.LogDebug( Messages.UPDATE(PatronRepository.OPERACION_ACTUAL));
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));

            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, PatronRepository.OPERACION_ACTUAL));
            }
            finally
            {

                this._Connection.Close();
                LoggerService.LogDebug( Messages.CONEXION_CLOSE(PatronRepository.OPERACION_ACTUAL));
            }


            return resultado >= 1 ? true : false;
        }

      


    }
}
