using System;

namespace Common.src.Model.Pago
{
    /// <summary>
    /// One related document of a payment receipt joined with the CFDI it pays: the payment side
    /// (UUIDComprobante, FechaPago, ImportePagado) and the paid document's own data.
    /// </summary>
    public class ComprobanteDocumentoRelacionadoResult
    {
        public string UUIDComprobante { get; set; }
        public string UUIDDocumentoRelacionado { get; set; }
        public DateTime? FechaPago { get; set; }
        public double ImportePagado { get; set; }
        public string RFCEmisor { get; set; }
        public string NombreEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string NombreReceptor { get; set; }
        public string Status { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string MetodoPago { get; set; }
        public string FormaPago { get; set; }
        public string CondicionesPago { get; set; }
        public DateTime? Fecha { get; set; }
        public double Subtotal { get; set; }
        public double Total { get; set; }
        public string Moneda { get; set; }
        public string TipoCambio { get; set; }
        public string TipoComprobante { get; set; }
        public string ObjetoImpDR { get; set; }
        public double? EquivalenciaDR { get; set; }
    }
}
