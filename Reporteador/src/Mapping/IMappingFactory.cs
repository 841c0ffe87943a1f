/*
 * Disposable factory whose select method returns an IMappingReporte.
 */
using System;

namespace Reporteador.src.Mapping
{
    public interface IMappingFactory : IDisposable
    {
        IMappingReporte select();
    }
}
