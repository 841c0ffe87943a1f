/*
 * Holds one quantity-transported record for a goods item, mapped to table
 * CartaPorteMercanciaCantidadTransporta. Every value, Cantidad included, is a plain string, so
 * nothing is parsed here. UUID is the only property with logic: it routes values through
 * ConvertToLower.UUID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.Mercancia
{
    [Table("CartaPorteMercanciaCantidadTransporta")]
    public class MercanciaCantidadTransporta
    {
        private string uuid;
        public string IdGuidMercanciaCantidadTransporta { get; set; }
        public string Cantidad { get; set; }
        public string IDOrigen { get; set; }
        public string IDDestino { get; set; }
        public string CvesTransporte { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidMercanciasMercancia { get; set; }
        public string Procedencia { get; set; }
    }
}
