/*
 * Holds one container carried on a rail car, with its type, empty weight and net goods weight. It
 * declares no identifier of its own and is tied to the car by the unconverted string
 * IdGuidCartaPorteFerroviarioCarro.
 */
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Mercancias.TransporteFerroviario
{
    public class TransporteFerroviarioCarroContenedor
    {
        private string uuid;

        public string TipoContenedor { get; set; }
        public double PesoContenedorVacio { get; set; }
        public double PesoNetoMercancia { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidCartaPorteFerroviarioCarro { get; set; }
        public string Procedencia { get; set; }
    }
}
