/*
 * One withheld tax line of a third-party concept, tied to its parent through IdPorCuentaTercero,
 * with a double Importe.
 */
namespace Common.src.Model.ConceptoPorCuentaParte
{
    public class PorCuentaTerceroRetenidoModel
    {
        public string Id { get; set; }
        public string Impuesto { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }
        public string IdPorCuentaTercero { get; set; }
        public string UUID { get; set; }
    }
}
