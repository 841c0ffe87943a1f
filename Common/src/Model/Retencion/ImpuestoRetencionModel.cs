/*
 * Holds one withheld tax of a retention: tax code, rate as text, base, amount, payment type and
 * withheld sum, with no UUID of its own.
 */
namespace Common.src.Model.Retencion
{
    public class ImpuestoRetencionModel
    {
        public string ImpuestoRet { get; set; }
        public string TasaRet { get; set; }
        public double BaseRet { get; set; }
        public double ImporteRet { get; set; }
        public string TipoPagoRet { get; set; }
        public double MontoRet { get; set; }
    }
}
