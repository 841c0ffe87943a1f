/*
 * Picks the full-report generator for the partial-construction-service complement. The outer
 * factory accepts only the XLSX format and passes the requested version to the inner factory,
 * which maps each allowed version value to one reporter class. Any other format or version throws
 * a plain Exception instead of returning null.
 */
using Reporteador.src.IO.Completo.XLSX.Especializados.ComplementoServicioParcialConstruccion.Todas;
using Reporteador.src.IO.Completo.XLSX.Especializados.ComplementoServicioParcialConstruccion.V4._0;
using Reporteador.src.Completo;
using Common.src.Enum;
using System;


namespace Reporteador.src.IO.Completo.XLSX.Especializados.ComplementoServicioParcialConstruccion
{
    public class ReporterCompletoServicioParcialConstruccionFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporter = null;

            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.XLSX:
                    // The IReporteCompleto built here is returned as the IReporter.
                    reporter = new ReporterCompletoServicioParcialConstruccionXLSXFactory(parametros.TipoVersion).build();
                    break;

                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporter;
        }
    }

    public class ReporterCompletoServicioParcialConstruccionXLSXFactory
    {
        /// <summary>
        /// Set once in the constructor, so one factory instance always builds the same reporter
        /// class.
        /// </summary>
        private readonly TipoVersion version;

        public ReporterCompletoServicioParcialConstruccionXLSXFactory(TipoVersion version) => this.version = version;

        public IReporteCompleto build()
        {
            IReporteCompleto reporte = null;

            switch (version)
            {
                case TipoVersion.TRES_TRES:
                    // Each version's reporter is built with a null argument.
                    reporte = new ReporterCompletoComplementoServicioParcialConstruccion(null);
                    break;

                case TipoVersion.CUATRO_CERO:
                    reporte = new ReporterCompletoComplementoServicioParcialConstruccionV40(null);
                    break;

                // AMBOS selects the Todas reporter rather than either single-version one.
                case TipoVersion.AMBOS:
                    reporte = new ReporterCompletoComplementoServicioParcialConstruccionTodas(null);
                    break;

                default:
                    throw new Exception("Tipo de versión no permitida");
            }
            return reporte;
        }
    }
}
