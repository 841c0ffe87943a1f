/*
 * Chooses the related-CFDI report writer by output format. CSV and XLSX each go to a per-format
 * factory that is built with the requested version, and that factory's build call returns the
 * reporter. Any other format throws before a reporter is made.
 */
using Common.src.Enum;
using Reporteador.src.CDIRelacinados;
using Reporteador.src.CDIRelacinados.CSV;
using Reporteador.src.CDIRelacinados.XLSX;
using Reporteador.src.IO.CDIRelacinados.XLSX;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;

namespace Reporteador.src.CDIRelacinados
{
    /// <summary>
    /// Clase que maneja la instancioancion según la versión y tipo de formato
    /// </summary>
    public class ReporteCFDIRelacionadoFactory
        : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter report = null;
            // Only TipoFormato selects the branch here; TipoVersion is passed on unchanged to the
            // per-format factory without being checked.
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    report = new ReporteCFDIRelacionadosCSVFactory(parametros.TipoVersion).build();
                    break;
                case TipoFormatoReporte.XLSX:
                    report = new ReporteCFDIRelacionadosXLSXFactory(parametros.TipoVersion).build();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return report;
        }
    }
}
