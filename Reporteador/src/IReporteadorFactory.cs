/*
 * Internal contract that builds an IReporter from a ParametrosReportes value.
 */
using Reporteador.src;

namespace Reporteador.src
{
    internal interface IReporteadorFactory
    {
        IReporter build(ParametrosReportes parametros);
    }
}
