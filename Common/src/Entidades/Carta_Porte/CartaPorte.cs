/*
 * Holds the header of one Carta Porte complement row. IdGuidCartaPorte and UUID run through
 * ConvertToLower.UUID on get and set, while IdGuidComprobante is stored as given, unlike the same
 * property in CFDIRelacionados.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte
{
    /// <summary>
    /// Carta Porte complement of a CFDI (table CartaPorte).
    /// </summary>
    [Table(name: "CartaPorte")]
    public class CartaPorte
    {
        private string uuid;
        private string idGuidCartaPorte;
        public string IdGuidCartaPorte { get => ConvertToLower.UUID(idGuidCartaPorte); set => idGuidCartaPorte = ConvertToLower.UUID(value); }
        public string Version { get; set; }
        public string TranspInternac { get; set; }
        public string EntradaSalidaMerc { get; set; }
        public string PaisOrigenDestino { get; set; }
        public string ViaEntradaSalida { get; set; }
        public double TotalDistRec { get; set; }
        public string IdGuidComprobante { get; set; }
        /// <summary>
        /// Required and StringLength(36), the length of a hyphenated GUID, are validation metadata
        /// only; the setter does not reject a longer value.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string Procedencia { get; set; }
    }
}
