/*
 * Picks the payroll report builder from the payroll version in the parameters. Versions 1.2 and
 * 1.1 each pass the same parameters to their own per-format factory and return its result
 * unchanged. Any other version throws a general Exception, so the returned report is never null.
 */
using Common.src.Enum;
using System;

namespace Reporteador.src.Nomina
{
    public class ReporteNominaFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
             

            IReporter reporte = null;
            switch (parametros.TipoVersionNomina)
            {
                case TipoVersionNomina.Version12:
                    reporte = new Reporteador.src.Nomina.V12.ReporteFactoryFormatV12Factory().build(parametros);
                    break;
                case TipoVersionNomina.Version11:
                    reporte = new Reporteador.src.Nomina.V11.ReporteFactoryFormatV11Factory().build(parametros);
                    break;
                
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporte;
        }
    }
}
