/*
 * Picks a Norvinix report from the report parameters. The format decides which version-specific
 * factory is used, and the version is passed on to it. The XLSX factory keeps its version from
 * construction and accepts three versions.
 */
using Common.src.Enum;
using Reporteador.src.Completo;
using System;

namespace Reporteador.src.IO.Completo.XLSX.Especializados.Norvinix
{
    public class ReporteNorvinix_Factory : IReporteadorFactory
    {
        public IReporter build(ParametrosReportes parametros)
        {
            IReporter reporte = null;

            // Only the CSV and XLSX formats lead to a report; any other format throws a plain
            // Exception.
            switch ( parametros.TipoFormato )
            {
                case TipoFormatoReporte.CSV:
                    // The chosen factory sees only the version, not the whole parameter object.
                    reporte = new CSV.Especializados.Norvinix.ReporteNorvinix_CSV_Factory( parametros.TipoVersion ).build();

                    break;
                case TipoFormatoReporte.XLSX:
                    reporte = new ReporteNorvinix_XLSX_Factory( parametros.TipoVersion ).build();

                    break;
                default:
                    throw new Exception( "Tipo de versión no encontrada" );
            }

            return reporte;
        }
    }

    public class ReporteNorvinix_XLSX_Factory
    {
        private readonly TipoVersion version;

        public ReporteNorvinix_XLSX_Factory( TipoVersion version ) => this.version = version;

        public IReporteCompleto build()
        {
            IReporteCompleto reporte = null;

            // All three accepted versions build the same ReporteNorvinix_XLSX with a null
            // argument; any other version throws.
            switch ( version )
            {
                case TipoVersion.TRES_TRES:
                    reporte = new ReporteNorvinix_XLSX( null );
                    break;
                case TipoVersion.CUATRO_CERO:
                    reporte = new ReporteNorvinix_XLSX( null );
                    break;
                case TipoVersion.AMBOS:
                    reporte = new ReporteNorvinix_XLSX( null );
                    break;
                default:
                    throw new Exception( "Tipo de versión no permitida" );
            }

            return reporte;
        }
    }
}
