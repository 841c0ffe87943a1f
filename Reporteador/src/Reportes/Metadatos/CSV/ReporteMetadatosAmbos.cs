using Reporteador.src.Parametros;
using System;

namespace Reporteador.src.Reportes.Metadatos.CSV
{
    /// <summary>
    /// CSV metadata reporter: every member throws NotSupportedException, Dispose included.
    /// </summary>
    public class ReporteMetadatosAmbos :IReporter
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
