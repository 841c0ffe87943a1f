/*
 * Holds one container carried on a rail car: its type, its empty weight and the net weight of its
 * goods, linked to the car by IdGuidCartaPorteFerroviarioCarro.
 */
namespace Common.src.Model.Carta_Porte
{
    public class TransporteFerroviarioCarroContenedorModel
    {
        private string UUID;
        public string TipoContenedor { get; set; }
        public double PesoContenedorVacio { get; set; }
        public double PesoNetoMercancia { get; set; }
        public string IdGuidCartaPorteFerroviarioCarro { get; set; }
        public string Procedencia { get; set; }
    }
}
