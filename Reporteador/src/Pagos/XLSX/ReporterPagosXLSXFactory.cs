/*
 * Turns a version and a row or column orientation, both fixed at construction, into one XLSX
 * payment reporter. Every call to build creates a new reporter and returns it, or throws for an
 * unsupported pair.
 */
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
        /// <summary>
        /// This field has the same name as its enum type. In the comparisons below,
        /// TipoReporteColumnaFila.COLUMNA still resolves to the enum member, while the bare name on
        /// the left reads the field.
        /// </summary>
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
            // No two branches test the same pair, so their order does not change which reporter is
            // chosen.
            if (TipoReporteColumnaFila == TipoReporteColumnaFila.COLUMNA && _version == TipoVersion.TRES_TRES)
            {
                reporte = new V33.XLSX.ReportePagos(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.COLUMNA && _version == TipoVersion.CUATRO_CERO)
            {
                reporte = new IO.Pagos.XLSX.Columna.ReportePagosV40(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.FILA && _version == TipoVersion.CUATRO_CERO)
            {
                reporte = new IO.Pagos.XLSX.Fila.ReportePagosFilaV40(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.FILA && _version == TipoVersion.TRES_TRES)
            {
                reporte = new IO.Pagos.XLSX.Fila.ReportePagosFilaV33(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.FILA && _version == TipoVersion.AMBOS)
            {
                reporte = new IO.Pagos.XLSX.Fila.ReportePagosFilaTodas(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.COLUMNA && _version == TipoVersion.AMBOS)
            {
                reporte = new IO.Pagos.XLSX.Columna.ReportePagosTodos(null);
            }
            else if (TipoReporteColumnaFila == TipoReporteColumnaFila.COLUMNA && _version == TipoVersion.TRES_DOS)
            {
                // Only the column orientation with version TRES_DOS gets this specific exception
                // type.
                throw new ReporteVersiónException("Versión 3.2 no permitada para el reporte de Pagos");
            }
            else
            {
                // Any other pair ends here, including FILA with TRES_DOS, which gets this generic
                // Exception.
                throw new Exception("Tipo de versión no encontrada");
            }

            return reporte;
        }
    }
}
