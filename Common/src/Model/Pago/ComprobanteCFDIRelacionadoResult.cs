/*
 * Describes one related-document row: the UUID of the related CFDI, the UUID of the comprobante
 * that points to it, the relation type, and that document's issuer, receiver, amounts and payment
 * terms.
 */
using System;

namespace Common.src.Model.Pago
{
    public class ComprobanteCFDIRelacionadoResult
    {
        public string UUIDCFDIRelacionado { get; set; }
        public string UUIDComprobante { get; set; }
        public string TipoRelacion { get; set; }
        public double Total { get; set; }
        public string TipoComprobante { get; set; }
        public string RFCReceptor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public string RFCEmisor { get; set; }
        public string RazonSocialEmisor { get; set; }
        /// <summary>
        /// Estatus and Status both start as empty strings rather than null, so callers can compare
        /// or print them without a null check.
        /// </summary>
        public string Estatus { get; set; } = "";
        public string Status { get; set; } = "";
        public string Serie { get; set; }
        public string Folio { get; set; } 
        public string MetodoPago { get; set; }
        public string FormaPago { get; set; }
        public string CondicionPago { get; set; }
        public DateTime Fecha { get; set; } 
        public double Subtotal { get; set; }
        public string Moneda { get; set; }
        /// <summary>
        /// TipoCambio is kept as text, unlike Total and Subtotal, which are doubles.
        /// </summary>
        public string TipoCambio { get; set; }
        public String Procedencia { get; set; } 
    }
}
