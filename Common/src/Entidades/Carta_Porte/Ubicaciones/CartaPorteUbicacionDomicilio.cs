/*
 * Maps the address of one Carta Porte location, joined to the location by
 * IdGuidCartaPorteUbicacion and to the receipt by UUID. Both keys pass through ConvertToLower.UUID
 * on set and get, and the lower-case address fields are stored as given.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades.Carta_Porte.Ubicaciones
{
    /// <summary>
    /// Address of a Carta Porte location (table CartaPorteUbicacionDomicilio).
    /// </summary>
    [Table(name: "CartaPorteUbicacionDomicilio")]
    public class CartaPorteUbicacionDomicilio
    {
        private string uuid;
        private string idGuidCartaPorteUbicacion;
        public string IdGuidCartaPorteUbicacion { get => ConvertToLower.UUID(idGuidCartaPorteUbicacion); set => idGuidCartaPorteUbicacion = ConvertToLower.UUID(value); }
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
        /// <summary>
        /// The 36-character limit fits a hyphenated UUID. Like Required, it is checked by
        /// data-annotation validation, not by the setter.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(uuid); set => uuid = ConvertToLower.UUID(value); }
        public string Procedencia { get; set; }
    }
}
