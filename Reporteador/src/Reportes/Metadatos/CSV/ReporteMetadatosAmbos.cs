using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.Reportes.Metadatos.CSV
{
    /// <summary>
    /// CSV metadata reporter: create and save throw NotSupportedException; Dispose has nothing to release.
    /// </summary>
    public class ReporteMetadatosAmbos :IReporter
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
