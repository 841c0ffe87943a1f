/*
 * Chooses the full-report reporter by output format. CSV and XLSX each go to their own version
 * factory, which receives the requested TipoVersion and builds the concrete reporter.
 */
using Common.src.Enum;
using Reporteador.src.Completo.CSV;
using Reporteador.src.Completo.XLSX;
using Reporteador.src.Conceptos.CSV;
using System;

namespace Reporteador.src.Completo
{
    public class CompletoFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporteador = null;

            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    reporteador = new ReporteCompletoCSVFactory(parametros.TipoVersion).build();
                    break;
                case TipoFormatoReporte.XLSX:
                    reporteador = new ReporteCompletoXLSXFactory(parametros.TipoVersion).build();
                    break;
                // Any format other than CSV or XLSX throws here, so callers never get null back.
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporteador;
        }
    }
}
