/*
 * Stores and reads comercioDestinatarioDomicilio rows through Dapper, with each data method
 * running one fixed SQL string from the static fields below. Most methods open a fresh connection
 * from DBConnection.GetConnection, using the configuration and database type fixed in the
 * constructor, run the statement inside a transaction and commit it; delete and update instead
 * execute on the injected connection. Each data method other than findAllProcedencia catches
 * timeout, SQL and general exceptions, logs them through LoggerService and returns 0, false or
 * null, then closes the injected connection in a finally block. Callers therefore learn of a
 * failure only through that neutral return value and the log.
 */
using Common.DataBases;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Common.src.Enum;
using Common.Enum;
using System.Collections.Generic;
using AccesoDatos.src.Contratos.Comercio_Exterior;
using System.Linq;
using System.Threading.Tasks;
using Common.Loggin;
using System.Data.SqlTypes;
using Common.src.Contratos.CRUD.Update;
using AccesoDatos.Utilerias;
using Dapper;

namespace AccesoDatos.src.Repositorios.Comercio_Exterior
{
    /// <summary>
    /// Keeps no row state between calls; its fields hold only the injected connection, the
    /// configuration and the database type chosen at construction.
    /// </summary>
    public class ComercioDestinatarioDomicilioRepository : IComercioDestinatarioDomicilioRepository
    {
        /// <summary>
        /// Has no WHERE clause, so findAll loads every row of the table in a single query.
        /// </summary>
        private static string SQL_SELECT_All = "Select * From comercioDestinatarioDomicilio ";
        /// <summary>
        /// findOne takes a UUID value.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM comercioDestinatarioDomicilio  WHERE UUID = @UUID";
        /// <summary>
        /// Can match many rows, so findAllProcedencia returns a list rather than a single entity.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM comercioDestinatarioDomicilio  WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_idGuidComercioDestinatarioAndProcedencia = "SELECT * FROM comercioDestinatarioDomicilio   WHERE UUID = @UUID";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM comercioDestinatarioDomicilio  WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_All = "DELETE FROM comercioDestinatarioDomicilio ";
        private static string SQL_DELETE_WHERE = "DELETE FROM comercioDestinatarioDomicilio  WHERE UUID = @UUID ";
        /// <summary>
        /// Deletes only rows where both UUID and Procedencia match, so a UUID stored under another
        /// Procedencia is left untouched.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_idGuidComercioDestinatario = "DELETE FROM comercioDestinatarioDomicilio  WHERE UUID = @UUID AND Procedencia = @Procedencia ";

		// Comando de insert del repositorio.
		private static string SQL_INSERT = "INSERT INTO comercioDestinatarioDomicilio " +
			" (idGuidComercioDestinatarioDomicilio" +
			",calle" +
			",numeroExterior" +
			",numeroInterior" +
			",colonia" +
			",localidad" +
			",referencia" +
			",municipio" +
			",estado" +
			",pais" +
			",codigoPostal" +
			",idGuidComercioDestinatario" +
			",UUID" +
			",procedencia" +
			")values" +
			"(@idGuidComercioDestinatarioDomicilio" +
			",@calle" +
			",@numeroExterior" +
			",@numeroInterior" +
			",@colonia" +
			",@localidad" +
			",@referencia" +
			",@municipio" +
			",@estado" +
			",@pais" +
			",@codigoPostal" +
			",@idGuidComercioDestinatario" +
			",@UUID" +
			",@procedencia" +
			"); ";
		 
		// Comando de update del repositorio.
		private static string SQL_UPDATE_SET_idGuidComercioDestinatarios = "UPDATE comercioDestinatarioDomicilio" +
			" SET idGuidComercioDestinatarioDomicilio = @idGuidComercioDestinatarioDomicilio" +
			",  calle = @calle" +
			",  numeroExterior = @numeroExterior" +
			",  numeroInterior = @numeroInterior" +
			",  colonia = @colonia" +
			",  localidad = @localidad" +
			",  referencia = @referencia" +
			",  municipio = @municipio" +
			",  estado = @estado" +
			",  pais = @pais" +
			",  codigoPostal = @codigoPostal" +
			",  Procedencia = @Procedencia" +
			",  idGuidComercioDestinatario = @idGuidComercioDestinatario" +
			" WHERE  UUID = @UUID";


		/// <summary>
		/// Label passed to every Messages call so that log entries name this table; it keeps its
		/// trailing space.
		/// </summary>
		static string OPERACION_ACTUAL = "comercioDestinatarioDomicilio ";

        /// <summary>
        /// Injected connection that delete and update execute on directly and that every finally
        /// block closes; Dispose sets it to null.
        /// </summary>
        private IDbConnection _Connection;
        private Configuracion _configuracion;
        /// <summary>
        /// The SqlServer default is always overwritten in the constructor by the value parsed from
        /// the configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;
        /// <summary>
        /// A null Connection throws ArgumentNullException here; a null configuracion, or one with a
        /// null Server, throws when configuracion.Server.GestorBd is read below.
        /// </summary>
        public ComercioDestinatarioDomicilioRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) { throw new ArgumentNullException("A valid database connection is required Connection"); }
            this._Connection = Connection;
            this._configuracion = configuracion;
            // The parsed type is handed to DBConnection.GetConnection on every call, so it decides
            // which provider each per-call connection uses.
            this._TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        //Metodos sincronos obligatorios
        public int add(ComercioDestinatarioDomicilio value)
        {
            // Dapper maps each property of value by name onto the @ parameters of SQL_INSERT and
            // returns the affected row count, which is 1 for a stored row; it stays 0 when an
            // exception is logged, so 0 means failure.
            int result = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and disposing the uncommitted
                    // transaction rolls the insert back before the exception is caught and logged.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        result = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                LoggerService.LogError(Messages.EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                // Closes the injected connection, not the per-call one, which its using block has
                // already disposed.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return result;
        }

		// Metodo for add async del repositorio.
        public async Task<int> addAsync(ComercioDestinatarioDomicilio value)
        {
            // Works like add, but the open and the insert are awaited; BeginTransaction and Commit
            // still run synchronously.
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
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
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
        /// Runs on the injected _Connection with no transaction and no explicit Open, unlike the
        /// methods that build their own connection.
        /// </summary>
        public bool delete(string UUID)
        {
            int result = 0;
            try
            {
                result = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = UUID });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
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
            // Any positive count means success, so deleting 0 rows and a logged exception both
            // return false, while a UUID matching 2 rows returns true.
            return result >= 1;
        }

        /// <summary>
        /// Removes every row of the table in one committed transaction; an empty table gives 0
        /// affected rows and so returns false.
        /// </summary>
        public bool deleteAll()
        {
            int result = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        result = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
            }
            catch (Exception e)
            {
                // This call adds the method name "deleteAll" as an extra argument, unlike the
                // other catch blocks.
                LoggerService.LogError(Messages.EXCEPTION(e, "deleteAll", OPERACION_ACTUAL));
            }
            finally
            {
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return result >= 1;
        }

        /// <summary>
        /// Deletes every row whose Procedencia equals the argument; for example, 3 matching rows
        /// give result 3 and return true, while no match returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int result = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        result = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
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
        /// Call no data method after Dispose: each of their finally blocks calls Close on
        /// _Connection, which Dispose sets to null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Standard dispose pattern; only the managed path does any work, because the class has no
        /// finalizer and no unmanaged resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._Connection != null)
                {
                    // Drops the reference without closing or disposing the connection, so its
                    // owner stays responsible for releasing it.
                    this._Connection = null;
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the table has no rows but null when an exception is logged,
        /// so callers must check for null before enumerating.
        /// </summary>
        public IEnumerable<ComercioDestinatarioDomicilio> findAll()
        {
            IEnumerable<ComercioDestinatarioDomicilio> result = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // ToList copies the rows into a list before the transaction commits and
                        // the connection is disposed, so the returned sequence does not depend on
                        // the connection.
                        result = connection.Query<ComercioDestinatarioDomicilio>(SQL_SELECT_All, null, transaction).ToList();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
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
            return result;
        }

        /// <summary>
        /// Returns null both when no row has this UUID and when an exception is logged, so callers
        /// cannot tell the two cases apart.
        /// </summary>
        public ComercioDestinatarioDomicilio findOne(string UUID)
        {
            ComercioDestinatarioDomicilio result = null;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // FirstOrDefault yields null for no match; if several rows share the UUID,
                        // one of them is returned, and with no ORDER BY which one is not fixed.
                        result = connection.Query<ComercioDestinatarioDomicilio>(SQL_SELECT_WHERE_UUID, new { UUID = UUID }, transaction).FirstOrDefault();
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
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
            return result;
        }

        /// <summary>
        /// Rewrites every column of the row whose UUID equals instance.UUID, so each property is
        /// written, with nulls stored as NULL; runs on the injected connection without a
        /// transaction.
        /// </summary>
        public bool update(ComercioDestinatarioDomicilio instance)
        {
            int result = 0;
            try
            {
                // The UUID is used only in the WHERE clause, so an update can never change a row's
                // UUID; an unknown UUID affects 0 rows and returns false.
                result = _Connection.Execute(SQL_UPDATE_SET_idGuidComercioDestinatarios, instance);
                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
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
            return result >= 1;
        }

        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int result = 0;
            try
            {
                using (DbConnection connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        // Both values must match, so a row with UUID "x" and Procedencia "A"
                        // survives a call with ("x", "B"), which returns false.
                        result = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_idGuidComercioDestinatario, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    }
                }
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException t)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(t, OPERACION_ACTUAL));
            }
            catch (SqlException s)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(s, OPERACION_ACTUAL));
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
        /// Rows with this Procedencia, or null when an error was logged.
        /// </summary>
        public IEnumerable<ComercioDestinatarioDomicilio> findAllProcedencia(string procedencia)
        {
            // Unlike the other readers, it uses no transaction, catches every exception in a
            // single block, logs nothing on success and never touches the injected connection.
            IEnumerable<ComercioDestinatarioDomicilio> resultado = null;
            try
            {
                using (var connection = Common.DataBases.DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();
                    // ToList fills the list while the connection is still open; a Procedencia with
                    // no rows yields an empty list, not null.
                    resultado = connection.Query<ComercioDestinatarioDomicilio>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }).ToList();
                }
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError(AccesoDatos.Utilerias.Messages.EXCEPTION(ex, OPERACION_ACTUAL));
            }
            // Stays null only when the catch block ran, because a successful query always assigns
            // a list.
            return resultado;
        }
    }
}
