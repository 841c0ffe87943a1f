/*
 * Handles the CSV 3.3 payments case by throwing NotSupportedException from both create and save.
 * Dispose has nothing to release.
 */
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.Pagos.V33.CSV
{
    public class ReportePagos : IReporter
    {
        public IReporter create(ParametrosReporteBuilder body)
        {
            throw new NotSupportedException("Reporte CSV de Pagos 3.3 no soportado");
        }

        public void Dispose()
        {
        }

        public IReporter save(string path)
        {
            throw new NotSupportedException("Reporte CSV de Pagos 3.3 no soportado");
        }
    }
}
