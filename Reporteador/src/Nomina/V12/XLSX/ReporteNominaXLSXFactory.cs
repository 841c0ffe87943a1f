/*
 * Third stage for XLSX payroll 1.2 reports. The version captured by the constructor selects one of
 * four report classes when build runs, and each class is created with a null argument. AMBOS maps
 * to the class meant for every version. Any other value throws.
 */
using Common.src.Enum;
using Reporteador.src.IO.Nomina.V1._2.XLSX;
using Reporteador.src.Nomina.V12.V32.XSLX;
using Reporteador.src.Nomina.V12.V33.XSLX;
using System;

namespace Reporteador.src.Nomina.V12.XLSX
{
    public class ReporteNominaXLSXFactory
    {
        /// <summary>
        /// Set once at construction, so every build call on one factory creates a new report of the
        /// same kind.
        /// </summary>
        private readonly TipoVersion version;

        public ReporteNominaXLSXFactory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporteNomina build()
        {
            IReporteNomina reporte = null;
            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporte = new ReporteNominaV12_V33(null);
                    break;

                case TipoVersion.CUATRO_CERO:
                    reporte = new ReporteNominaV12_V40(null);
                    break;

                case TipoVersion.AMBOS:
                    reporte = new ReporteNominaV12_Todas(null);
                    break;

                case TipoVersion.TRES_DOS:
                    reporte = new ReporteNominaV12_V32(null);

                    break;

                default:
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporte;
        }
    }
}
