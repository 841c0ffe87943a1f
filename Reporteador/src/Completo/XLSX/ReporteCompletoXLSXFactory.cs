/*
 * Maps a TipoVersion to a new XLSX full-report reporter. The version is fixed when the factory is
 * constructed, and each build call returns a fresh instance.
 */
using Common.src.Enum;
using Reporteador.src.Completo.V32.XLSX;
using Reporteador.src.Completo.V33.XLSX;
using Reporteador.src.IO.Completo.XLSX.Normal;
using Reporteador.src.Reportes.Completo.XLSX;
using System;

namespace Reporteador.src.Completo.XLSX
{
    public class ReporteCompletoXLSXFactory
    {
        /// <summary>
        /// Set once by the constructor and read on every build, so one factory always yields
        /// reporters of the same version.
        /// </summary>
        private readonly TipoVersion version;
        public ReporteCompletoXLSXFactory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporteCompleto build()
        {
            IReporteCompleto reporteador = null;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    reporteador = new ReporterCompletoV33();
                    break;
                case TipoVersion.CUATRO_CERO:
                    reporteador = new ReporterCompletoV40();
                    break;
                case TipoVersion.TRES_DOS:
                    reporteador = new ReporterCompletoV32();
                    break;
                // AMBOS gets its own reporter class rather than one of the single-version ones.
                case TipoVersion.AMBOS:
                    reporteador = new ReporteCompletoAmbos();
                    break;
                // Any version without a case here throws, so build never returns null.
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporteador;
        }
    }
}
