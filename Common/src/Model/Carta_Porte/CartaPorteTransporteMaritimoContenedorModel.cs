/*
 * Holds one maritime container's registration, type and seal number, linked to its maritime
 * transport record; the private UUID field has no accessor.
 */
namespace Common.src.Model.Carta_Porte
{
    public class CartaPorteTransporteMaritimoContenedorModel
    {
        private string UUID;
        public string MatriculaContenedor { get; set; }
        public string TipoContenedor { get; set; }
        public string NumPrecinto { get; set; }
        public string IdGuidMercanciasTransporteMaritimo { get; set; }
        public string Procedencia { get; set; }
    }
}
