/*
 * Recipient row for the comercioDestinatarios table, holding a tax registration number and a name.
 * It links upward to a ComercioExterior record by IdGuidComercioExterior and to a voucher by UUID.
 * Each of the three identifier properties stores and returns its value through
 * Utilerias.ConvertToLower.UUID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Comercio_Exterior
{
    [Table("comercioDestinatarios")]
    public class ComercioDestinatarios
    {
        private string uuid;
        private string idGuidComercioExterior;
        private string idGuidComercioDestinatario;

        public string IdGuidComercioDestinatario
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioDestinatario); }
            set { idGuidComercioDestinatario = Utilerias.ConvertToLower.UUID(value); }
        }

        public string NumeroRegIdTrib { get; set; }

        public string Nombre { get; set; }

        public string IdGuidComercioExterior
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioExterior); }
            set { idGuidComercioExterior = Utilerias.ConvertToLower.UUID(value); }
        }

        /// <summary>
        /// Validation only: a missing value fails with the given message, and more than 36
        /// characters fails the length check.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return Utilerias.ConvertToLower.UUID(uuid); }
            set { uuid = Utilerias.ConvertToLower.UUID(value); }
        }

        public string Procedencia { get; set; }
    }
}
