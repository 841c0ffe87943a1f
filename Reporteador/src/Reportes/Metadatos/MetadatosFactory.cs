/*
 * Entry point for metadata reports: build reads the format from the parameters and delegates to
 * the CSV or XLSX metadata factory. It hands that factory parameters.TipoVersion, so the
 * format-specific factory decides which versions it accepts. An unrecognised format throws a
 * generic Exception.
 */
using Common.src.Enum;
using Reporteador.src.Parametros;
using Reporteador.src.Reportes.Metadatos.CSV;
using Reporteador.src.Reportes.Metadatos.XLSX;
using System;

namespace Reporteador.src.Reportes.Metadatos
{
    public class MetadatosFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporter = null;
            switch (parametros.TipoFormato)
            {
                case TipoFormatoReporte.CSV:
                    reporter = new ReporteMetadatosCSVFactory(parametros.TipoVersion).build();
                    break;

                case TipoFormatoReporte.XLSX:
                    reporter = new ReporteMetadatosXLSXFactory(parametros.TipoVersion).build();
                    break;

                default:
                    throw new Exception("Tipo de versión no encontrada");
            }

            return reporter;
        }
    }
}
