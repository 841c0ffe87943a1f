/*
 * Picks the catalog report mapper that matches the TipoCatalogo in the given ParametrosReportes
 * and passes it the matching data from those parameters. select builds the mapper and keeps it in
 * a field so that Dispose can release it. This means select must run, and must match a case,
 * before Dispose is called.
 */
using System;
using Common.src.Enum;
using Common.src.Model.Catalogos;
using Common.src.Model.Configuraciones;
using Common.src.Model.Nomina;
using Reporteador.src.Impl.Mapping.MappingCatalogos.Cliente;
using Reporteador.src.Impl.Mapping.MappingCatalogos.Empleado;
using Reporteador.src.Impl.Mapping.MappingCatalogos.Proveedor;
using Reporteador.src.Mapping;
using Reporteador.src.Impl.Adaptadores.BlackList;
using Reporteador.src.Impl.Mapping.MappingCatalogos;
using Common.src.Model.BlackList;
using Reporteador.src.Impl.Facade.FacadeRetencion;
using Common.src.Model;


namespace Reporteador.src.Impl.Mapping.MappingCatalogos
{
    public class MappingCatalogoFactory : IMappingFactory
    {
        private ParametrosReportes _parametros;

        /// <summary>
        /// Set only by select, and null until a matching case runs.
        /// </summary>
        private IMappingReporte reporte = null;

        public MappingCatalogoFactory(ParametrosReportes parametros)
        {

            // Rejects null parameters at construction, so select can read them without checks.
            if (parametros == null) throw new ArgumentNullException("Los parametros del reporte no deben ser nulas");

            this._parametros = parametros;

        }

        public void Dispose()
        {
            // Disposes only the mapper from the latest select call. Calling this before select, or
            // after select matched no case, throws NullReferenceException.
            reporte.Dispose();
        }

        /// <summary>
        /// Each call creates a new mapper and replaces the field. A TipoCatalogo with no case
        /// returns the field unchanged, which is null on a first call. Retenciones is the only case
        /// that also receives the connection, source type, configuration, search parameters and
        /// complements list.
        /// </summary>
        public IMappingReporte select()
        {
            switch (_parametros.TipoCatalogo)
            {
                case Common.src.Enum.TipoCatalogo.Cliente:
                    reporte = new MappingReporteCliente(_parametros.Clientes);
                    break;
                case Common.src.Enum.TipoCatalogo.Empleado:
                    reporte = new MappingReporteEmpleado(_parametros.Empleados);
                    break;
                case Common.src.Enum.TipoCatalogo.Proveedor:
                    reporte = new MappingReporteProveedor(_parametros.Proveedores);
                    break;
                case Common.src.Enum.TipoCatalogo.Consultas:
                    reporte = new MappingReporteConsulta(_parametros.Consultas);
                    break;
                case Common.src.Enum.TipoCatalogo.Empresa:
                    reporte = new FacadeReporteEmpresa(_parametros.Empresa);
                    break;
                case Common.src.Enum.TipoCatalogo.Retenciones:
                    reporte = new MappingReporteRetencion(_parametros.Retenciones, _parametros.connection, _parametros.TipoProcedencia, _parametros.configuracion, _parametros.parametrosBusquedaSQL, _parametros.ListaComplementosRetencion);
                    break;
            }
            return reporte;
        }
    }
}
