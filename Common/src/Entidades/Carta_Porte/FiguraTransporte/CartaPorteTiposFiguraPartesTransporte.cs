/*
 * Maps one part of the transport held by a transport figure, joined to that figure by
 * IdGuidCartaPorteFiguraTransporteTiposFigura and to the receipt by UUID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.FiguraTransporte
{
    /// <summary>
    /// A part of the transport a figure holds (table CartaPorteTiposFiguraPartesTransporte).
    /// </summary>
    [Table(name: "CartaPorteTiposFiguraPartesTransporte")]
    public class CartaPorteTiposFiguraPartesTransporte
    {
        private string uuid;
        private string idGuidCartaPorteTiposFiguraPartesTransporte;
        public string IdGuidCartaPorteTiposFiguraPartesTransporte { get => ConvertToLower.UUID(idGuidCartaPorteTiposFiguraPartesTransporte); set => idGuidCartaPorteTiposFiguraPartesTransporte = ConvertToLower.UUID(value); }
        public string ParteTransporte { get; set; }
        /// <summary>
        /// This link to the figure is stored exactly as set. It does not pass through
        /// ConvertToLower.UUID as this class's own key and UUID do.
        /// </summary>
        public string IdGuidCartaPorteFiguraTransporteTiposFigura { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string Procedencia { get; set; }
    }
}
