/*
 * Pairs a comprobante with one PagoModel; the builder's ParametrosReportePagos list holds these
 * and Dispose clears it.
 */
using Common.src.Model;
using Common.src.Model.Pago;

namespace Reporteador.src.Parametros
{
    public class ParametrosReportePagos
    {
        public ComprobanteModel Comprobante { get; set; }
        public PagoModel Pago { get; set; }
    }
}
