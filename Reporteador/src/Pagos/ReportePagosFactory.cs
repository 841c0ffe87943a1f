/*
 * Chooses the payment report builder by output format. CSV goes to a CSV sub-factory given the
 * version, XLSX goes to an XLSX sub-factory given the version and the row/column layout, and that
 * sub-factory's build() yields the IReporter.
 */
using Reporteador.src.Pagos.CSV;
using System;
using Reporteador.src.Pagos.XLSX;
using Common.src.Enum;

namespace Reporteador.src.Pagos
{
    public class ReportePagosFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    reporte = new ReportePagosCSVFactory(parametros.TipoVersion).build();
                    break;
                case TipoFormatoReporte.XLSX:
                    reporte = new ReporterPagosXLSXFactory(parametros.TipoVersion, parametros.TipoReporteColumnaFila).build();
                    break;
                default:
                    // Any other format value throws, so no IReporter is built.
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporte;
        }
    }
}
