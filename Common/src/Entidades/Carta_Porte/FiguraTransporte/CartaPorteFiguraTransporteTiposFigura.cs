/*
 * Holds one transport-figure row of a Carta Porte: type, RFC, licence, name and foreign tax data.
 * Its own key and UUID go through ConvertToLower.UUID on get and set; the link IdGuidCartaPorte
 * does not.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.FiguraTransporte
{
    /// <summary>
    /// A transport figure (operator, owner, lessee…) of a Carta Porte.
    /// </summary>
    [Table(name: "CartaPorteFiguraTransporteTiposFigura")]
    public class CartaPorteFiguraTransporteTiposFigura
    {
        private string uuid;
        private string idGuidCartaPorteFiguraTransporteTiposFigura;
        public string IdGuidCartaPorteFiguraTransporteTiposFigura { get => ConvertToLower.UUID(idGuidCartaPorteFiguraTransporteTiposFigura); set => idGuidCartaPorteFiguraTransporteTiposFigura = ConvertToLower.UUID(value); }
        public string TipoFigura { get; set; }
        public string RFCFigura { get; set; }
        public string NumLicencia { get; set; }
        public string NombreFigura { get; set; }
        public string NumRegIdTribFigura { get; set; }
        public string ResidenciaFiscalFigura { get; set; }
        /// <summary>
        /// This is stored verbatim with no ConvertToLower.UUID call, so a GUID assigned in another
        /// case stays as written. Copy it from CartaPorte.IdGuidCartaPorte to get the helper's
        /// form.
        /// </summary>
        public string IdGuidCartaPorte { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string Procedencia { get; set; }
    }
}
