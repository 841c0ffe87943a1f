/*
 * Picks a writer for the specialized complete report. The first switch chooses CSV or XLSX output
 * from the parameters. It then hands the requested version to a format-specific factory, which
 * returns the matching reporter. The XLSX factory stores the version when it is constructed, so
 * one instance always builds for that version. It maps 3.3, 4.0 and both-versions to three
 * reporter classes.
 */
using Reporteador.src.IO.Completo.CSV.Especializados.CompletoEspecializado_1.V3._3;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializado_1.Todas;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializado_1.V4._0;
using Reporteador.src.IO.Completo.XLSX.Especializados.ComplementoServicioParcialConstruccion;
using System;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Completo
{
    public class ReporteCompletoEspecializadoV33_1_Factory : IReporteadorFactory
    {        
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporter = null;
            // Only the format is checked here. The version passes through unchanged to the chosen
            // factory, and any other format value throws.
            switch (parametros.TipoFormato)
            {
                case Common.src.Enum.TipoFormatoReporte.CSV:
                    reporter = new ReporteCompletoEspecializadoV33_1_CSV_Factory(parametros.TipoVersion).build();
                    break;
                case Common.src.Enum.TipoFormatoReporte.XLSX:
                    reporter = new ReporteCompletoEspecializadoV33_1_XLSX_Factory(parametros.TipoVersion).build();
                    break;
                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporter;
        }        
    }

    public class ReporteCompletoEspecializadoV33_1_XLSX_Factory
    {
        private readonly Common.src.Enum.TipoVersion version;
        public ReporteCompletoEspecializadoV33_1_XLSX_Factory(Common.src.Enum.TipoVersion version)
        {
            this.version = version;
        }

        /// <summary>
        /// Creates a new reporter on each call, passing null to its constructor. A version outside
        /// the three handled values throws.
        /// </summary>
        public Reporteador.src.Completo.IReporteCompleto build()
        {
            Reporteador.src.Completo.IReporteCompleto reporter = null;

            switch (version)
            {
                case Common.src.Enum.TipoVersion.TRES_TRES:
                    reporter = new ReporteCompletoEspecializadoV33_1(null);
                    break;
                case Common.src.Enum.TipoVersion.CUATRO_CERO:
                    reporter = new ReporteCompletoEspecializadoV40_1(null);
                    break;
                case Common.src.Enum.TipoVersion.AMBOS:
                    reporter = new ReporteCompletoEspecializadoTodas_1(null);
                    break;
                default:
                    throw new Exception("Tipo de versión no permitida");
            }

            return reporter;
        }
    }
}
