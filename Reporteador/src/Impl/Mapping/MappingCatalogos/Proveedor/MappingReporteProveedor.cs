/*
 * Wraps each supplier model in a ParametrosProveedores entry and sets the list, in input order, on
 * a new ParametrosReporteBuilder.
 */
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using System.Collections.Generic;
using Reporteador.src.Mapping;
using System.Collections;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Mapping.MappingCatalogos.Proveedor
{
    public class MappingReporteProveedor : IMappingReporte
    {
        IEnumerable<ProveedorModel> _proveedor;

        /// <summary>
        /// Stores the supplier sequence by reference, and get enumerates it on every call.
        /// </summary>
        public MappingReporteProveedor(IEnumerable<ProveedorModel> proveedor)
        {
            _proveedor = proveedor;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// A null sequence makes foreach throw, and an empty one gives an empty
        /// ParametrosProveedores list. Each call builds a new builder, so two calls share no list.
        /// </summary>
        public ParametrosReporteBuilder get()
        {
            ParametrosReporteBuilder parametrosReporteBuilder = new ParametrosReporteBuilder();


            List<ParametrosProveedores> lParametrosClientes = new List<ParametrosProveedores>();
            foreach (ProveedorModel proveedor in _proveedor)
            {
                ParametrosProveedores parametrosProveedores = new ParametrosProveedores();
                parametrosProveedores.Proveedor = proveedor;
                lParametrosClientes.Add(parametrosProveedores);
                
            }
            parametrosReporteBuilder.ParametrosProveedores = lParametrosClientes;
            return parametrosReporteBuilder;
        }
    }
}
