/*
 * Picks a report builder in two stages: the outer factory filters by output format, then passes
 * the requested version to the XLSX factory, which builds the report. Unsupported formats or
 * versions raise an exception rather than returning null.
 */
using Common.src.Enum;
using System;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.InstitucionesEducativasPrivadas
{
    public class ReporteInstitucionesEducativasPrivadas_Factory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            // Stays null unless a case below assigns it, which the check after the switch relies
            // on.
            IReporter reporteEducEspecial = null;


            // Only XLSX has a case, so any other format leaves the variable null.
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.XLSX:

                    reporteEducEspecial = new ReporteInstitucionesEducativasPrivadas_XLSX_Factory(parametros.TipoVersion).build();
                    break;

            }

            if (reporteEducEspecial == null)
            {
                throw new Exception("Tipo de versión no encontrada");
            }

            return reporteEducEspecial;
        }
    }

    public class ReporteInstitucionesEducativasPrivadas_XLSX_Factory
    {
        /// <summary>
        /// Set once in the constructor, so each instance builds for one version.
        /// </summary>
        private readonly TipoVersion version;
        public ReporteInstitucionesEducativasPrivadas_XLSX_Factory(TipoVersion version) {
            this.version = version;    
        }

        public Reporteador.src.Completo.IReporteCompleto build()
        {
            Reporteador.src.Completo.IReporteCompleto reporteEducEspecial = null;
            switch (version)
            {
                // All three accepted versions build the same report, passing null to its
                // constructor.
                case TipoVersion.TRES_TRES:
                    reporteEducEspecial = new ReporteInstitucionesEducativasPrivadas(null);
                    break;
                case TipoVersion.CUATRO_CERO:
                    reporteEducEspecial = new ReporteInstitucionesEducativasPrivadas(null);
                    break;
                case TipoVersion.AMBOS:
                    reporteEducEspecial = new ReporteInstitucionesEducativasPrivadas(null);
                    break;
                default:
                    // Versions outside these three stop here, before the outer null check.
                    throw new Exception("Tipo de versión no permitida");
            }

            return reporteEducEspecial;
        }
    }
}
