/*
 * Creates the Excel custom-report writer for CFDI versions 3.3 and 4.0, which share one case. Any
 * other version given to the constructor makes either build overload throw. Each call builds a new
 * writer with a null constructor argument.
 */
using System;
using Common.src.Enum;
using Reporteador.src.Parametros;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    public class ReportePersonalizadoXLSXFactory : IReporteadorFactory
    {
        private readonly TipoVersion version;

        public ReportePersonalizadoXLSXFactory(TipoVersion version)
        {
            this.version = version;
        }

        /// <summary>
        /// Only CFDI 3.3 and 4.0 are supported; any other version throws, so callers must pick the
        /// version before building.
        /// </summary>
        public IReportePersonalizado build()
        {
            IReportePersonalizado reportePersonalizado = null;
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                // The custom report screen sends version 4.0.
                case TipoVersion.CUATRO_CERO:
                    reportePersonalizado = new ReportePersonalizadoExcel(null);
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reportePersonalizado;
        }

        /// <summary>
        /// Makes the same choice as build(), since the parameters are not consulted. The writer is
        /// returned through its IReporter type.
        /// </summary>
        public IReporter build(ParametrosReportes parametros)
        {
            IReportePersonalizado reportePersonalizado = null;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                case TipoVersion.CUATRO_CERO:
                    reportePersonalizado = new ReportePersonalizadoExcel(null);
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reportePersonalizado;
        }
    }
}
