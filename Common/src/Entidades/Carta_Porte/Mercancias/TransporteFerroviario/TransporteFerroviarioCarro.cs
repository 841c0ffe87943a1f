/*
 * Describes one rail car within a rail transport entry: its car type, registration, guide and net
 * tons. Its own key IdGuidCartaPorteFerroviarioCarro and UUID both pass through
 * ConvertToLower.UUID, while the parent link IdGuidTransporteFerroviario is stored exactly as
 * given.
 */
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.TransporteFerroviario
{
    public class TransporteFerroviarioCarro
    {
        private string uuid;
        
        private string idGuidCartaPorteFerroviarioCarro;
        public string IdGuidCartaPorteFerroviarioCarro { get => ConvertToLower.UUID(idGuidCartaPorteFerroviarioCarro); set => idGuidCartaPorteFerroviarioCarro = ConvertToLower.UUID(value); }
        public string TipoCarro { get; set; }
        public string MatriculaCarro { get; set; }
        public string GuiaCarro { get; set; }
        /// <summary>
        /// Double that reads 0 when never assigned.
        /// </summary>
        public double ToneladasNetasCarro { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidTransporteFerroviario { get; set; }
        public string Procedencia { get; set; }
    }
}
