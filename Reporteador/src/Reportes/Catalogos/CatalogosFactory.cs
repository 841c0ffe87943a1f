/*
 * Routes a report request to the per-catalog factory chosen by its TipoCatalogo, and that factory
 * then picks the writer by format, so the result depends on both values. Each call creates a new
 * sub-factory, and nothing is kept between calls.
 */
using Common.src.Enum;
using Reporteador.src.IO.Catalogos.Empresas;
using Reporteador.src.IO.Consultas;
using Reporteador.src.IO.Retenciones;
using Reporteador.src.Reportes.Catalogos.Clientes;
using Reporteador.src.Reportes.Catalogos.Empleados;
using Reporteador.src.Reportes.Catalogos.Proveedores;
using System;

namespace Reporteador.src.Reportes.Catalogos
{
    public class CatalogosFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;
            // All six TipoCatalogo values have a case. For example, Empleado with XLSX yields a
            // ReporteEmpleadosXLSX, while Empleado with CSV throws inside ReporteEmpleadoFactory
            // rather than here.
            switch (parametros.TipoCatalogo)
            {
                case TipoCatalogo.Cliente:
                    var reportesCliente = new ReporteClienteFactory();
                    reporte = reportesCliente.build(parametros);
                    break;
                case TipoCatalogo.Empleado:
                    var reportesEmpleado = new ReporteEmpleadoFactory();
                    reporte = reportesEmpleado.build(parametros);
                    break;
                case TipoCatalogo.Empresa:
                    var reportesEmpresa = new ReporteEmpresaFactory();
                    reporte = reportesEmpresa.build(parametros);
                    break;
                case TipoCatalogo.Proveedor:
                    var reportesProveedor = new ReporteProveedorFactory();
                    reporte = reportesProveedor.build(parametros);
                    break;
                case TipoCatalogo.Consultas:
                    var reportesConsulta = new ReporteConusltaFactory();
                    reporte = reportesConsulta.build(parametros);
                    break;
                case TipoCatalogo.Retenciones:
                    var reportesRetencion = new ReporteRetencionFactory();
                    reporte = reportesRetencion.build(parametros);
                    break;
                default:
                    // Reached only when an integer outside the defined members is cast to
                    // TipoCatalogo, so build never returns null.
                    throw new Exception("Tipo de catalogo no encontrado");
            }
            return reporte;

        }
    }
}
