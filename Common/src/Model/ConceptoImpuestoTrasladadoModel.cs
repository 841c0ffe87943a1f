/*
 * Holds one transferred-tax entry of a line item, read by ConceptoModel: base, tax code (matched
 * there as IVA or IEPS), factor type, rate text and amount.
 */
using System;

namespace Common.src.Model
{
    public class ConceptoImpuestoTrasladadoModel
    {
        public String UUID { get; set; }
        public int IdConceptoImpuestoTrasladado { get; set; }
        public double Base { get; set; }

        public string Impuesto { get; set; }

        public string TipoFactor { get; set; }

        public string TasaCouta { get; set; }

        public double Importe { get; set; }

        public string Procedencia { get; set; }

        public string IdGuidConcepto { get; set; }
    }
}
