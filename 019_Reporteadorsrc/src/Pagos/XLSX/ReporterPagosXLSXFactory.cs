using Common.src.Enum;
using System;

namespace Reporteador.src.Pagos.XLSX
{
    /// <summary>
    /// Maps each orientation and version pair to a concrete payment report. Every report is built
    /// with a null argument.
    /// </summary>
    public class ReporterPagosXLSXFactory
    {
        private readonly TipoReporteColumnaFila TipoReporteColumnaFila;
        private readonly TipoVersion _version;
        public ReporterPagosXLSXFactory(TipoVersion version, TipoReporteColumnaFila TipoReporteColumnaFila)
        {
            this.TipoReporteColumnaFila = TipoReporteColumnaFila;
            this._version = version;
        }

        public IReporter build()
        {
            IReporter reporte = null;
            if (TipoReporteColumnaFila == TipoReporteColumnaFila.columna && _version == TipoVersion._3_3_cfdi)
            {
                reporte = new V33.XLSX.ReportePagos(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.columna && _version == TipoVersion.ambas)
            {
                reporte = new IO.Pagos.XLSX.Columna.ReportePagosV40(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.fila && _version == TipoVersion.ambas)
            {
                reporte = new IO.Pagos.XLSX.Fila.ReportePagosFilaV40(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.fila && _version == TipoVersion._3_3_cfdi)
            {
                reporte = new IO.Pagos.XLSX.Fila.ReportePagosFilaV33(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.fila && _version == TipoVersion.todas)
            {
                reporte = new IO.Pagos.XLSX.Fila.ReportePagosFilaTodas(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.columna && _version == TipoVersion.todas)
            {
                reporte = new IO.Pagos.XLSX.Columna.ReportePagosTodos(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.columna && _version == TipoVersion._3_2_cfdi_)
            {
                throw new ReporteVersiónException("Versión 3.2 no permitada para el reporte de Pagos");
            }
            else
            {
                throw new Exception("Tipo de versión no encontrada");
            }

            return reporte;
        }
    }
}
