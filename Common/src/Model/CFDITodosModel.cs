/*
 * Flat data holder for one CFDI record combining the amount and tax fields of the local and SAT
 * models. It adds FormaPagoUtil, OrigenProcedencia, IsXML, TipoDato and UUIDConsulta. It has no
 * FechaCertificacion member. Apart from the defaults below, every value stays at its type default
 * until assigned.
 */
using System;

namespace Common.src.Model
{
    public class CFDITodosModel
    {
        public string UUID { get; set; }

        public string Version { get; set; }
        public string Movimiento { get; set; }
        public string RFCEmisor { get; set; }
        public string RazonSocialEmisor { get; set; }

        public string RFCReceptor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public string PacCertificador { get; set; }

        public DateTime Fecha { get; set; }
        public string TipoComprobante { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string Status { get; set; }

        public string MetodoPago { get; set; }
        public string FormaPago { get; set; }
        /// <summary>
        /// Separate from FormaPago, so both values can be carried side by side.
        /// </summary>
        public string FormaPagoUtil { get; set; }
        public string CondicionesPago { get; set; }

        public string Descripcion { get; set; }
        public string Moneda { get; set; }
        public string TipoCambio { get; set; }

        public string LugarExpedicion { get; set; }
        /// <summary>
        /// Non-nullable, so an uncancelled record reads DateTime.MinValue here instead of null.
        /// </summary>
        public DateTime FechaCancelacion { get; set; }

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
        /// <summary>
        /// OrigenProcedencia starts empty and Origen starts as "1", matching the Origen default in
        /// CFDISatModel.
        /// </summary>
        public string OrigenProcedencia { get; set; } = "";
        public string Origen { get; set; } = "1";
        public string TipoValidez { get; set; }

        public string IndexImagen { get; set; }
        public string DescripcionValidez { get; set; }

        public int IsCFDI_Relacionado { get; set; }

        public string NumeroCFDI_Relacionados { get; set; }

        public int IsPagos { get; set; }
        public string NumeroPagoRelacionado { get; set; }
        public string NumeroDocumentoRelacionado { get; set; }



        public string PathFull { get; set; }

        /// <summary>
        /// Defaults to an empty string, while CFDISatModel leaves TipoDato null.
        /// </summary>
        public string TipoDato { get; set; } = "";

        public string IsXML { get; set; }
        public string IsBlackList { get; set; }


        public string UUIDConsulta { get; set; }

        /// <summary>
        /// Takes local time at construction unless overwritten.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;

        public string UsoCFDI { get; set; }

        //Cancelable
        public string Cancelable { get; set; }
        //Estatus Cancelado
        public string EstatusCancelacion { get; set; }
    }
}
