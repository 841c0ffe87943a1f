/*
 * Holds the invoice-level tax summary of transferred and withheld totals. IdGuidImpuesto,
 * normalized through ConvertToLower.UUID, is the key that ImpuestosRetenidos and
 * ImpuestosTrasladados rows carry in their own normalized IdGuidImpuesto, and UUID ties the
 * summary to its invoice.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("Impuestos")]
    public class Impuesto
    {
        [Key]
        public int IdImpuesto { get; set; }

        private string idGuidImpuesto;
        public string IdGuidImpuesto
        {
            get { return ConvertToLower.UUID(idGuidImpuesto); }
            set { idGuidImpuesto = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// Both totals are stored as assigned; nothing here sums the detail rows into them.
        /// </summary>
        public double TotalImpuestosTrasladados { get; set; }
        public double TotalImpuestosRetenidos { get; set; }
        public string IdGuidComprobante { get; set; }
        public string Procedencia { get; set; }

        private string uuid;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
