/*
 * Describes one identification guide attached to a goods item, mapped to table
 * CartaPorteMercanciaGuiasIdentificacion. The guide number and description are free text, and only
 * UUID is converted through ConvertToLower.UUID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.Mercancia
{
    [Table("CartaPorteMercanciaGuiasIdentificacion")]
    public class MercanciaGuiasIdentificacion
    {
        private string uuid;
        public string IdGuidMercanciaGuiasIdentificacion { get; set; }
        public string NumeroGuiaIdentificacion { get; set; }
        public string DescripGuiaIdentificacion { get; set; }
        /// <summary>
        /// Double that reads 0 when never assigned.
        /// </summary>
        public double PesoGuiaIdentificacion { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidMercanciasMercancia { get; set; }
        public string Procedencia { get; set; }
    }
}
