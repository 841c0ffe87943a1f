/*
 * Wraps one ComprobantePagosModel; ParametrosReporteBuilder.ParametrosReporteComprobantePagos
 * holds a list of these.
 */
using Common.src.Model.Pago;

namespace Reporteador.src.Parametros
{
    public class ParametrosComprobanteModel
    {
        public ComprobantePagosModel ComprobantePagosModel { get; set; }
    }
}
