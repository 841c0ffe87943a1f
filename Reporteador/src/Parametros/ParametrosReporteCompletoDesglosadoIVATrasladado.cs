/*
 * Wraps one comprobante for the builder's ParametrosReporteCompletoDesglosadoIVATrasladado list,
 * which Dispose clears.
 */
using Common.src.Model;

namespace Reporteador.src.Parametros
{
    public class ParametrosReporteCompletoDesglosadoIVATrasladado
    {
        public ComprobanteModel Comprobante { get; set; }
    }
}
