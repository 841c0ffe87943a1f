/*
 * Owner row for the comercioPropietarios table, holding a tax registration number and a fiscal
 * residence, linked to a ComercioExterior record and a voucher. The owner id, the link and UUID
 * store and return values through Utilerias.ConvertToLower.UUID. The other fields are plain.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Comercio_Exterior
{

    [Table("comercioPropietarios")]
    public class ComercioPropietarios
    {
        private string uuid;
        private string idGuidComercioExterior;
        private string idGuidComercioPropietario;

        public string IdGuidComercioPropietario
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioPropietario); }
            set { idGuidComercioPropietario = Utilerias.ConvertToLower.UUID(value); }
        }

        public string NumeroRegIdTrib { get; set; }

        public string ResidenciaFiscal { get; set; }

        public string IdGuidComercioExterior
        {
            get { return Utilerias.ConvertToLower.UUID(idGuidComercioExterior); }
            set { idGuidComercioExterior = Utilerias.ConvertToLower.UUID(value); }
        }

        /// <summary>
        /// Checked only when DataAnnotations validation runs: a null or empty value fails with the
        /// message, and a value over 36 characters fails the length check.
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
