/*
 * Reads, inserts, updates and deletes rows of V11Nominas and maps each row to and from a Nomina
 * entity through Dapper, which binds every @name in the SQL to the member of the same name on the
 * argument object. The constructor stores an injected connection and a configuration, and parses
 * the database engine type from that configuration. Most methods ignore the injected connection:
 * they open their own through DBConnection.GetConnection and run inside a transaction. Only
 * delete, findOne and update run directly on the injected connection. Every method closes the
 * injected connection in its finally block, whichever connection it used. Timeouts, SQL errors and
 * other exceptions are caught and logged with OPERACION_ACTUAL, so callers see 0, false or null
 * instead of an exception.
 */
#region
using AccesoDatos.Contratos.Nomina.Nomina11;
using AccesoDatos.Entities.Nomina.Nomina11;
using AccesoDatos.Utilerias;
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
#endregion

namespace AccesoDatos.Repositorios.Nomina.Nomina11
{
    using Nomina = AccesoDatos.Entities.Nomina.Nomina11.Nomina;

    /// <summary>
    /// Clase Nomina Repository.
    /// Nos proporciona un acceso a la base de datos referente a la entidd Nomina
    /// </summary>
    public class NominaRepository : INominaRepository
    {
        #region "Atributos"
        //Atributos de solo lectura
        #region public readonly 

        #region private readonly 

        #endregion


        #endregion
        //Atributos de tipo estaticos
        #region static 
        #region public static 
        #region private static 
        private static string OPERACION_ACTUAL = "V11Nominas";
        #endregion
        #endregion

        //Atributos constantes
        #region const 
        #region public const 
        #region private const 
        #region SELECT
        //consultas SQL
        private static string SQL_SELECT_All = "SELECT * FROM V11Nominas";

        /// <summary>
        /// Matches on UUID only, so findOne gets back every row that shares that UUID and keeps
        /// just the first.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V11Nominas WHERE UUID = @UUID";

        /// <summary>
        /// Returns every row whose origin equals the given value. It backs findAllProcedencia.
        /// </summary>
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM V11Nominas WHERE Procedencia = @Procedencia";

        /// <summary>
        /// Both conditions must hold. A UUID that exists under another origin matches nothing here.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDAndProcedencia = "SELECT * FROM V11Nominas " +
                                                                        " WHERE UUID = @UUID AND Procedencia = @Procedencia";
        #endregion

        #region DELETE
        /// <summary>
        /// Has no WHERE clause: it empties the whole table, not just one origin.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM V11Nominas";

        /// <summary>
        /// Removes every row with the given UUID, not just one, if the UUID is repeated.
        /// </summary>
        private static string SQL_DELETE_WHERE = "DELETE FROM V11Nominas WHERE UUID = @UUID ";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V11Nominas WHERE  Procedencia = @Procedencia ";

        /// <summary>
        /// Used by deleteWhereUUIDAndProcedencia. Rows with the UUID under any other origin are
        /// kept.
        /// </summary>
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V11Nominas WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        #endregion

        #region Insert 
        private static string SQL_INSERT = "INSERT INTO V11Nominas " +
            "(Version,IdGuidNomina,RegistroPatronal,NumeroEmpleado,CURP,TipoRegimen," +
            "NumeroSeguridadSocial,FechaPago,FechaInicialPago,FechaFinalPago," +
            "NumeroDiasPagados,Departamento,TipoJornada,Clabe,Procedencia,Banco," +
            "FechaInicialRelacionLaboral,Antiguedad,Puesto,TipoContracto," +
            "PeriodicidadPago,SalarioBaseCoutaAportacion,RiesgoPuesto,SalarioDiarioIntegreso," +
            "IdGuidComprobante,UUID)" +
            " VALUES " +
            "(@Version,@IdGuidNomina,@RegistroPatronal,@NumeroEmpleado,@CURP,@TipoRegimen," +
            "@NumeroSeguridadSocial,@FechaPago,@FechaInicialPago,@FechaFinalPago," +
            "@NumeroDiasPagados,@Departamento,@TipoJornada, @Clabe,@Procedencia,@Banco," +
            "@FechaInicialRelacionLaboral,@Antiguedad,@Puesto,@TipoContracto," +
            "@PeriodicidadPago,@SalarioBaseCoutaAportacion,@RiesgoPuesto,@SalarioDiarioIntegreso," +
            "@IdGuidComprobante,@UUID); ";
        #endregion

        #region Update 
        /// <summary>
        /// Sets every inserted column except UUID, which only selects the target rows. A record's
        /// UUID cannot change through update, and every row sharing that UUID gets the same values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE V11Nominas SET " +
            "Version = @Version," +
            "IdGuidNomina = @IdGuidNomina, " +
            "RegistroPatronal = @RegistroPatronal, " +
            " NumeroEmpleado = @NumeroEmpleado, " +
            " CURP = @CURP, " +
            " TipoRegimen = @TipoRegimen, " +
            " NumeroSeguridadSocial = @NumeroSeguridadSocial, " +
            " FechaPago = @FechaPago, " +
            " FechaInicialPago = @FechaInicialPago, " +
            " FechaFinalPago = @FechaFinalPago, " +
            " NumeroDiasPagados = @NumeroDiasPagados, " +
            " Departamento = @Departamento, " +
            " Clabe = @Clabe, " +
            " Procedencia = @Procedencia, " +
            " Banco = @Banco, " +
            " FechaInicialRelacionLaboral = @FechaInicialRelacionLaboral, " +
            " Antiguedad = @Antiguedad, " +
            " Puesto = @Puesto, " +
            " TipoContracto = @TipoContracto, " +
            " TipoJornada = @TipoJornada, " +
            " PeriodicidadPago = @PeriodicidadPago, " +
            " SalarioBaseCoutaAportacion = @SalarioBaseCoutaAportacion, " +
            " RiesgoPuesto = @RiesgoPuesto, " +
            " IdGuidComprobante = @IdGuidComprobante, " +
            " SalarioDiarioIntegreso = @SalarioDiarioIntegreso " +
            " WHERE " +
            " UUID = @UUID";

        #endregion

        #endregion
        #endregion
        #endregion
        #endregion

        //Atributos de objetos
        #region "Objetos"
        #region public 
        //conexion a la base de datos
        #region private 
        private IDbConnection _Connection;
        /// <summary>
        /// Passed to DBConnection.GetConnection each time a method opens its own connection. It is
        /// also the source of the engine type.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Only a default: the constructor always replaces it with the engine parsed from the
        /// configuration.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;



        #endregion
        #endregion
        #endregion
        #endregion


        #region "Constructores"
        /// <summary>
        /// Constructor de la clase, con dos parametros
        /// </summary>
        /// <param name="Connection">instancia de la conexion a la base de datos</param>
        public NominaRepository(IDbConnection Connection, Configuracion configuracion)
        {
            // Only the connection is checked. configuracion must also be non-null and carry a
            // Server, since GestorBd is read from it below.
            if (Connection == null)
            {
                throw new ArgumentNullException("A valid database connection is required Connection");
            }


            // Kept for delete, findOne and update, and closed in every method's finally block.
            // Those closes do not dispose it, so later calls can use it again.
            this._Connection = Connection;
            this._configuracion = configuracion;
            // The engine type decides what kind of connection DBConnection.GetConnection builds
            // for the transactional methods.
            this._TypeDB= TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);        
        }
        #endregion

        #region "Metodos"
        #region public 
        #region Add Operations
        /// <summary>
        /// método donde se insertan registro
        /// </summary>
        /// <param name="value">instancia de tipo de entidad</param>
        /// <returns>indicador de la actualizacion</returns>
        public int add(Nomina value)
        {
            // Holds the affected-row count Dapper returns. It stays 0 if anything throws, so 1
            // means the row was stored and 0 means it was not.
            int s = 0;

            try
            {

                // A fresh connection per call. The using blocks dispose it and the transaction
                // even when Execute throws.
                using (var connection = DBConnection.GetConnection(this._configuracion,this._TypeDB))
                {
                    connection.Open();
                    // If Execute throws, Commit is skipped and the transaction is disposed
                    // uncommitted, so no partial insert is kept.
                    using (var transaction = connection.BeginTransaction())
                    {

                        // Dapper fills every @name in SQL_INSERT from the properties of value. A
                        // single-row insert returns 1.
                        s = connection.Execute(SQL_INSERT, value, transaction);
                        transaction.Commit();
                    };
                };

                // Logged only on success. An exception jumps straight to a catch, which writes an
                // error instead.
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
                // Closes the injected connection, not the one used above, which the using block
                // already disposed.
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            return s;
        }
        /// <summary>
        /// Works like add but awaits the open and the execute. Commit stays synchronous. Errors are
        /// swallowed the same way and give 0.
        /// </summary>
        public async Task<int> addAsync(Nomina value)
        {
            //declarando variable
            int resultado = 0;

            try
            {
                // OpenAsync means the object returned here must expose the async open of a
                // DbConnection, not just IDbConnection.
                using (var connection = DBConnection.GetConnection(this._configuracion,this._TypeDB))
                {// creando la conxion 
                    //abriendo la conexion
                    await connection.OpenAsync();
                    //creando la transaccion
                    using (var transaction = connection.BeginTransaction())
                    {


                        // ejecutar la consulta
                        resultado = await connection.ExecuteAsync(SQL_INSERT, value, transaction);
                        //valando la transaccion para salvar los cambios en la base de datos
                        transaction.Commit();
                    };
                };


                // Reached only after the commit has succeeded.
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
                // cerrando la conexion
                _Connection.Close();
                //registrrando mensage the debug
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // 1 when the row was inserted. 0 after any logged failure.
            return resultado;

        }
        #endregion

        #region Delete Operations
        /// <summary>
        /// Metodo donde se elimina informacion de la base de datos
        /// </summary>
        /// <param name="instance">identificador para eliminar</param>
        /// <returns>indicador de la operacion</returns>
        public bool delete(string instance)
        {
            // Unlike the other delete methods, this one runs on the injected connection with no
            // explicit transaction. Dapper commits each statement on its own.
            int s = 0;

            try
            {
                // The UUID is bound exactly as given, with no ConvertToLower.UUID step like
                // findOne has.
                s = this._Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // True when at least one row went away. A UUID on three rows gives 3 and true. An
            // unknown UUID or a logged error gives false.
            return s >= 1;
        }
        /// <summary>
        /// Metodo donde se eliminan 
        /// </summary>
        public bool deleteAll()
        {
            // deleteAll returns false both when the table was already empty (0 rows) and when the
            // delete failed, so callers cannot tell these apart.
            int s = 0;

            try
            {

                using (var connection = DBConnection.GetConnection(this._configuracion,this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {

                        // There are no parameters, so null is passed. The transaction still lets a
                        // failure roll back the whole delete.
                        s = connection.Execute(SQL_DELETE_All, null, transaction);
                        transaction.Commit();
                    };
                };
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // Deleting 10 rows gives 10, so true. An empty table gives 0, so false.
            return s >= 1;
        }
        /// <summary>
        /// Removes every record with the given origin. Timeouts, SQL errors and any other error are
        /// logged, and the method returns false.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            // Counts the rows removed for the origin. It stays 0 on error.
            int s = 0;

            try
            {

                using (var connection = DBConnection.GetConnection(this._configuracion,this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Only the Procedencia member of the anonymous object is bound, and its
                        // name must match @Procedencia.
                        s = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    };
                };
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // An origin with no rows gives false, the same result as a failure.
            return s >= 1;
        }
        /// <summary>
        /// Both the UUID and the origin must match. The UUID is not lowercased here, unlike in
        /// findOne and findAnByUUIDAndProcedencia. Any error is logged, and the method returns false.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            // Counts the rows deleted for the UUID and origin pair. It stays 0 on error.
            int s = 0;

            try
            {

                using (var connection = DBConnection.GetConnection(this._configuracion,this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Both names in the anonymous object must match the @UUID and @Procedencia
                        // markers in the SQL.
                        s = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction);
                        transaction.Commit();
                    };
                };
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
                this._Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }
            // True when at least one row with that UUID and origin was deleted.
            return s >= 1;
        }
        #endregion

        #region find operation
        /// <summary>
        /// metodo donde se consulta por informacion de la base de datos
        /// </summary>
        /// <returns>lista con informacion</returns>
        public IEnumerable<Nomina> findAll()
        {
            // Stays null if the query throws. Callers must therefore handle null apart from an
            // empty list, which is what a table with no rows returns.
            IEnumerable<Nomina> s = null;

            try
            {

                using (var connection = DBConnection.GetConnection(this._configuracion,this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Buffered results are turned into a list here, so every row is read
                        // before the commit and before the connection is disposed.
                        s = connection.Query<Nomina>(SQL_SELECT_All, null, transaction, true).ToList();
                        transaction.Commit();
                    };
                };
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
            // A list of all rows, an empty list for an empty table, or null after a logged error.
            return s;
        }
        /// <summary>
        /// Returns every row with the given origin. It is built like findAll: its own connection, a
        /// transaction, and null instead of an exception on failure.
        /// </summary>
        public IEnumerable<Nomina> findAllProcedencia(string procedencia)
        {
            IEnumerable<Nomina> s = null;

            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion,this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList runs inside the using blocks, so the rows are read before the
                        // connection goes away.
                        s = connection.Query<Nomina>(SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction, true).ToList();
                        transaction.Commit();
                    };
                };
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
            // An empty list means no rows matched. Null means the query failed and was logged.
            return s;

        }
        /// <summary>
        /// Returns a list, not a single entity: every row matching both the UUID and the origin.
        /// Null is returned on error.
        /// </summary>
        public IEnumerable<Nomina> findAnByUUIDAndProcedencia(string UUIDs, string procedencia)
        {
            IEnumerable<Nomina> s = null;

            try
            {
                using (var connection = DBConnection.GetConnection(this._configuracion,this._TypeDB))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID passes through ConvertToLower.UUID before binding, as in
                        // findOne. The origin is bound unchanged.
                        s = connection.Query<Nomina>(SQL_SELECT_WHERE_UUIDAndProcedencia, new { UUID = ConvertToLower.UUID(UUIDs), Procedencia = procedencia }, transaction, true).ToList();
                        transaction.Commit();
                    };
                };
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }
            // Usually at most one element, but rows sharing a UUID and origin all come back.
            return s;
        }
        /// <summary>
        /// Metodo donde se consulta informacion de algun registro 
        /// </summary>
        /// <param name="UUIDs">clave de identificacion </param>
        /// <returns>instancia de tipo entidad o null en caso de no encontrar nada</returns>
        public Nomina findOne(string UUIDs)
        {
            // Stays null both when nothing matches and when the query fails, so a null result
            // alone does not show which happened.
            Nomina s = null;
            try
            {

                // Runs on the injected connection with no transaction. Dapper opens and closes
                // that connection itself when it is closed. FirstOrDefault keeps the first of any
                // rows sharing the UUID, or null.
                s = this._Connection.Query<Nomina>(SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }, null, true).FirstOrDefault();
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
            // The first match, or null when there is no match or an error was logged.
            return s;
        }
        #endregion

        #region Update Operation 
        /// <summary>
        /// Metodo donde  se actualiza la infromacion de un registro 
        /// </summary>
        /// <param name="instance">Instancia de tipo Entidad a actualizar </param>
        /// <returns>indicador si se realizo la operacion</returns>
        public bool update(Nomina instance)
        {
            // Holds the affected-row count. It stays 0 when no row has the entity's UUID or the
            // statement fails.
            int s = 0;

            try
            {
                // Every property named in SQL_UPDATE_SET_UUIDs is read from instance, with UUID as
                // the key. Properties left at default values overwrite the stored columns too.
                s = this._Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);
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
            // True when at least one row with the UUID was overwritten. An unknown UUID gives
            // false, as does a logged error.
            return s >= 1;
        }
        #endregion

        #endregion

        #endregion

    }
}
