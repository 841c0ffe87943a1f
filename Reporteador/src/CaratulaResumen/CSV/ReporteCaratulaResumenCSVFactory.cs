/*
 * Picks a CSV summary-sheet reporter for the version fixed at construction, creating a new
 * instance on each build call; the V32 reporter's create and save throw NotSupportedException.
 */
using Common.src.Enum;
using Reporteador.src.CaratulaResumen.V32.CSV;
using Reporteador.src.CaratulaResumen.V33.CSV;
using System;

namespace Reporteador.src.CaratulaResumen.CSV
{
    /// <summary>
    /// Maps schema version to the CSV summary-sheet reporter; only V33 and V32 are accepted,
    /// anything else throws.
    /// </summary>
    public class ReporteCaratulaResumenCSVFactory
    {
        /// <summary>
        /// Set once by the constructor, so every build on this factory picks the same reporter
        /// type.
        /// </summary>
        private readonly TipoVersion version;
        public ReporteCaratulaResumenCSVFactory(TipoVersion version) =>
            this.version = version;

        public IReporter build()
        {
            // Never returned as null: every case either assigns a reporter or throws.
            IReporter reporter = null;
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporter = new ReporteCaratulaResumenV33();
                    break;
                case TipoVersion.TRES_DOS:
                    reporter = new ReporteCaratulaResumenV32();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporter;
        }
    }
}
