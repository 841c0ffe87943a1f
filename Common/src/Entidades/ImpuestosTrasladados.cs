/*
 * Holds one transferred-tax detail row, with tax, factor type, rate, amount and base, under an
 * Impuesto summary. IdGuidImpuesto links it to that summary and UUID to the invoice, and both are
 * normalized through ConvertToLower.UUID on write and read, so they match the summary's key form.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("ImpuestosTrasladados")]
    public class ImpuestosTrasladados
    {
        [Key]
        public int IdImpuestoTrasladado { get; set; }
        public string Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public string TasaCouta { get; set; }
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
        /// Validation reads the getter, so the 36-character and Required checks apply after
        /// ConvertToLower.UUID.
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
