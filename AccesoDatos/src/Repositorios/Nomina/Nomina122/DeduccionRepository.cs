/*
 * Stores and reads payroll deduction rows in the V12Deduccion table. Plain SQL runs through Dapper
 * for inserts, deletes, lookups and updates, and SqlKata builds the two searches that take
 * ParametrosBusquedaSQL. The constructor keeps the injected connection and configuration and
 * parses the database type once. Most methods then open their own connection from
 * DBConnection.GetConnection with that configuration and type, while delete, findOne and update
 * run on the injected connection. Timeouts and SQL errors are always caught and logged through
 * LoggerService rather than rethrown, so callers see a failure only as 0, false or null.
 */
using AccesoDatos.Contratos.Nomina.Nomina12;
using AccesoDatos.Entities.Nomina.Nomina12;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.DataBase.SqlKataUtil;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Common.src.Utilerias;
using Common.src.Utilerias.Consultas;
using Dapper;
using SqlKata;
using SqlKata.Execution;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.Repositorios.Nomina.Nomina122
{
    public class DeduccionRepository : IDeduccionRepository
    {
        /// <summary>
        /// Injected connection. delete, findOne and update run on it, and every method except the
        /// two SqlKata searches closes it in its finally block.
        /// </summary>
        private IDbConnection _Connection;
        /// <summary>
        /// Server settings from which every per-call connection and the database type are taken.
        /// </summary>
        private Configuracion _configuracion;
        /// <summary>
        /// Label passed to each Messages builder so the log lines name this table.
        /// </summary>
        private static string OPERACION_ACTUAL = "V12Deduccion";
        /// <summary>
        /// Starts as SqlServer but the constructor replaces it with the configured type. It picks
        /// both the connection kind and the SqlKata compiler.
        /// </summary>
        private TypeDB _TypeDB = TypeDB.SqlServer;

        /// <summary>
        /// Dapper fills each @-name from the property of the same name on the Deduccion or
        /// anonymous object passed with the statement.
        /// </summary>
        private static string SQL_SELECT_All = "SELECT * FROM V12Deduccion";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM V12Deduccion WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM V12Deduccion WHERE Procedencia = @Procedencia";
        /// <summary>
        /// All three values must match. findAnyByUUIRelacionAndUUIDAndProcedencia fills
        /// IdGuidDeducciones from its UUIDRelacion argument.
        /// </summary>
        private static string SQL_SELECT_WHERE_UUIDRelacion = "SELECT * FROM V12Deduccion  WHERE IdGuidDeducciones = @IdGuidDeducciones  and  UUID = @UUID  and  Procedencia = @Procedencia";

        /// <summary>
        /// Has no WHERE clause, so it empties the whole table.
        /// </summary>
        private static string SQL_DELETE_All = "DELETE FROM V12Deduccion";
        private static string SQL_DELETE_WHERE = "DELETE FROM V12Deduccion WHERE UUID = @UUID ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM V12Deduccion WHERE  Procedencia = @Procedencia ";
        private static string SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID = "DELETE FROM V12Deduccion WHERE UUID = @UUID AND Procedencia = @Procedencia ";

        /// <summary>
        /// Only these seven columns are written, each taken from the Deduccion property of the same
        /// name.
        /// </summary>
        private static string SQL_INSERT = @"INSERT INTO V12Deduccion (TipoDeduccion,Clave,Concepto,Importe,Procedencia,IdGuidDeducciones,UUID) VALUES (@TipoDeduccion,@Clave,@Concepto,@Importe,@Procedencia,@IdGuidDeducciones,@UUID);  ";
       
        /// <summary>
        /// Filters on UUID, IdGuidDeducciones, TipoDeduccion and Clave, so only the matching
        /// deduction of that receipt is changed; all its deductions share IdGuidDeducciones.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = @"UPDATE V12Deduccion SET TipoDeduccion = @TipoDeduccion, Clave = @Clave,  Concepto = @Concepto,  Importe = @Importe,  Procedencia = @Procedencia, IdGuidDeducciones = @IdGuidDeducciones  WHERE  UUID = @UUID AND IdGuidDeducciones = @IdGuidDeducciones AND TipoDeduccion = @TipoDeduccion AND Clave = @Clave";
      
        /// <summary>
        /// Needs a non-null connection and a configuracion whose Server.GestorBd names the database
        /// manager.
        /// </summary>
        public DeduccionRepository(IDbConnection Connection,Configuracion configuracion)
        {
            // Only the connection is checked. A null configuracion fails on the Server access
            // below with a NullReferenceException instead.
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required Connection");

            _Connection = Connection;
            _configuracion = configuracion;
            // Parsed once here, so a later change to the configuration's GestorBd does not switch
            // the database type of this instance.
            _TypeDB = TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        /// <summary>
        /// Inserts one deduction on a fresh connection inside its own transaction and returns the
        /// affected row count. That count is 1 after a committed insert and 0 when an error was
        /// logged.
        /// </summary>
        public int add(Deduccion value)
        {
            int resultado = 0;
            try
            {
                //abrimos la conexion con la base de datos
                using (var connection = DBConnection.GetConnection(_configuracion,_TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // If Execute throws, Commit is never reached and disposing the transaction
                        // rolls the insert back.
                        resultado = connection.Execute(SQL_INSERT, param: value, transaction: transaction);

                        transaction.Commit();
                    }
                    
                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                // Closes the injected connection; the one used for the insert was already disposed
                // by its using block.
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;

        }

        /// <summary>
        /// Same insert and transaction as add, but opening and executing are awaited. It still
        /// returns 0 rather than throwing when an error was logged.
        /// </summary>
        public async Task<int> addAsync(Deduccion value)
        {
            int resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    await connection.OpenAsync();

                    using (var transaction = connection.BeginTransaction())
                    {
  
                        resultado = await connection.ExecuteAsync(SQL_INSERT, param: value, transaction: transaction);

                        // The commit itself runs synchronously after the awaited insert.
                        transaction.Commit();
                    }

                }

                LoggerService.LogDebug(Messages.add(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Removes every deduction whose UUID equals instance exactly as passed, on the injected
        /// connection without a transaction. Dapper opens that connection for the call if it is
        /// closed. Returns true when at least one row was removed, and false for no match or a
        /// logged error.
        /// </summary>
        public bool delete(string instance)
        {
            int resultado = 0;
            try
            {
                resultado = _Connection.Execute(SQL_DELETE_WHERE, new { UUID = instance });
                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Deletes every row of V12Deduccion in one committed transaction on a fresh connection.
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

                        // param is null because the statement has no placeholders.
                        resultado = connection.Execute(SQL_DELETE_All, param: null, transaction: transaction);

                        transaction.Commit();
                    }

                }

                LoggerService.LogDebug(Messages.DELETE_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            // An already empty table gives false even though nothing failed.
            return resultado >= 1;
        }

        /// <summary>
        /// Deletes all rows whose Procedencia equals procedencia, across every UUID, in one
        /// committed transaction. Returns true only if at least one row went away.
        /// </summary>
        public bool deleteWhereProcedencia(string procedencia)
        {
            int resultado = 0;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion,_TypeDB))
                {
                    connection.Open();
                    
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Timeouts, SQL errors and any other exception are caught below and
                        // logged.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction: transaction);
                        transaction.Commit();
                    }

                }

                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Deletes the rows of one receipt UUID that also carry the given Procedencia. Rows of the
        /// same UUID with another Procedencia stay.
        /// </summary>
        public bool deleteWhereUUIDAndProcedencia(string instance, string procedencia)
        {
            int resultado = 0;
            try
            {


                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // The UUID is bound as given here, whereas findOne and
                        // findAnyByUUIRelacionAndUUIDAndProcedencia pass theirs through
                        // ConvertToLower.UUID first.
                        resultado = connection.Execute(SQL_DELETE_WHERE_PROCEDENCIA_AND_UUID, new { UUID = instance, Procedencia = procedencia }, transaction: transaction);
                        transaction.Commit();
                    }

                }



                LoggerService.LogDebug(Messages.DELETE(OPERACION_ACTUAL));
            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado >= 1;
        }

        /// <summary>
        /// Returns every row as a list: empty when the table is empty, and null when an error was
        /// logged.
        /// </summary>
        public IEnumerable<Deduccion> findAll()
        {
            IEnumerable<Deduccion> resultado = null;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // ToList copies the rows into memory before the connection is disposed, so
                        // the caller can enumerate them afterwards.
                        resultado = connection.Query<Deduccion>(sql: SQL_SELECT_All, transaction: transaction,buffered: true).ToList();

                        transaction.Commit();

                    }
                }


                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;

        }

        /// <summary>
        /// Returns the rows of one Procedencia as a list; no match gives an empty list and a logged
        /// error gives null.
        /// </summary>
        public IEnumerable<Deduccion> findAllProcedencia(string procedencia)
        {
            IEnumerable<Deduccion> resultado = null;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                         resultado = connection.Query<Deduccion>(sql: SQL_SELECT_WHERE_PROCEDENCIA, new { Procedencia = procedencia }, transaction: transaction, buffered: true).ToList();

                        transaction.Commit();

                    }
                }
        
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Builds a SqlKata query over V12Deduccion, lets JoinUtil add its joins from
        /// parametrosBusquedaSQL, and keeps only rows of the given Procedencia. Returns null when
        /// an error was logged.
        /// </summary>
        public IEnumerable<Deduccion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC")
        {
            IEnumerable<Deduccion> resultado = null;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    // QueryTimeout is in seconds, so a search running past 30 seconds is cut off
                    // and ends in one of the catches.
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB))
                    {
                        QueryTimeout = 30,
                    };

                    // The alias matches the table name so the qualified column names below and in
                    // JoinUtil resolve.
                    Query query = db.Query("V12Deduccion as V12Deduccion");

                    // JoinUtil receives the current query, the search parameters, procedencia and
                    // the base alias. Its returned query replaces the one built so far.
                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "V12Deduccion");

                    // This filter is added after the joins and qualified with the alias, so it
                    // applies to the deduction rows.
                    query = query.Where("V12Deduccion.Procedencia", procedencia);



                    // Building the query does not touch the database; only Get below needs the
                    // connection open.
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = query.Get<Deduccion>(transaction: transaction);

                    }
                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                // Only logs. The per-call connection was disposed by its using block, and the
                // injected one is not closed here.
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// retorna toda las clave de nomiona
        /// </summary>
        /// <param name="isClaveSAT">true para retornar la clave sat  clave y descrippcion sat, false para clave local en la bd de trabajo</param>
        public IEnumerable<Deduccion> findAllProcedenciaClaveFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC", bool isClaveSAT = true)
        {
            // Runs the same search as findAllProcedenciaFull, then reduces the rows to one new
            // Deduccion per deduction type or per key. The fields not copied keep their defaults.
            IEnumerable<Deduccion> resultado = null;

            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    var db = new QueryFactory(connection, KataCompilerFactory.selectDB(_TypeDB))
                    {
                        QueryTimeout = 30,
                    };

                    Query query = db.Query("V12Deduccion as V12Deduccion");

                    query = JoinUtil.joinUUIDCFDISATOrCFDILocal(query, parametrosBusquedaSQL, procedencia, "V12Deduccion");

                    query = query.Where("V12Deduccion.Procedencia", procedencia);



                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        resultado = query.Get<Deduccion>(transaction: transaction);

                    }

                    // A null result skips the reduction and is returned unchanged.
                    if (resultado != null)
                    {

                        // When isClaveSAT is true, each entry carries only TipoDeduccion and
                        // Concepto. For example, two rows sharing one TipoDeduccion plus a third
                        // with another type yield two entries, with Clave left unset.
                        if (isClaveSAT)
                        {
                            // AsParallel without AsOrdered leaves both the group order and the row
                            // First picks unspecified. A type whose rows have different Concepto
                            // values can therefore report a different one between calls.
                            var clave = from x in resultado.AsParallel().Distinct()
                                        group x by x.TipoDeduccion into y
                                        select new { Concepto = y.First(), X = y.First() };

                            var lista2 = new List<Deduccion>();
                            foreach (var item in clave)
                            {
                                var despZero = new Deduccion();
                                despZero.TipoDeduccion = item.Concepto.TipoDeduccion;

                                despZero.Concepto = item.Concepto.Concepto;


                                lista2.Add(despZero);
                            }
                            resultado = lista2;

                            lista2 = null;
                        }
                        else
                        {
                            // When isClaveSAT is false, the rows are grouped by Clave instead.
                            // Each entry carries that Clave plus the TipoDeduccion and Concepto of
                            // one of its rows, so three rows with two distinct keys give two
                            // entries.
                            var clave = from x in resultado.AsParallel().Distinct()
                                        group x by x.Clave into y
                                        select new { Concepto = y.First(), X = y.First() };

                            var lista2 = new List<Deduccion>();
                            foreach (var item in clave)
                            {
                                var despZero = new Deduccion();
                                despZero.Clave = item.Concepto.Clave;

                                despZero.Concepto = item.Concepto.Concepto;
                                despZero.TipoDeduccion = item.Concepto.TipoDeduccion;

                                lista2.Add(despZero);
                            }
                            resultado = lista2;

                            lista2 = null;
                        }
                    }



                }

                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Returns, as a list, the rows matching the relation id, UUID and Procedencia. An empty
        /// list means no match, and null means a timeout or SQL error was logged.
        /// </summary>
        public IEnumerable<Deduccion> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia)
        {
            IEnumerable<Deduccion> resultado = null;
            try
            {

                using (var connection = DBConnection.GetConnection(_configuracion, _TypeDB))
                {
                    connection.Open();

                    using (var transaction = connection.BeginTransaction())
                    {
                        // UUIDRelacion and UUID pass through ConvertToLower.UUID before binding,
                        // so the stored values must be in the form that call produces to match.
                        resultado = connection.Query<Deduccion>(sql: SQL_SELECT_WHERE_UUIDRelacion, new { 
                            IdGuidDeducciones = ConvertToLower.UUID(UUIDRelacion),
                            UUID = ConvertToLower.UUID(UUID),
                            Procedencia = procedencia
                        }, transaction: transaction, buffered: true).ToList();

                        transaction.Commit();

                    }
                }
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(e, OPERACION_ACTUAL));
            }
            catch (SqlException e)
            {
                // Only timeouts and SQL errors are caught here. Any other exception reaches the
                // caller after the finally block runs.
                LoggerService.LogError(Messages.SQL_EXCEPTION(e, OPERACION_ACTUAL));
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE());
            }

            return resultado;
        }

        /// <summary>
        /// Looks up a deduction by UUID on the injected connection and returns the first row, or
        /// null when none matches or an error was logged.
        /// </summary>
        public Deduccion findOne(string UUIDs)
        {
            Deduccion resultado = null;

            try
            {
                //abrir la conexion
                _Connection.Open();
                //ejecutar la consulta en ora base de datos
                resultado = _Connection.Query<Deduccion>(sql: SQL_SELECT_WHERE_UUIDs, new { UUID = ConvertToLower.UUID(UUIDs) }).FirstOrDefault();

            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            return resultado;
        }

        public IEnumerable<Deduccion> findWHere(string whereConditions)
        {
            throw new NotImplementedException();
        }

        public bool isExist(string value)
        {
            throw new NotImplementedException();
        }

        public void save(Deduccion value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Updates rows on the injected connection without a transaction, with the parameters
        /// filled from instance.
        /// </summary>
        public bool update(Deduccion instance)
        {
            int resultado = 0;

            try
            {
                //ejecutar la consulta en ora base de datos
                resultado = _Connection.Execute(SQL_UPDATE_SET_UUIDs, instance);

                LoggerService.LogDebug(Messages.UPDATE(OPERACION_ACTUAL));

            }
            catch (TimeoutException e)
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
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(OPERACION_ACTUAL));
            }

            // False when no row matched or when an error was logged. A count above one means
            // several deductions of that receipt shared the type and key.
            return resultado >= 1;
        }
    }
}
