/*
 * Disposable IMappingReporte that asynchronously yields a ParametrosReporteBuilder, the input type
 * IReporter.create takes.
 */
using Reporteador.src.Parametros;
using System;
using System.Threading.Tasks;

namespace Reporteador.src.Impl.Facade
{
    public interface IMappingReporteEspecializado : IMappingReporte, IDisposable
    {
        Task<ParametrosReporteBuilder> getAsync();
    }
}
