/*
 * Wraps one ComprobantePagosModel in ComprobantePago; the builder's similarly named list uses
 * ParametrosComprobanteModel instead.
 */
using Common.src.Model;
using Common.src.Model.Pago;

namespace Reporteador.src.Parametros
{
    public class ParametrosReporteComprobantePagos
    {
        public ComprobantePagosModel ComprobantePago { get; set; }
    }
}
