/*
 * Chooses the payment receipt reporter from ParametrosReportes alone, keeping no state of its own.
 * The format picks CSV or XLSX. Within XLSX, the report type picks between a specialised reporter
 * for PAGOS_FILA_TODAS_ESPECIALIZADO and the general one. The version in the parameters plays no
 * part here.
 */
using Common.src.Enum;
using Reporteador.src.Parametros;
using Reporteador.src.Reportes.ComprobantesPagos.XLSX;
using System;

namespace Reporteador.src.Reportes.ComprobantesPagos
{
    public class ReporteComprobantesPagosFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporter = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    reporter = new ReporteComprobantePagosCSV();
                    break;

                case TipoFormatoReporte.XLSX:
                    // Every other TipoReportes value gets the general XLSX reporter; the CSV
                    // branch does not look at the report type at all.
                    if (parametros.TipoReportes == TipoReportes.PAGOS_FILA_TODAS_ESPECIALIZADO)
                    {
                        reporter = new IO.Pagos.XLSX.Especializado.ReportePagosFilaTodasEspecializado();
                    }
                    else
                    {
                        reporter = new ReporteComprobantePagosXLSX();
                    }
                    break;

                default:
                    throw new Exception("Tipo de formato no encontrada");
            }

            return reporter;
        }
    }
}
