/*
 * Represents one location on a carta porte, mapped to table CartaPorteUbicacion. It holds the
 * sender or recipient identity and tax residence, station data, the departure or arrival time and
 * the distance travelled. The key IdGuidCartaPorteUbicacion and UUID go through
 * ConvertToLower.UUID, while IdGuidCartaPorte is stored unchanged.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Ubicaciones
{
    [Table(name: "CartaPorteUbicacion")]
    public class CartaPorteUbicacion
    {
        private string uuid;

        private string idGuidCartaPorteUbicacion;
        public string IdGuidCartaPorteUbicacion { get => ConvertToLower.UUID(idGuidCartaPorteUbicacion); set => idGuidCartaPorteUbicacion = ConvertToLower.UUID(value); }
        public string TipoUbicacion { get; set; }
        public string IDUbicacion { get; set; }
        public string NombreRemitenteDestinatario { get; set; }
        public string RFCRemitenteDestinatario { get; set; }
        public string NumRegIdTrib { get; set; }
        public string ResidenciaFiscal { get; set; }
        public string NumEstacion { get; set; }
        public string NombreEstacion { get; set; }
        public string NavegacionTrafico { get; set; }
        /// <summary>
        /// Kept as a string, so its format is whatever the caller supplies and nothing parses it
        /// here.
        /// </summary>
        public string FechaHoraSalidaLlegada { get; set; }
        public string TipoEstacion { get; set; }
        /// <summary>
        /// Double that reads 0 when never assigned.
        /// </summary>
        public double DistanciaRecorrida { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string IdGuidCartaPorte { get; set; }
        public string Procedencia { get; set; }
    }
}
