/*
 * Transferred-tax line of a payment for the PagoImpuestosTrasladados table, keyed by an int, with
 * a tax code, a factor type, a rate as text, an amount and a base. IdGuidPagoImpuesto links it to
 * its payment-tax parent. Both that link and UUID convert through ConvertToLower.UUID on set and
 * get.
 */
using Common.src.Utilerias;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago
{
    [Table("PagoImpuestosTrasladados")]
    public class PagoImpuestoTrasladado
    {
        [Key]
        public int IdPagoImpuestoTrasladado { get; set; }

        public string Impuesto { get; set; }

        public string TipoFactor { get; set; }

        /// <summary>
        /// The rate is kept as text here, whereas the DR classes store it as double.
        /// </summary>
        public string TasaCouta { get; set; }

        public double Importe { get; set; }

        public double Base { get; set; }

        public string Procedencia { get; set; }

        private string idGuidPagoImpuesto;

        public string IdGuidPagoImpuesto
        {
            get { return ConvertToLower.UUID(idGuidPagoImpuesto); }
            set { idGuidPagoImpuesto = ConvertToLower.UUID(value); }
        }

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
