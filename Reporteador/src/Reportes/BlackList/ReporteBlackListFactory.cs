/*
 * Selects the black-list report writer from the request's format. CSV and XLSX each produce a new
 * writer on every call, and any other format throws.
 */
using Common.src.Enum;
using Reporteador.src.Reportes.BlackList.XLSX;
using System;

namespace Reporteador.src.Reportes.BlackList
{
    public class ReporteBlackListFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    reporte = new ReporteBlackListCSV();
                    break;
                case TipoFormatoReporte.XLSX:
                    reporte = new ReporteBlackListXLSX();
                    break;
                default:
                    // Because this throws, build never returns the initial null.
                    throw new Exception("Tipo de formato no encontrada");
            }
            return reporte;
        }
    }
}
