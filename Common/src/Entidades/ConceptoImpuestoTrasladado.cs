/*
 * Holds one transferred tax on a line item, with the same shape as the withheld-tax entity. It
 * links to its Concepto by IdGuidConcepto and to the invoice by UUID, and both keys are normalized
 * through ConvertToLower.UUID on write and read.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.src.Utilerias;

namespace Common.src.Entidades
{
    [Table("ConceptoImpuestosTrasladados")]
    public class ConceptoImpuestoTrasladado
    {
        [Key]
        public int IdConceptoImpuestoTrasladado { get; set; }

        public double Base { get; set; }
        public string Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public string TasaCouta { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }
        private string idGuidConcepto;
        public string IdGuidConcepto
        {
            get { return ConvertToLower.UUID(idGuidConcepto); }
            set { idGuidConcepto = ConvertToLower.UUID(value); }
        }
        private string uuid;
        /// <summary>
        /// Required and StringLength are evaluated on the value the getter returns, which is the
        /// converted UUID and not the raw input.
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
