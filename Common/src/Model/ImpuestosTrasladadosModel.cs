/*
 * Holds one transferred tax line of a document, keyed by UUID; the factor type and rate stay
 * strings, while base and amount are doubles.
 */
namespace Common.src.Model
{
    public class ImpuestosTrasladadosModel
    {
        public string UUID { get; set; }
        public string Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public string TasaCouta { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }
        public string IdGuidImpuesto { get; set; }
        public double Base { get; set; }
    }
}
