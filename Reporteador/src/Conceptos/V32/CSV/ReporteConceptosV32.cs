using Negocio;
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.Conceptos.V32.CSV
{
    /// <summary>
    /// Placeholder for the CFDI 3.2 CSV line-item report; create and save throw
    /// NotSupportedException, and Dispose has nothing to release.
    /// </summary>
    public class ReporteConceptosV32 : IReporter
    {
        public IReporter create(ParametrosReporteBuilder body)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Throws on every call; no CSV file is written for version 3.2.
        /// </summary>
        public IReporter save(string path)
        {
            throw new NotSupportedException();
        }
    }
}
