/*
 * Disposable reporter whose create and save both return IReporter, so calls can be chained.
 */
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src
{
    public interface IReporter : IDisposable
    {
        IReporter create(ParametrosReporteBuilder body);

        IReporter save(string path);
    }
}
