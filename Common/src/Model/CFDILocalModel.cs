/*
 * Flat data holder for one CFDI record with no behavior. It carries identifiers, issuer and
 * receiver RFCs and names, dates, payment and currency data, amounts, and retained and transferred
 * totals split into the named IVA, IEPS and ISR buckets. It also carries relation and payment
 * counters, validation fields and cancellation status. Values come only from whoever fills its
 * properties.
 */
using System;

namespace Common.src.Model
{
    public class CFDILocalModel
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public string RFCEmisor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public DateTime Fecha { get; set; }
        /// <summary>
        /// Nullable, so a record with no cancellation can stay null; CFDISatModel and
        /// CFDITodosModel use a non-nullable DateTime under the same name.
        /// </summary>
        public DateTime? FechaCancelacion { get; set; }
        public string TipoComprobante { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string Status { get; set; }
        public string Movimiento { get; set; }
        public string MetodoPago { get; set; }
        public string FormaPago { get; set; }
        public string CondicionesPago { get; set; }
        public string Descripcion { get; set; }
        public string Moneda { get; set; }
        /// <summary>
        /// Kept as a string, unlike the double amounts, so the assigned text is stored without
        /// parsing.
        /// </summary>
        public string TipoCambio { get; set; }
        public string LugarExpedicion { get; set; }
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
        /// IsCFDI_Relacionado and IsPagos are ints here, while CFDISatModel declares IsPagos as a
        /// string.
        /// </summary>
        public int IsCFDI_Relacionado { get; set; }
        public string NumeroCFDI_Relacionados { get; set; }
        public int IsPagos { get; set; }
        public string NumeroPagoRelacionado { get; set; }
        public string NumeroDocumentoRelacionado { get; set; }
        public string PathFull {get;set;}
        public string IsBlackList { get; set; }
        public string PacCertificador { set; get; }
        public DateTime FechaCertificacion { get; set; }
        /// <summary>
        /// Set to local time when the object is constructed, so a record filled later keeps its
        /// creation moment unless overwritten.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
        public string UsoCFDI { get; set; }

        //Cancelable
        public string Cancelable { get; set; }
        //Estatus Cancelado
        public string EstatusCancelacion { get; set; }
    }
}
