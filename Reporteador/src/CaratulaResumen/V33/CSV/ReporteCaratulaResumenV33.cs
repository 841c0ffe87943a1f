using Reporteador.src.CaratulaResumen.CSV;
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.CaratulaResumen.V33.CSV
{
    /// <summary>
    /// create and save throw NotSupportedException; Dispose has nothing to release, so a using
    /// block around this reporter ends quietly.
    /// </summary>
    public class ReporteCaratulaResumenV33 : IReporter
    {
        public IReporter create(ParametrosReporteBuilder body)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }

        public IReporter save(string path)
        {
            throw new NotSupportedException();
        }
    }
}
