/*
 * Picks a report builder by output format, with XLSX as the only handled format. That case passes
 * the requested version on to the XLSX factory; every other format throws.
 */
using Common.src.Enum;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.CompletoConversionDolarPeso.Todas
{
    public class ReporteCompletoEspecializadoDolarPeso_Factory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.XLSX:
                    var version = new ReporteCompletoEspecializadoDolarPeso_XLSX_Factory(parametros.TipoVersion);
                    // The XLSX factory's version switch decides whether a report comes back or an
                    // exception is raised.
                    reporte = version.build();
                    break;
                default:
                    throw new System.Exception("Tipo de versión no encontrada");
            }
            return reporte;
        }
    }
}
