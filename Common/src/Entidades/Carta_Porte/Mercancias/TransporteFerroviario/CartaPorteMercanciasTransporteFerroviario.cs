/*
 * Holds rail transport data for the goods section: service type, traffic type, insurer and policy
 * number. Unlike the plain Id strings elsewhere, its own key IdGuidTransporteFerroviario goes
 * through ConvertToLower.UUID, and so does UUID.
 */
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.TransporteFerroviario
{
    public class CartaPorteMercanciasTransporteFerroviario
    {
        private string uuid;
        
        private string idGuidTransporteFerroviario;
        /// <summary>
        /// Converted on store and on read. The matching IdGuidTransporteFerroviario on
        /// TransporteFerroviarioCarro and TransporteFerroviarioDerechosDePaso is a plain,
        /// unconverted string.
        /// </summary>
        public string IdGuidTransporteFerroviario { get => ConvertToLower.UUID(idGuidTransporteFerroviario); set => idGuidTransporteFerroviario = ConvertToLower.UUID(value); }
        public string TipoDeServicio { get; set; }
        public string TipoDeTrafico { get; set; }
        public string NombreAseg { get; set; }
        public string NumPolizaSeguro { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidCartaPorteMercancias { get; set; }
        public string Procedencia { get; set; }
    }
}
