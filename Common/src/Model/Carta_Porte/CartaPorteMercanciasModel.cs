/*
 * Holds the goods totals for a carta porte: gross and net weight as doubles with their unit, plus
 * the goods count and the charge kept as strings, linked by IdGuidCartaPorte.
 */
namespace Common.src.Model.Carta_Porte
{
    public class CartaPorteMercanciasModel
    {
        private string UUID;
        private string IdGuidCartaPorteMercancias;
        public double PesoBrutoTotal { get; set; }
        public string UnidadPeso { get; set; }
        public double PesoNetoTotal { get; set; }
        public string NumTotalMercancias { get; set; }
        public string CargoPorTasacion { get; set; }
        public string IdGuidCartaPorte { get; set; }
        public string Procedencia { get; set; }
    }
}
