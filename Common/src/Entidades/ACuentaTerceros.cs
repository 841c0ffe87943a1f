/*
 * Holds the third-party data of one concept and links it to that concept by IdGuidConcepto and to
 * its receipt by UUID. Both keys pass through ConvertToLower.UUID on set and again on get, so they
 * always read back in that method's form.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    /// <summary>
    /// Third party a concept is billed on behalf of (CFDI 4.0 ACuentaTerceros).
    /// </summary>
    [Table("ACuentaTerceros")]
    public class ACuentaTerceros
    {
        public string RfcACuentaTerceros { get; set; }
        public string NombreACuentaTerceros { get; set; }
        public string RegimenFiscalACuentaTerceros { get; set; }
        public string DomicilioFiscalACuentaTerceros { get; set; }
        public string Procedencia { get; set; }

        private string idGuidConcepto;
        public string IdGuidConcepto
        {
            get { return ConvertToLower.UUID(idGuidConcepto); }
            set { idGuidConcepto = ConvertToLower.UUID(value); }
        }

        private string uuid;
        /// <summary>
        /// Required is a data-annotation rule that a validator checks, not something this setter
        /// enforces.
        /// </summary>
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
