/*
 * Address record tied to a recipient through IdGuidComercioDestinatario and to a voucher through
 * UUID, mapped to the comercioDestinarioDomicilio table. Its three identifier properties pass
 * every value through Utilerias.ConvertToLower.UUID when set and again when read. The address
 * fields are stored exactly as given.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Comercio_Exterior
{
    [Table("comercioDestinarioDomicilio ")]
    public class ComercioDestinatarioDomicilio
    {
        private string idGuidComercioDestinatario;

        /// <summary>
        /// Both accessors route through Utilerias.ConvertToLower.UUID, so the stored value and the
        /// returned value go through the same conversion.
        /// </summary>
        public string IdGuidComercioDestinatario
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioDestinatario); }
            set { idGuidComercioDestinatario = Utilerias.ConvertToLower.UUID(value); }
        }

        public string Calle { get; set; }

        public string NumeroExterior { get; set; }

        public string NumeroInterior { get; set; }

        public string Colonia { get; set; }

        public string Localidad { get; set; }

        public string Referencia { get; set; }

        public string Municipio { get; set; }

        public string Estado { get; set; }

        public string Pais { get; set; }

        public string CodigoPostal { get; set; }
        public string uuid;

        /// <summary>
        /// Required rejects a null or empty UUID with the given message, and StringLength(36) caps
        /// it at 36 characters, the length of a hyphenated Guid string; both apply only when
        /// DataAnnotations validation runs.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return Utilerias.ConvertToLower.UUID(uuid); }
            set { uuid = Utilerias.ConvertToLower.UUID(value); }
        }

        public string IdGuidComercioDestinatarioDomicilio
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioDestinatarioDomicilio); }
            set { idGuidComercioDestinatarioDomicilio = Utilerias.ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
        private string idGuidComercioDestinatarioDomicilio;
    }
}
