/*
 * Reads and writes rows of the FirmaCer table as Cer objects through Dapper over one injected
 * IDbConnection, which every method shares. Only add opens the connection itself and wraps its
 * insert in a transaction. The other methods let Dapper open the closed connection for the call.
 * Every method closes the connection in its finally block, so calls can follow one another on the
 * same instance. Timeout, SQL and most other errors are logged and swallowed, and the method then
 * returns its default result: 0, false or null.
 */
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.Utilerias;
using Common.src.Entidades.Certificados;
using Common.src.Enum;
using Dapper;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace AccesoDatos.src.Repositorios.Certificados
{
    public class CerRepository : ICerRepository
    {

        private IDbConnection _Connection;
        /// <summary>
        /// Label passed to every log message so entries from this repository can be told apart.
        /// </summary>
        private static string OPERACION_ACTUAL = "FirmaCer";
        private static string SQL_SELECT_All = "SELECT * FROM FirmaCer";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM FirmaCer WHERE IdFirma = @IdFirma";

        private static string SQL_DELETE_All = "DELETE FROM FirmaCer";
        private static string SQL_DELETE_WHERE = "DELETE FROM FirmaCer WHERE IdFirma = @IdFirma ";

        private static string SQL_INSERT = $"INSERT INTO FirmaCer (FechaInicio,FechaFinal,Folio,RFC,NumeroCertificado,FechaProcesado,IdFirma)VALUES (@FechaInicio,@FechaFinal,@Folio,@RFC,@NumeroCertificado,@FechaProcesado,@IdFirma);  ";

        /// <summary>
        /// IdFirma is the match key and is not changed; every other column is overwritten with the
        /// instance's values, including nulls.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = $"UPDATE FirmaCer SET FechaInicio = @FechaInicio,  FechaFinal = @FechaFinal, Folio = @Folio,RFC = @RFC,NumeroCertificado = @NumeroCertificado,FechaProcesado = @FechaProcesado  WHERE  IdFirma = @IdFirma";


        /// <summary>
        /// Connection defaults to null, but every method except a null-argument add dereferences
        /// it, so a real connection must be supplied.
        /// </summary>
        public CerRepository(IDbConnection Connection = null) 
            => _Connection = Connection;
        

        /// <summary>
        /// Returns the affected-row count from Execute, which is 1 for this single-row insert, or 0
        /// when any error was caught and logged.
        /// </summary>
        public int add(Cer value)
        {

            var RetornoInsercion = 0;
            // This check runs before the try, so the exception reaches the caller and the
            // connection is never opened or closed.
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            try
            {
                _Connection.Open();
                // If Execute throws, Commit is skipped and disposing the uncommitted transaction
                // rolls the insert back.
                using (IDbTransaction transaction = _Connection.BeginTransaction())
                {
                    //parametros en el query en la realidad se ponen como [select * from tabla where id= @id  and option=0 ]  y en la entidad que se va a mandar el objeto a executar  se hace de la misma manera que en esta entidad
                    RetornoInsercion = _Connection.Execute(SQL_INSERT,value, transaction);
                    transaction.Commit();
                }
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            catch (SqlException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ext, OPERACION_ACTUAL));

            }
            catch (Exception ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.EXCEPTION(ext, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());

            }

            return RetornoInsercion; 
        }




        /// <summary>
        /// Returns true when at least one row matched IdFirma, for example 1 deleted row gives true
        /// and 0 gives false. A missing IdFirma yields false without an exception.
        /// </summary>
        public bool delete(String IdFirma)
        {
            var RetornoActualzarEliminar = 0;
           
            try
            {

                // No explicit Open here, because Dapper opens a closed connection for the call.
                RetornoActualzarEliminar = _Connection.Execute(SQL_DELETE_WHERE, new { IdFirma = IdFirma });
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            catch (SqlException ext)
            {
                // Only timeout and SQL errors are caught here; any other exception propagates to
                // the caller after the finally block runs.
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return RetornoActualzarEliminar >= 1;
        }

        /// <summary>
        /// Removes every row of the table with no filter; true means at least one row existed, so
        /// an already empty table also returns false.
        /// </summary>
        public bool deleteAll()
        {
            var RetornoActualzarEliminar = 0;
            try
            {

                RetornoActualzarEliminar = _Connection.Execute(SQL_DELETE_All);  
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.DELETE_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            catch (SqlException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            catch (Exception ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.EXCEPTION(ext, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return RetornoActualzarEliminar >= 1;
        }

        /// <summary>
        /// Returns null, not an empty list, when an error was caught, so callers must tell that
        /// apart from a table with no rows.
        /// </summary>
        public IEnumerable<Cer> findAll()
        {
            IEnumerable<Cer> RetornoConsulta = null;  

            try
            {
                // ToList materializes every row before finally closes the connection, so the
                // returned sequence never reads from it later.
                RetornoConsulta =_Connection.Query<Cer>(SQL_SELECT_All).ToList();
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            catch (SqlException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ext, OPERACION_ACTUAL));

            }
            catch (Exception ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.EXCEPTION(ext, OPERACION_ACTUAL));

            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.CONEXION_CLOSE());
            }
            return RetornoConsulta; 
        }

        /// <summary>
        /// Returns null both when no row matches and when an error was logged. If several rows
        /// share an IdFirma, the first one the query returns is used.
        /// </summary>
        public Cer findOne(String IdFirma)
        {
            Cer RetornoSelect = null;
            try
            {
                //no importa que no retorne ninguna tupla
                RetornoSelect = _Connection.Query<Cer>(SQL_SELECT_WHERE_UUIDs,new { IdFirma = IdFirma}).FirstOrDefault();
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            catch (SqlException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ext, OPERACION_ACTUAL));

            }
            catch (Exception ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.EXCEPTION(ext, OPERACION_ACTUAL));

            }
            finally
            {
                _Connection.Close();
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.CONEXION_CLOSE(OPERACION_ACTUAL));

            }
            return RetornoSelect;
        }

        /// <summary>
        /// Returns true when at least one row with instance.IdFirma was updated; an IdFirma that is
        /// absent updates nothing and gives false.
        /// </summary>
        public bool update(Cer instance)
        {
            var RetornoActualzarEliminar =  0;
            try
            {
                RetornoActualzarEliminar =_Connection.Execute(SQL_UPDATE_SET_UUIDs,instance);
                Common.Loggin.LoggerService.LogDebug(Utilerias.Messages.UPDATE(OPERACION_ACTUAL));


            }
            catch ( TimeoutException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.TTIMEOUT_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            catch (SqlException ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.SQL_EXCEPTION(ext, OPERACION_ACTUAL));
            }
            catch (Exception ext)
            {
                Common.Loggin.LoggerService.LogError(Utilerias.Messages.EXCEPTION(ext, OPERACION_ACTUAL));
            }
            finally
            {
                // Unlike the other methods, no close message is logged here.
                _Connection.Close();

            }
            return RetornoActualzarEliminar >= 1;
        }
    }
}
