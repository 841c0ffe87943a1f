/*
 * Payment totals for the PagosTotales table: withheld IVA, ISR and IEPS; transferred IVA base and
 * tax at 16, 8 and 0 percent plus the exempt base; and the total paid. IdGuidPagos and UUID
 * convert through ConvertToLower.UUID on set and get.
 */
using Common.src.Utilerias;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago
{
    [Table("PagosTotales")]
    public class Totales
    {
        /// <summary>
        /// Every total is stored as given; none is derived here from individual payment lines.
        /// </summary>
        public double TotalRetencionesIVA { get; set; }

        public double TotalRetencionesISR { get; set; }

        public double TotalRetencionesIEPS { get; set; }

        public double TotalTrasladosBaseIVA16 { get; set; }

        public double TotalTrasladosImpuestoIVA16 { get; set; }

        public double TotalTrasladosBaseIVA8 { get; set; }

        public double TotalTrasladosImpuestoIVA8 { get; set; }

        public double TotalTrasladosBaseIVA0 { get; set; }

        public double TotalTrasladosImpuestoIVA0 { get; set; }

        /// <summary>
        /// The exempt bucket carries only a base; there is no matching tax total.
        /// </summary>
        public double TotalTrasladosBaseIVAExento { get; set; }

        public double MontoTotalPagos { get; set; }

        public string idGuidPagos;

        public string IdGuidPagos
        {
            get { return ConvertToLower.UUID(idGuidPagos); }
            set { idGuidPagos = ConvertToLower.UUID(value); }
        }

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
