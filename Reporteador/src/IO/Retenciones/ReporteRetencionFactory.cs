/*
 * Picks the retention report writer from the format in the given parameters. XLSX and CSV each get
 * a new reporter on every call, and any other format throws a plain Exception instead of returning
 * null.
 */
using System;
using AccesoDatos;
using Reporteador.src.IO.Retenciones.XLSX;
using Reporteador.src.Parametros;
using Reporteador.src.IO.Retenciones.CSV;

namespace Reporteador.src.IO.Retenciones
{
    public class ReporteRetencionFactory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;

            switch (parametros.TipoFormato)
            {
                case Common.src.Enum.TipoFormatoReporte.XLSX:
                    // The XLSX reporter is built with a null argument. No other value from the
                    // parameters reaches either reporter here.
                    reporte = new ReporteRetencionXLSX(null);
                    break;
                case Common.src.Enum.TipoFormatoReporte.CSV:
                    reporte = new ReporteRetencionCSV();
                    break;
                default:
                    throw new Exception("Tipo de formato no permitida");
            }

            return reporte;
        }
    }
}
