/*
 * Fills the factory's 3.3 slot, but create and save both throw NotSupportedException, so asking it
 * for a summary always fails; only Dispose, which holds nothing to release, completes.
 */
using Reporteador.src;
using Reporteador.src.CaratulaResumen;
using Reporteador.src.Parametros;
using System;

namespace Negocio.src.CaratulaResumen.V33.XSLX
{
    /// <summary>
    /// Summary generator that ReporteCaraturaResumenXLSXFactory returns for TipoVersion.TRES_TRES, exposed
    /// through IReporteCaratulaResumen.
    /// </summary>
    public class ReporteCaratulaResumenV33 : IReporteCaratulaResumen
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
