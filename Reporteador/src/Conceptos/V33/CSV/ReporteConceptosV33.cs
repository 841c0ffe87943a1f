using Negocio;
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.Conceptos.V33.CSV
{
    /// <summary>
    /// Placeholder for the CFDI 3.3 CSV line-item report; every member throws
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
        /// Throws too, so wrapping this reporter in a using block fails when it is disposed.
        /// </summary>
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
