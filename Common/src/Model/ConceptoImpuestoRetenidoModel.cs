/*
 * Holds one withheld-tax entry of a line item, as read by ConceptoModel's description and total
 * methods: the base, the tax code those methods compare, the rate text and the amount.
 */
namespace Common.src.Model
{
    public class ConceptoImpuestoRetenidoModel
    {
        public string UUID { get; set; }
        public int IdConceptoImpuestoRetenido { get; set; }
        public double Base { get; set; }

        public string Impuesto { get; set; }

        public string TipoFactor { get; set; }

        public string TasaCouta { get; set; }

        public double Importe { get; set; }

        public string Procedencia { get; set; }

        public string IdGuidConcepto { get; set; }


    }
}
