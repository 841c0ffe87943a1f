/*
 * Describes one container on a maritime transport entry by its registration, type and seal number,
 * linked through the unconverted string IdGuidMercanciasTransporteMaritimo. It has no identifier
 * of its own, and only UUID passes through ConvertToLower.UUID.
 */
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.TransporteMaritimo
{
    public class CartaPorteTransporteMaritimoContenedor
    {
        private string uuid;

        public string MatriculaContenedor { get; set; }
        public string TipoContenedor { get; set; }
        public string NumPrecinto { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidMercanciasTransporteMaritimo { get; set; }
        public string Procedencia { get; set; }
    }
}
