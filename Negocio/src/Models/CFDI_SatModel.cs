/*
 * Carries one tax receipt record as plain settable properties with no logic or validation. Text
 * fields start null, numbers start at zero and Fecha starts at DateTime.MinValue. Total,
 * TotalRetenidos and TotalTrasladado are independent properties, and nothing here derives them
 * from SubTotal, Descuento or the per-tax amounts, so whoever fills the object must keep them
 * consistent.
 */
using System;


namespace Negocio.src.Models
{
    public class CFDI_SatModel
    {
        

        public String UUID { get; set; }
        public String Version { get; set; }
        public String Movimiento { get; set; }
        public String RFC_Emisor { get; set; }
        public String RazonSocialEmisor { get; set; }

        public String RFC_Receptor { get; set; }

        public String RazonSocialReceptor { get; set; }

        public String PacCertificador { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue rather than null, whereas
        /// FechaCancelacion and FechaCertificacion below are nullable and can stay empty.
        /// </summary>
        public DateTime Fecha { get; set; }

        public String TipoComprobante { get; set; }

        public String Serie { get; set; }

        public String Folio { get; set; }

        public String Status { get; set; }

        public String MetodoPago { get; set; }

        public String FormaPago { get; set; }

        public String CondicionesPago { get; set; }
        public String Descripcion { get; set; }


        public String Moneda { get; set; }

        /// <summary>
        /// Held as text, unlike the money amounts, so any arithmetic with it needs parsing first.
        /// </summary>
        public String TipoCambio { get; set; }

        public String LugarExpedicion { get; set; }


        public DateTime? FechaCancelacion { get; set; }

        /// <summary>
        /// Money amounts are double, so sums of them may carry binary rounding error.
        /// </summary>
        public double SubTotal { get; set; }

        public double Descuento { get; set; }

        public double Total { get; set; }

        public double TotalRetenidoIVA { get; set; }

        public double TotalRetenidoIEPS { get; set; }

        public double TotalRetenidoISR { get; set; }

        public double TotalRetenidos { get; set; }

        public double TotalTrasladadoIVA { get; set; }

        public double TotalTrasladadoIEPS { get; set; }

        public double TotalTrasladado { get; set; }

        public String TipoValidez { get; set; }

        public String IndexImagen { get; set; }

        public String DescripcionValidez { get; set; }

        /// <summary>
        /// Typed as int rather than bool, like IsPagos, so any integer value can be stored here.
        /// </summary>
        public int IsCFDI_Relacionado { get; set; }

        public String NumeroCFDI_Relacionados { get; set; }

        public int IsPagos { get; set; }

        public String NumeroPagoRelacionado { get; set; }

        public String NumeroDocumentoRelacionado { get; set; }

        public String PathFull { get; set; }

        public String Origen { get; set; }

        public String TipoDato { get; set; }


        public String IsBlackList { get; set; }


        public String UUIDConsulta { get; set; }


        public String TipoDescargaWS { get; set; }


        public DateTime? FechaCertificacion { get; set; }


        public String UsoCFDI { get; set; }

        public double TotalTrasladadoIVAExento { get; set; }

        public double TotalTrasladadoIVACero { get; set; }

        public double TotalTrasladadoIVAOcho { get; set; }
        public double TotalTrasladadoIVADieciseis { get; set; }

        public String Cancelable { get; set; }

        public String EstatusCancelacion { get; set; }
        public String Motivo { get; set; }

        public String UUIDSustitucion { get; set; }
    }
}
