using Negocio;
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.Conceptos.V33.CSV
{
    /// <summary>
    /// Placeholder for the CFDI 3.3 CSV line-item report; create and save throw
    /// NotSupportedException, so callers get an object that cannot be used.
    /// </summary>
    public class ReporteConceptosV33 : IReporter
    {
        /// <summary>
        /// Throws on every call; no CSV body is built for version 3.3.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Holds nothing to release, so a using block around this reporter ends quietly.
        /// </summary>
        public void Dispose()
        {
        }

        public IReporter save(string path)
        {
            throw new NotSupportedException();
        }
    }
}
