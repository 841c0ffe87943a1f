/*
 * One transferred tax line of a third-party concept, with its rate text in TasaCouta, a double
 * Importe and IdPorCuentaTercero as the parent link.
 */
namespace Common.src.Model.ConceptoPorCuentaParte
{
    public class PorCuentaTerceroTrasladadoModel
    {
        public string Id { get; set; }
        public string Impuesto { get; set; }
        public string TasaCouta { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }
        public string IdPorCuentaTercero { get; set; }
        public string UUID { get; set; }
    }
}
