/*
 * Reads rows of the C_Complementos table with Dapper over the connection passed to the
 * constructor, either all of them or the first one whose Clave matches. Each read relies on Dapper
 * to open the connection if it is closed, and the finally block closes it, so the shared
 * connection ends every read closed. Failures are caught and logged, and the method then returns
 * null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using AccesoDatos.Utilerias;
using AccesoDatos.src.Contratos.Complementos;
using Common.src.Enum;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Model.Configuraciones;
using Dapper;

namespace AccesoDatos.src.Repositorios
{
    public class ComplementoRepository : IComplementoRepository
    {
        /// <summary>
        /// Evaluates to C_Complementos and serves both as the table name in the SQL and as the
        /// label in log messages, so changing it moves both.
        /// </summary>
        private static string OPERACION_ACTUAL = $"C_{nameof(Complemento)}s";

        private static string SQL_SELECT_All = $"SELECT * From {OPERACION_ACTUAL}";

        private static string SQL_SELECT_WHERE_CLAVE = $"SELECT * FROM {OPERACION_ACTUAL} WHERE {nameof(Complemento.Clave)} = @{nameof(Complemento.Clave)}";

        /// <summary>
        /// The only connection this class holds; every read goes through it and leaves it closed.
        /// </summary>
        private IDbConnection _Connection;
        public ComplementoRepository(IDbConnection Connection)
        {
            if (Connection == null)
                throw new ArgumentNullException("A valid database connection is required");

            _Connection = Connection;
        }

        public int add(Complemento value)
        {
            throw new Exception();
        }

        public bool deleteAll()
        {
            throw new Exception();
        }

        public bool delete(string UUIDs)
        {
            throw new Exception();
        }


        /// <summary>
        /// Returns every row as a list, an empty list for an empty table, and null after a logged
        /// error.
        /// </summary>
        public IEnumerable<Complemento> findAll()
        {
            IEnumerable<Complemento> resultado = null;
            try
            {
                resultado = _Connection.Query<Complemento>(SQL_SELECT_All).ToList();
                LoggerService.LogDebug(Messages.SELECT_ALL(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return resultado;

        }

        /// <summary>
        /// Returns Dapper's result directly without ToList and logs no success message; null after
        /// a logged error.
        /// </summary>
        public async Task<IEnumerable<Complemento>> findAllAsync()
        {
            IEnumerable<Complemento> lista = null;

            try
            {
                lista = await this._Connection.QueryAsync<Complemento>(SQL_SELECT_All);

            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogDebug(Messages.CONEXION_CLOSE(), TipoLog.LOG_INFO);
            }

            return lista;
        }

        public Complemento findOne(string Clave)
        {
            Complemento resultado = null;
            try
            {
                resultado = _Connection.Query<Complemento>(SQL_SELECT_WHERE_CLAVE, new { Clave = Clave }).FirstOrDefault();
                LoggerService.LogDebug(Messages.FIND_ONE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (TimeoutException ex)
            {
                LoggerService.LogError(Messages.TTIMEOUT_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LoggerService.LogError(Messages.SQL_EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(Messages.EXCEPTION(ex, OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            finally
            {
                _Connection.Close();
                LoggerService.LogError(Messages.CONEXION_CLOSE(OPERACION_ACTUAL), TipoLog.LOG_INFO);
            }
            return resultado;
        }
    }
}
