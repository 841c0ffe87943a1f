/*
 * Pairs a comprobante with its CFDIRelacionadosModel; the builder collects them in
 * ParametrosReporteCFDIRelacionados, which Dispose clears.
 */
using Common.src.Model;

namespace Reporteador.src.Parametros
{
    public class ParametrosReporteCFDIRelacionados
    {
        public ComprobanteModel Comprobante { get; set; }

        public CFDIRelacionadosModel CFDIRelacionados { get; set; }
    }
}
