/*
 * Records one customs pedimento number for a goods item in table CartaPorteMercanciaPedimentos,
 * with its own string key and a string link to the goods row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.Mercancia
{
    [Table("CartaPorteMercanciaPedimentos")]
    public class MercanciaPedimentos
    {
        private string uuid;
        public string IdGuidCartaPorteMercanciaPedimentos { get; set; }
        
        public string Pedimento { get; set; }

        /// <summary>
        /// Converted on store and again on read, so validation sees the converted value.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }

        public string IdGuidCartaPorteMercanciasMercancia { get; set; }

        public string Procedencia { get; set; }
    }
}
