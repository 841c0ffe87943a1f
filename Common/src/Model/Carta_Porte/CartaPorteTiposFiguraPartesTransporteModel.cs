/*
 * Holds one transport-part code for a figure-type record, linked by
 * IdGuidCartaPorteFiguraTransporteTiposFigura; its UUID and its own key are private, with no
 * accessor.
 */
namespace Common.src.Model.Carta_Porte
{
    public class CartaPorteTiposFiguraPartesTransporteModel
    {
        private string UUID;
        private string IdGuidCartaPorteTiposFiguraPartesTransporte;
        public string ParteTransporte { get; set; }
        public string IdGuidCartaPorteFiguraTransporteTiposFigura { get; set; }
        public string Procedencia { get; set; }
    }
}
