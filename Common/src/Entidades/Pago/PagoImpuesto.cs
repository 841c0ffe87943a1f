/*
 * Holds a payment's tax totals in PagoImpuesto and each withheld tax line in PagoImpuestoRetenido,
 * stored in PagoImpuestosRetenidos. Both classes carry an IdGuidPagoImpuesto property, and every
 * identifier in either class passes through ConvertToLower.UUID on write and on read. Values that
 * start from the same text therefore end up as the same stored text in both classes.
 */
using Common.src.Utilerias;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago
{
    /// <summary>
    /// No Table attribute is given, so the table name comes from the data context's conventions or
    /// configuration rather than from this class.
    /// </summary>
    public class PagoImpuesto
    {
        private string uuid;
        private string idGuidPago;
        private string idGuidPagoImpuesto;

        [Key]
        public int IdPagoImpuesto { get; set; }
        public string IdGuidPagoImpuesto
        {
            get { return ConvertToLower.UUID(idGuidPagoImpuesto); }
            set { idGuidPagoImpuesto = ConvertToLower.UUID(value); }
        }
        /// <summary>
        /// Both totals are doubles that are stored as given. Nothing here checks them against the
        /// PagoImpuestoRetenido rows.
        /// </summary>
        public double TotalImpuestoTrasladados { get; set; }
        public double TotalImpuestoRetenidos { get; set; }

        public string Procedencia { get; set; }

        public string IdGuidPago
        {
            get { return ConvertToLower.UUID(idGuidPago); }
            set { idGuidPago = ConvertToLower.UUID(value); }
        }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

    }

    [Table("PagoImpuestosRetenidos")]
    public class PagoImpuestoRetenido
    {
        private string uuid;
        private string idGuidPagoImpuesto;

        [Key]
        public int IdPagoImpuestoRetenido { get; set; }
        public string Impuesto { get; set; }
        public double Importe { get; set; }
        public string Procedencia { get; set; }

        public string IdGuidPagoImpuesto
        {
            get { return ConvertToLower.UUID(idGuidPagoImpuesto); }
            set { idGuidPagoImpuesto = ConvertToLower.UUID(value); }
        }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }
    }
}
