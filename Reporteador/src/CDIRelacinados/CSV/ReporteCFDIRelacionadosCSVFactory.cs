/*
 * Maps a TipoVersion to the CSV reporter for related CFDI, choosing once in build from the version
 * fixed at construction. Versions 3.3 and 4.0 both get the V33 CSV reporter. 3.2 raises
 * ReporteVersiónException, and any other value, AMBOS included, raises a plain Exception, so
 * callers can tell a refused version from an unknown one.
 */
using Common.src.Enum;
using Reporteador.src.CaratulaResumen;
using System;

namespace Reporteador.src.CDIRelacinados.CSV
{
    public class ReporteCFDIRelacionadosCSVFactory
    {
        private readonly TipoVersion version;
        public ReporteCFDIRelacionadosCSVFactory(TipoVersion version) => this.version = version;

        public IReporteCFDIRelacionados build()
        {
            IReporteCFDIRelacionados reporter = null;
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporter = new CFDIRelacionado.V33.CSV.ReporteCFDIRelacionadosV33();
                    break;
                case TipoVersion.CUATRO_CERO:
                    reporter = new CFDIRelacionado.V33.CSV.ReporteCFDIRelacionadosV33();
                    break;
                case TipoVersion.TRES_DOS:
                    throw new ReporteVersiónException("Versión 3.2 no permitada para el reporte de CFDIRelacionados");
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporter;
        }
    }
}
