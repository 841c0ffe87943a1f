/*
 * Holds one withheld-tax detail row, with tax, amount and base, belonging to an Impuesto summary
 * through IdGuidImpuesto and to the invoice through UUID. Both keys pass through
 * ConvertToLower.UUID when written and read.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("ImpuestosRetenidos")]
    public class ImpuestosRetenidos
    {
        [Key]
        public int IdImpuestoRetenido { get; set; }
        public string Impuesto { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }
        public double Base { get; set; }

        private string idGuidImpuesto;
        public string IdGuidImpuesto
        {
            get { return ConvertToLower.UUID(idGuidImpuesto); }
            set { idGuidImpuesto = ConvertToLower.UUID(value); }
        }

        private string uuid;
        /// <summary>
        /// The converted UUID returned by the getter is what Required and the 36-character limit
        /// validate.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
