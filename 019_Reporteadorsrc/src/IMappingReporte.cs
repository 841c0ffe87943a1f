using Common.src.Enum;
using Common.src.Extension;
using Common.src.Model.Almacenes;
using Reporteador.src.Parametros;
using System;

namespace Reporteador.src
{
    public interface IMappingReporte: IDisposable
    {
        /// <summary>
        /// Builds the report parameters. Implementers must also release their resources on Dispose.
        /// </summary>
        ParametrosReporteBuilder get();        
    }
}
