using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.CaratulaResumen.V32.CSV
{
    /// <summary>
    /// create and save throw NotSupportedException; Dispose has nothing to release, so wrapping it
    /// in using ends quietly.
    /// </summary>
    public class ReporteCaratulaResumenV32 : IReporteCaratulaResumen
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
