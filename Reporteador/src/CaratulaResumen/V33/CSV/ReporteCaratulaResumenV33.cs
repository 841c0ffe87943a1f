using Reporteador.src.CaratulaResumen.CSV;
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.CaratulaResumen.V33.CSV
{
    /// <summary>
    /// Every member throws NotSupportedException, including Dispose, so a using block around this
    /// reporter fails on exit.
    /// </summary>
    public class ReporteCaratulaResumenV33 : IReporter
    {
        public IReporter create(ParametrosReporteBuilder body)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            throw new NotSupportedException();
        }

        public IReporter save(string path)
        {
            throw new NotSupportedException();
        }
    }
}
