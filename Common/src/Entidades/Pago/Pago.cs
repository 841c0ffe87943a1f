/*
 * Defines two stored entities: ComprobantePago, one payment voucher row in ComprobantesPagos, and
 * ComprobantesNoRelacionado, a row in ComprobantesNoRelacionados that pairs a UUID with a company
 * RFC and a document type. Only ComprobantePago sends its UUID through ConvertToLower.UUID. The
 * other class keeps the UUID exactly as assigned, so a comparison between the two UUIDs sees raw
 * text on one side.
 */
using Common.src.Utilerias;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Pago
{
    [Table("ComprobantesPagos")]
    public class ComprobantePago
    {
        private string uuid;

        [Key]
        public int IdComprobantePago { get; set; }

        [Required(ErrorMessage = "El UUID del comprobante es requerido")]
        [StringLength(36)]
        public string UUID
        {
            get { return ConvertToLower.UUID(uuid); }
            set { uuid = ConvertToLower.UUID(value); }
        }

        public string CondicionPago { get; set; }

        public double Subtotal { get; set; }
        public double Total { get; set; }

        public DateTime Fecha { get; set; }
        public string Movimiento { get; set; }
        /// <summary>
        /// The text properties from here down start as empty strings, so a new instance returns ""
        /// rather than null for them unless null is assigned.
        /// </summary>
        public string RFCEmisor { get; set; } = "";
        public string RazonSocialEmisor { get; set; } = "";
        public string RFCReceptor { get; set; } = "";
        public string RazonSocialReceptor { get; set; } = "";
        public string Serie { get; set; } = "";
        public string Folio { get; set; } = "";
        public string MetodoPago { get; set; } = "";
        public string FormaPago { get; set; } = "";
        public string TipoComprobante { get; set; } = "";
        public string Status { get; set; } = "";
        public string Moneda { get; set; } = "";
        public string TipoCambio { get; set; } = "";
        public string TipoComprobantePago { get; set; } = "";
        public string OrigenProcedencia { get; set; } = "";
        public string ProcedenciaListado { get; set; } = "";
    }

    [Table("ComprobantesNoRelacionados")]
    public class ComprobantesNoRelacionado
    {
        [Key]
        public int IdComprobanteNoRelacionado { get; set; }
        /// <summary>
        /// Unlike the other UUID properties in these entities, this one has no ConvertToLower.UUID
        /// call and no length limit.
        /// </summary>
        public string UUID { get; set; }
        public string RFCEmpresa { get; set; }
        public string TipoDocumento { get; set; }
    }
}
