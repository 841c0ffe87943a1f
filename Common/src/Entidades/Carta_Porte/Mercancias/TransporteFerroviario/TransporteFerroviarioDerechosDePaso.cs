/*
 * Records one right-of-way charge for a rail transport entry: its type and the paid kilometres, a
 * double that reads 0 when unset. It declares no identifier of its own and reaches its parent
 * through the unconverted string IdGuidTransporteFerroviario.
 */
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.TransporteFerroviario
{
    public class TransporteFerroviarioDerechosDePaso
    {
        private string uuid;

        public string TipoDerechoDePaso { get; set; }
        public double KilometrajePagado { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidTransporteFerroviario { get; set; }
        public string Procedencia { get; set; }
    }
}
