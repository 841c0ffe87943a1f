/*
 * Picks the XLSX reporter for related CFDI from the TipoVersion given at construction. 3.3, 4.0
 * and AMBOS each map to their own reporter type, so unlike the CSV factory a combined report can
 * be built here.
 */
using Common.Loggin;
using Common.src.Enum;
using OfficeOpenXml;
using Reporteador.src.IO.CDIRelacinados;
using Reporteador.src.IO.CDIRelacinados._4._0.XLSX;
using Reporteador.src.IO.CDIRelacinados.XLSX;
using System;

namespace Reporteador.src.CDIRelacinados.XLSX
{
    public class ReporteCFDIRelacionadosXLSXFactory
    {
        private readonly TipoVersion version;
        public ReporteCFDIRelacionadosXLSXFactory(TipoVersion version) => this.version = version;
        public IReporteCFDIRelacionados build()
        {
            IReporteCFDIRelacionados reporter = null;
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporter = new CFDIRelacionado.V33.XSLX.ReporteCFDIRelacionadosV33();
                    break;
                case TipoVersion.CUATRO_CERO:
                    reporter = new ReporteCFDIRelacionadosV40();
                    break;
                case TipoVersion.AMBOS:
                    reporter = new ReporteCFDIRelacionadosTodas();
                    break;
                case TipoVersion.TRES_DOS:
                    // 3.2 is refused with ReporteVersiónException rather than the generic
                    // Exception of the default branch, which lets callers report an unsupported
                    // version apart from an unknown value.
                    throw new ReporteVersiónException("Versión 3.2 no permitada para el reporte de CFDIRelacionados");
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporter;
        }
    }
}
