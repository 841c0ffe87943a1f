/*
 * Maps a TipoCatalogo to the IProcedenciaFactory that loads that catalogue, handing on the search
 * parameters, connection and configuration. Only Cliente, Empleado, Proveedor and Empresa are
 * handled; any other value throws. The state is fixed in the constructor, and every select call
 * builds a new factory.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using System;
using System.Data;

namespace Reporteador.src.Impl.Utils
{
    public class CatalogoFactory
    {

        private ParametrosBusquedaSQL _ParametrosBusquedaSQL;
        private TipoCatalogo _tipoCatalogo;
        private IDbConnection _connection;
        private Configuracion _configuracion;

        public CatalogoFactory(TipoCatalogo tipoCatalogo, ParametrosBusquedaSQL parametrosBusquedaSQL, 
                        IDbConnection connection, Configuracion configuracion)
        {
            _tipoCatalogo = tipoCatalogo;
            _connection = connection;
            _ParametrosBusquedaSQL = parametrosBusquedaSQL;
            _configuracion = configuracion;
        }

        /// <summary>
        /// The order of the connection and configuration arguments differs between these factories,
        /// so each call must match its own constructor.
        /// </summary>
        public IProcedenciaFactory select()
        {
            IProcedenciaFactory procedenciaFactory = null;
            switch (_tipoCatalogo)
            {
                case TipoCatalogo.Cliente:
                    procedenciaFactory = new ClienteFactory(_ParametrosBusquedaSQL , _connection, _configuracion);
                    break;
                case TipoCatalogo.Empleado:
                    procedenciaFactory = new EmpleadoFactory(_ParametrosBusquedaSQL,  _configuracion, _connection);
                    break;
                case TipoCatalogo.Proveedor:
                    procedenciaFactory = new ProveedorFactory(_ParametrosBusquedaSQL , _connection, _configuracion);
                    break;
                case TipoCatalogo.Empresa:
                    procedenciaFactory = new EmpresaFactory(_ParametrosBusquedaSQL , _configuracion, _connection );
                    break;
                default:
                    // This is a plain Exception, so a catch limited to ReporteadorExcepcion does
                    // not catch it.
                    throw new Exception("Tipo de catátalogo no permitido");
            }
            return procedenciaFactory;
        }
    }
}
