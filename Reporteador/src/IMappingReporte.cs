/*
 * Contract for disposable report mappings that hand out a parameter builder.
 */
using Common.src.Enum;
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src
{
    public interface IMappingReporte: IDisposable
    {
        ParametrosReporteBuilder get();        
    }
}
