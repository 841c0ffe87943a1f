/*
 * Stores and reads rows of the leyenda table through Dapper, where each row carries a UUID, an
 * IdGuidLeyenda and a Procedencia. Most methods get a fresh connection from
 * DBConnection.GetConnection, using the configuration and database type fixed in the constructor,
 * and run one statement inside a transaction that they commit. delete and update instead run on
 * the connection injected into the constructor. Every data method catches its exceptions, logs
 * them under the leyenda label and returns 0, false or null rather than throwing, so callers must
 * check the result. The finally blocks in the CRUD region always close the injected connection,
 * whichever connection the method itself used.
 */
using AccesoDatos.src.Contratos;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Loggin;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Repositorios
{
    public partial class LeyendaRepository : ILeyendaRepository
    {
        #region Variables
        private static string SQL_SELECT_All = "Select * From leyenda";
        /// <summary>
        /// Used by findOne and differs from SQL_SELECT_WHERE_UUID only in spacing.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM leyenda WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM leyenda WHERE Procedencia = @Procedencia";
        /// <summary>
        /// Filters on UUID alone; findAnByUUIDAndProcedencia applies the Procedencia match
        /// afterwards, in memory.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM leyenda  WHERE UUID = @UUID";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM leyenda WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_All = "DELETE FROM leyenda";

        private static string SQL_DELETE_WHERE = "DELETE FROM leyenda WHERE UUID = @UUID ";

        private static string SQL_INSERT = "INSERT INTO leyenda (IdGuidLeyenda,disposicionFiscal,norma,textoLeyenda,IdGuidLeyendasFiscales,UUID,Procedencia)values(@IdGuidLeyenda,@disposicionFiscal,@norma,@textoLeyenda,@IdGuidLeyendasFiscales,@UUID,@Procedencia); ";
        /// <summary>
        /// The row is matched by its UUID together with its IdGuidLeyenda, so only that leyenda is
        /// overwritten.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE leyenda SET disposicionFiscal= @disposicionFiscal, norma = @norma, textoLeyenda = @textoLeyenda, IdGuidLeyendasFiscales = @IdGuidLeyendasFiscales,  Procedencia = @Procedencia WHERE  UUID = @UUID AND IdGuidLeyenda = @IdGuidLeyenda";

        /// <summary>
        /// Passed to every Messages call so that log lines name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "leyenda";

        /// <summary>
        /// The injected connection, which only delete and update run statements on, though every
        /// finally in the CRUD region closes it.
        /// </summary>
        private IDbConnection _Connection = null;

        private Common.src.Model.Configuraciones.Configuracion _configuracion = null;
        /// <summary>
        /// SqlServer is only the starting value; the constructor replaces it with the type parsed
        /// from the configuration.
        /// </summary>
        private Common.Enum.TypeDB _TypeDB = Common.Enum.TypeDB.SqlServer;

        #endregion
        /// <summary>
        /// Only a null Connection is rejected explicitly; configuracion must also be non-null,
        /// because its Server.GestorBd is read to pick the database type.
        /// </summary>
        public LeyendaRepository(IDbConnection Connection, Common.src.Model.Configuraciones.Configuracion configuracion)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");
            _Connection = Connection;
            _configuracion = configuracion;
            _TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        #region CRUD

        /// <summary>
        /// Returns the affected-row count from Execute, normally 1 for one inserted row, or 0 when
        /// any exception was caught and logged.
        /// </summary>
        public int add(Leyenda value)
        {
            int resultado = 0;
            try
            {
                // Runs on its own connection from the configuration, not on _Connection; the using
                // block disposes it after the commit.
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        resultado = connection.Execute(SQL_INSERT, value, transaction);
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
                // Closes the injected connection, not the one opened above, which the using block
                // has already disposed.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }
        /// <summary>
        /// Opening and executing are awaited, but BeginTransaction and Commit run synchronously.
        /// </summary>
        public async Task<int> addAsync(Leyenda value)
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
        /// Binds UUIDs exactly as given, unlike findOne, which passes it through
        /// ConvertToLower.UUID first; returns true when one or more rows were removed, so a UUID
        /// matching 3 rows gives 3 and true.
        /// </summary>
        public bool delete(string UUIDs)
        {
            int resultado = 0;
            try
            {
                // Opens the injected connection directly, and the finally block closes it again
                // whether the delete succeeded or failed.
                _Connection.Open();
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUIDs });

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
        /// Empties the whole table; it returns false both when the table was already empty and when
        /// an error was logged, so the two cases cannot be told apart.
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
                        // The named transaction argument is needed because this statement has no
                        // parameter object.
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return resultado >= 1;

        }
        /// <summary>
        /// Timeout, SQL and any other errors are logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Removes every row with this Procedencia whatever its UUID; resultado stays 0 if the
            // delete threw, so the method returns false.
            int resultado = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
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

        public void Dispose()
        {
            Dispose(true);
            // Take this object off the finalization queue and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only clears the reference to the injected connection; that connection is neither closed
        /// nor disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Realice la liberación, establezca los campos grandes en nulo y llame a Dispose() en los miembros dependientes:
                if (_Connection != null)
                {
                    _Connection = null;
                }
            }
        }

        /// <summary>
        /// Returns the rows as a List, an empty one when the table has no rows, or null when an
        /// error was logged.
        /// </summary>
        public IEnumerable<Leyenda> findAll()
        {
            IEnumerable<Leyenda> resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Even this read runs inside a transaction, committed once the rows are in
                        // the list.
                        resultado = connection.Query<Leyenda>(SQL_SELECT_All, null, transaction).ToList();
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
        /// Returns the first row for the UUID, or null both when no row matches and when an error
        /// was logged.
        /// </summary>
        public Leyenda findOne(string UUIDs)
        {
            Leyenda resultado = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // The UUID goes through ConvertToLower.UUID before binding; if several
                        // rows share it, FirstOrDefault keeps only the first one returned.
                        resultado = connection.Query<Leyenda>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, transaction).FirstOrDefault();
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
                // Unlike the other methods, this passes the operation label to CONEXION_CLOSE.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }


            return resultado;
        }

        /// <summary>
        /// Returns true when Execute reports at least one updated row; an instance whose UUID and
        /// IdGuidLeyenda match no row gives 0 and false.
        /// </summary>
        public bool update(Leyenda instance)
        {
            int resultado = 0;
            try
            {
                // Runs on the injected connection without opening it first; Dapper opens a closed
                // connection itself for the call, and the finally block closes it afterwards.
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            return resultado >= 1;
        }
        #endregion

        /// <summary>
        /// Deletes the rows of this UUID and Procedencia; true when a row went, false when none did
        /// or an error was logged.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia)
        {
            int resultado = 0;
            try
            {
                // Uses a fresh connection with no explicit transaction, so the delete takes effect
                // as a single statement.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Only the UUID goes through ConvertToLower.UUID; Procedencia is bound exactly
                    // as given.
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
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<Leyenda> findAllProcedencia(string procedencia)
        {
            IEnumerable<Leyenda> resultado = null;
            try
            {
                // Unlike the methods above, this has no finally block, so the injected connection
                // is left untouched.
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // Returns an empty list when no row has this Procedencia, which callers can
                    // tell apart from the null returned after an error.
                    resultado = connection.Query<Leyenda>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            return resultado;
        }

        /// <summary>
        /// First row with this UUID and Procedencia, or null when none matches or an error was
        /// logged.
        /// </summary>
        public Leyenda findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            Leyenda resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // The SQL matches on UUID only, so every row with that UUID comes back and
                    // FirstOrDefault keeps the first whose Procedencia equals the argument; rows
                    // with Procedencia "A" and "B" asked for "B" yield the "B" row. The comparison
                    // is exact, case included.
                    resultado = connection.Query<Leyenda>(SQL_SELECT_WHERE_UUID, new { UUID = Common.src.Utilerias.ConvertToLower.UUID(UUIDs), Procedencia = procedencia }).FirstOrDefault(x => x.Procedencia == procedencia);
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
