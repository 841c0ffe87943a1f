/*
 * Carries stored withheld and transferred totals for IVA, ISR and IEPS plus their sums. Nothing
 * here computes them or checks them against each other.
 */
namespace Common.src.Model
{
    public class DesgloceImpuestoModel
    {
        public string UUID { get; set; }

        public double TotalRetenidoIVA { get; set; }

        public double TotalRetenidoISR { get; set; }

        public double TotalRetenitoIEPS { get; set; }

        public double TotalRetenidos { get; set; }

        public double TotalTrasladadoIVA { get; set; }

        public double TotalTrasladoIEPS { get; set; }

        public double TotalTrasladado { get; set; }
    }
}
