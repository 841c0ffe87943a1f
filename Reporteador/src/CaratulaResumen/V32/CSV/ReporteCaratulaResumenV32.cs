using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.CaratulaResumen.V32.CSV
{
    /// <summary>
    /// All members throw NotSupportedException; Dispose included, so wrapping it in using throws on
    /// exit.
    /// </summary>
    public class ReporteCaratulaResumenV32 : IReporteCaratulaResumen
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
