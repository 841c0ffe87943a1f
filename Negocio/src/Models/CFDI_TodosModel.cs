/*
 * Holds one receipt record as plain settable properties with no behavior. It is close to the SAT
 * model, but it has Procedencia, PathSat and PathLocal in place of that model's PathFull and
 * Origen, and it has no cancellation date, currency or certification date fields. No property is
 * computed from another: Total, TotalRetenidos and TotalTrasladado are stored as given, so the
 * code that fills the object keeps them in line with the per-tax amounts.
 */
using System;


namespace Negocio.src.Models
{
    public class CFDI_TodosModel
    {
        

        public String UUID { get; set; }
        public String Version { get; set; }
        public String Procedencia { get; set; }
        public String TipoDato { get; set; }

        public String Movimiento { get; set; }
        public String RFC_Emisor { get; set; }
        public String RazonSocialEmisor { get; set; }

        public String RFC_Receptor { get; set; }

        public String RazonSocialReceptor { get; set; }

        public String PacCertificador { get; set; }

        /// <summary>
        /// Value type, so an unset Fecha reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime Fecha { get; set; }

        public String TipoComprobante { get; set; }

        public String Serie { get; set; }

        public String Folio { get; set; }

        public String Status { get; set; }

        public String MetodoPago { get; set; }

        public String FormaPago { get; set; }

        public String CondicionesPago { get; set; }

        public double SubTotal { get; set; }

        public double Descuento { get; set; }

        public double Total { get; set; }

        public String TipoValidez { get; set; }

        public String IndexImagen { get; set; }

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

        public String DescripcionValidez { get; set; }



        public int IsCFDI_Relacionado { get; set; }

        public String NumeroCFDI_Relacionados { get; set; }

        public int IsPagos { get; set; }

        public String NumeroPagoRelacionado { get; set; }

        public String NumeroDocumentoRelacionado { get; set; }

        public String Descripcion { get; set; }

        public String LugarExpedicion { get; set; }
        
        /// <summary>
        /// Two separate path strings; nothing here relates one to the other or checks that either
        /// exists.
        /// </summary>
        public String PathSat { get; set; }

        public String PathLocal { get; set; }

        public String UsoCFDI { get; set; }
        public String Cancelable { get; set; }

        public String EstatusCancelacion { get; set; }
        public String Motivo { get; set; }

        public String UUIDSustitucion { get; set; }
    }
}
