/*
 * Holds one withheld tax line of a document, keyed by UUID, with its tax code, origin, base and
 * amount as doubles.
 */
namespace Common.src.Model
{
    public class ImpuestosRetenidosModel
    {
        public string UUID { get; set; }
        public string Impuesto { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidImpuesto { get; set; }
        public double Base { get; set; }
    }
}
