/*
 * Chooses the supplier catalog writer for a request's format. Only XLSX is accepted and yields a
 * new ReporteProveedorXLSX, while any other format, CSV included, throws instead of returning
 * null.
 */
using System;
using Common.src.Enum;
using Reporteador.src.Reportes.Catalogos.Proveedores.XLSX;

namespace Reporteador.src.Reportes.Catalogos.Proveedores
{
    public class ReporteProveedorFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;
            var tipoFormato = parametros.TipoFormato;
            switch (tipoFormato)
            {
                case TipoFormatoReporte.XLSX:
                    reporte = new ReporteProveedorXLSX();
                    break;
                default:
                    throw new Exception("Tipo de formato no permitida");
            }
            return reporte;
        }
    }
}
