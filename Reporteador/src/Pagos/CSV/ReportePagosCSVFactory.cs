/*
 * Picks the CSV payments report from the version given to the constructor. Version 4.0 gets a
 * report class built with a null argument. Version 3.3 gets a report that builds without error but
 * throws NotSupportedException on create or save, so that failure comes later. Version 3.2 is
 * refused at once with ReporteVersiónException, and any other value throws a general Exception.
 */
using Common.src.Enum;
using Reporteador.src.IO.Pagos.XLSX.Columna;
using Reporteador.src.Pagos.V33.CSV;
using System;

namespace Reporteador.src.Pagos.CSV
{
    public class ReportePagosCSVFactory
    {
        private readonly TipoVersion version;

        public ReportePagosCSVFactory(TipoVersion version)
        {
            this.version = version;
        }

        public IReporter build()
        {
            IReporter reporte = null;
            switch (version)
            {
                    case TipoVersion.TRES_TRES:
                    reporte = new Reporteador.src.Pagos.V33.CSV.ReportePagos();
                    break;

                     case TipoVersion.CUATRO_CERO:
                    reporte = new ReportePagosV40(null);
                    break;

                case TipoVersion.TRES_DOS:
                    throw new ReporteVersiónException("Versión 3.2 no permitada para el reporte de Pagos");

                default:
                    throw new Exception("Tipo de versión no encontrada");
            }
            return reporte;
        }
    }
}
