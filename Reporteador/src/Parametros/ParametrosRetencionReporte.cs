/*
 * Wraps one RetencionModel for the builder's ParametrosRetenciones list, which Dispose leaves
 * untouched.
 */
using Common.src.Model.Nomina._1_2;
using Common.src.Model;

namespace Reporteador.src.Parametros
{
    public class ParametrosRetencionReporte
    {
        public RetencionModel Retencion { get; set; }
    }
}
