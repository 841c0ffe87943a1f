/*
 * Turns the TipoVersion given at construction into an IReporteCaratulaResumen, creating a new
 * report object on every build call.
 */
using Common.src.Enum;
using Negocio.src.CaratulaResumen.V33.XSLX;
using Reporteador.src.CaratulaResumen;
using System;

namespace Negocio.src.Reporteador.CaratulaResumen
{
    public class ReporteCaraturaResumenXLSXFactory
    {
        /// <summary>
        /// Fixed at construction, so one factory instance always yields the same report type, or
        /// always throws.
        /// </summary>
        private readonly TipoVersion version;

        public ReporteCaraturaResumenXLSXFactory(TipoVersion version)
        {
            this.version = version;
        }

        /// <summary>
        /// Only TipoVersion.TRES_TRES is mapped, to ReporteCaratulaResumenV33. Any other version throws,
        /// so a caller never gets null back.
        /// </summary>
        public IReporteCaratulaResumen build()
        {
            IReporteCaratulaResumen VersionReporteCaratulaResuen = null;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    VersionReporteCaratulaResuen = new ReporteCaratulaResumenV33();
                    break;

                default:
                    // The plain Exception type is thrown, so a caller must catch Exception itself
                    // to handle an unmapped version.
                    throw new Exception("Tipo de versión no encontrada");
            }

            return VersionReporteCaratulaResuen;
        }
    }
}
