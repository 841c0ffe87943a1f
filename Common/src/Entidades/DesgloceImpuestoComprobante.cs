/*
 * Entity mapped to the DesgloceImpuestoComprobante table that holds one receipt's tax totals,
 * withheld and transferred, as doubles, tied to the receipt by its UUID.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    [Table("DesgloceImpuestoComprobante")]
    public class DesgloceImpuestoComprobante
    {
        public double TotalRetenidoIVA { get; set; }
        public double TotalRetenidoISR { get; set; }
        public double TotalRetenitoIEPS { get; set; }
        public double TotalRetenidos { get; set; }
        public double TotalTrasladadoIVA { get; set; }
        public double TotalTrasladoIEPS { get; set; }
        public double TotalTrasladado { get; set; }

        /// <summary>
        /// Backing store for UUID. The property runs ConvertToLower.UUID both when it stores and
        /// when it returns a value, so every read goes through that routine.
        /// </summary>
        private string uuid;
        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID { get => ConvertToLower.UUID(this.uuid); set => this.uuid = ConvertToLower.UUID(value); }
    }
}
