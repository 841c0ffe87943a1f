/*
 * Picks the reporter for a custom report from the requested output format. CSV and XLSX both get
 * the reporter built by ReportePersonalizadoXLSXFactory for the requested version, and any other
 * format throws.
 */
using Reporteador.src.IO.ReportePersonalizado.XLSX;
using System;

namespace Reporteador.src.IO.ReportePersonalizado
{
    public class PersonalizadoFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter _reporteadorFactory = null;

            switch (parametros.TipoFormato)
            {
                case Common.src.Enum.TipoFormatoReporte.CSV:
                    _reporteadorFactory = new ReportePersonalizadoXLSXFactory(parametros.TipoVersion).build();
                    break;
                case Common.src.Enum.TipoFormatoReporte.XLSX:
                    _reporteadorFactory = new ReportePersonalizadoXLSXFactory(parametros.TipoVersion).build();
                    break;
                default:
                    // Thrown for every format other than CSV or XLSX, so the caller gets no
                    // reporter.
                    throw new Exception("Tipo de versión no encontrada");
            }
            return _reporteadorFactory;
        }
    }
}
