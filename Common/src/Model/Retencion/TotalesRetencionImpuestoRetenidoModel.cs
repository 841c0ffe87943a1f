
/*
 * Holds one withheld tax within a withholding document's totals, keyed by UUID and its own GUID:
 * base, tax code, withheld amount and payment type.
 */
namespace Common.src.Model.Retencion
{
    public class TotalesRetencionImpuestoRetenidoModel
    {
        public string UUID { get; set; }
        public string IdGuidTotalesRetencion { get; set; }
        public string Procedencia { get; set; }
        public double BaseRet { get; set; }
        public string ImpuestoRet { get; set; }
        public double MontoRet { get; set; }
        public string TipoPagoRet { get; set; }
    }
}
