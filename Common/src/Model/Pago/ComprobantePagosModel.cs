/*
 * Flat record of a payment-type receipt header: issuer and receiver, series and folio, payment
 * terms, amounts, date, status and currency, plus lists of related CFDIs and related documents.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Pago
{
    public class ComprobantePagosModel
    {
        public String UUID { get; set; }
        public String RFCEmisor { get; set; }
        public String RazonSocialEmisor { get; set; }
        public String RFCReceptor { get; set; }
        public String RazonSocialReceptor { get; set; }
        public String Serie { get; set; }
        public String Folio { get; set; }
        public String MetodoPago { get; set; }
        public String FormaPago { get; set; }
        public string CondicionPago { get; set; }

        public Double Subtotal { get; set; }
        public Double Total { get; set; }
        public DateTime Fecha { get; set; }
        public string TipoComprobante { get; set; }
        public string Status { get; set; }
        public string Moneda { get; set; }
        public string TipoCambio { get; set; }
        public String TipoComprobantePago { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to or enumerate them right
        /// away.
        /// </summary>
        public List<ComprobanteCFDIRelacionadoResult> CFDIRelacionados { get; set; }  = new List<ComprobanteCFDIRelacionadoResult>();
        public List<ComprobanteDocumentoRelacionadoResult> DocumentosRelacionados { get; set; }  = new List<ComprobanteDocumentoRelacionadoResult>();
        public string Movimiento { get; set; }
        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public string OrigenProcedencia { get; set; } = "";
    }
}
