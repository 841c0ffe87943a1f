/*
 * Selects the CSV payroll report builder for a version fixed at construction. Each call to build
 * returns a new instance, and an unhandled version throws.
 */
using Common.src.Enum;
using Reporteador.src.IO.Nomina.V1._2.CSV;
using System;

namespace Reporteador.src.Nomina.V12.CSV
{
    public class ReporteNominaCSVFactory
    {
        /// <summary>
        /// Set once in the constructor, so every build call on this factory takes the same branch.
        /// </summary>
        private readonly TipoVersion version;

        public ReporteNominaCSVFactory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporteNomina build()
        {
            IReporteNomina reportbuilder = null;
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reportbuilder = new Reporteador.src.Nomina.V12.V33.CSV.ReporteNominaV12_V33();
                    break;

                case TipoVersion.TRES_DOS:
                    reportbuilder = new Reporteador.src.Nomina.V12.V32.CSV.ReporteNominaV12_V32();
                    break;

                case TipoVersion.CUATRO_CERO:
                    reportbuilder = new ReporteNominaCSV_V12_V40();
                    break;

                // AMBOS gets its own builder class instead of reusing one of the per-version
                // builders above.
                case TipoVersion.AMBOS:
                    reportbuilder = new ReporteNominaCSV_V12_Todas();
                    break;

                default:
                    // Reached for any version without a case, so build never returns null.
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reportbuilder;
        }
    }
}
