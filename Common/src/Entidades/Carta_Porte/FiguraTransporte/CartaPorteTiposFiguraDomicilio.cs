/*
 * Maps the address of one transport figure of a Carta Porte. It is linked to that figure by
 * IdGuidCartaPorteFiguraTransporteTiposFigura and to the receipt by UUID. The two keys pass
 * through ConvertToLower.UUID on both set and get, while the address parts are kept as given.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.FiguraTransporte
{
    /// <summary>
    /// Address of a transport figure (table CartaPorteTiposFiguraDomicilio).
    /// </summary>
    [Table(name: "CartaPorteTiposFiguraDomicilio")]
    public class CartaPorteTiposFiguraDomicilio
    {
        /// <summary>
        /// These backing fields hold the two converted keys. Code inside the class that writes them
        /// directly skips the setter's conversion, but the getters still convert on read.
        /// </summary>
        private string uuid;
        private string idGuidCartaPorteFiguraTransporteTiposFigura;
        public string IdGuidCartaPorteFiguraTransporteTiposFigura { get => ConvertToLower.UUID(idGuidCartaPorteFiguraTransporteTiposFigura); set => idGuidCartaPorteFiguraTransporteTiposFigura = ConvertToLower.UUID(value); }
        public string calle { get; set; }
        public string numeroExterior { get; set; }
        public string numeroInterior { get; set; }
        public string colonia { get; set; }
        public string localidad { get; set; }
        public string referencia { get; set; }
        public string municipio { get; set; }
        public string estado { get; set; }
        public string pais { get; set; }
        public string codigoPostal { get; set; }
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string Procedencia { get; set; }
    }
}
