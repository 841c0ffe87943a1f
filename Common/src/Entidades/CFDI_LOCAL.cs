/*
 * Carries one locally imported CFDI as a flat row: header, parties, payment terms, and retained
 * and transferred tax totals as doubles. It has no behaviour, and its only initialized member is
 * FechaProcesado.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    /// <summary>
    /// Row of the local listing (table cfdi_local): a CFDI imported from an XML file.
    /// </summary>
    [Table("cfdi_local")]
    public class CFDI_LOCAL
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public string Movimiento { get; set; }
        public string RFC_Emisor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RFC_Receptor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public string PacCertificador { get; set; }
        /// <summary>
        /// Fecha is not nullable, so an object built without it holds DateTime.MinValue;
        /// FechaCancelacion and FechaCertificacion are nullable, so an absent date stays null.
        /// </summary>
        public DateTime Fecha { get; set; }
        public string TipoComprobante { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string Status { get; set; }
        public string MetodoPago { get; set; }
        public string FormaPago { get; set; }
        public string CondicionesPago { get; set; }
        public string Descripcion { get; set; }
        public string Moneda { get; set; }
        public string TipoCambio { get; set; }
        public string LugarExpedicion { get; set; }
        public DateTime? FechaCancelacion { get; set; }
        public double SubTotal { get; set; }
        public double Descuento { get; set; }
        public double Total { get; set; }
        public double TotalRetenidoIVA { get; set; }
        public double TotalRetenidoIEPS { get; set; }
        public double TotalRetenidoISR { get; set; }
        public double TotalRetenidos { get; set; }
        public double TotalTrasladadoIVAExento { get; set; }
        public double TotalTrasladadoIVACero { get; set; }
        public double TotalTrasladadoIVAOcho { get; set; }
        public double TotalTrasladadoIVADieciseis { get; set; }
        public double TotalTrasladadoIVA { get; set; }
        public double TotalTrasladadoIEPS { get; set; }
        public double TotalTrasladado { get; set; }
        public string TipoValidez { get; set; }
        public string IndexImagen { get; set; }
        public string DescripcionValidez { get; set; }
        /// <summary>
        /// IsCFDI_Relacionado and IsPagos are ints, while the ParseTipoIs*Nodos helpers take
        /// strings. A 1 must therefore become "1" to read as SI, and 0 or 3 gives an empty
        /// description.
        /// </summary>
        public int IsCFDI_Relacionado { get; set; }
        public string NumeroCFDI_Relacionados { get; set; }
        public int IsPagos { get; set; }
        public string NumeroPagoRelacionado { get; set; }
        public string NumeroDocumentoRelacionado { get; set; }
        public string Procedencia { get; set; }
        public string PathFull { get; set; }
        public DateTime? FechaCertificacion { get; set; }
        /// <summary>
        /// This is text read by ParseTipoIsBlackList: "1" shows as SI, "2" as NO, and null or any
        /// other value as an empty string.
        /// </summary>
        public string IsBlackList { get; set; }
        /// <summary>
        /// DateTime.Now is evaluated when the object is constructed, so the default is local
        /// machine time at creation, not at storage; an assignment overwrites it.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
        public string UsoCFDI { get; set; }
        public string Motivo { get; set; }
        public string UUIDSustitucion { get; set; }
        public string Cancelable { get; set; }
        public string EstatusCancelacion { get; set; }
    }
}
