/*
 * Maps one row of the Retencion table, holding a document's dates, amounts, parties, certificate
 * data and storage location. UUID passes through ConvertToLower.UUID on both set and get, so the
 * stored field and every read go through the same conversion. Most strings start empty, and
 * FechaProcesado takes the local time when the object is constructed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades
{
    [Table("Retencion")]
    public class Retencion
    {
        /// <summary>
        /// Required and the 36-character limit check the value the getter returns, that is, after
        /// the conversion.
        /// </summary>
        [Required( ErrorMessage = "El UUID del comprobante es requerido" )]
        [StringLength( 36 )]
        public string UUID
        {
            get => Common.src.Utilerias.ConvertToLower.UUID( this.uuid );
            set => uuid = Common.src.Utilerias.ConvertToLower.UUID( value );
        }

        private DateTime? fecha;
        private string uuid;
        private DateTime? fechaCancelacion;

        /// <summary>
        /// Nullable, so a record with no cancellation keeps null instead of a default date.
        /// </summary>
        public DateTime? FechaCancelacion
        {
            get => fechaCancelacion;
            set => fechaCancelacion = value;
        }

        public string Version { get; set; } = "";

        /// <summary>
        /// Unlike FechaCancelacion, these dates are non-nullable and hold DateTime.MinValue until
        /// assigned.
        /// </summary>
        public DateTime FechaEmision { get; set; }

        public DateTime FechaCertificacion { get; set; }
        public double Subtotal { get; set; }
        public double Descuento { get; set; }
        public double Total { get; set; }

        public string Nacionalidad { get; set; } = "";
        public string Curp { get; set; } = "";
        public string TipoDato { get; set; } = "";
        public string Movimiento { get; set; } = "";
        public double MontoTotalOperacion { get; set; }
        public double MontoTotalGravado { get; set; }
        public double MontoTotalExento { get; set; }
        public double MontoTotalRetenido { get; set; }
        public double UtilidadBimestral { get; set; }
        public double ISRCorrespondiente { get; set; }
        public double TotalTrasladado { get; set; }
        /// <summary>
        /// MesIni, MesFin and Ejercicio have no initializer and stay null until assigned, unlike
        /// the empty-string defaults nearby.
        /// </summary>
        public string MesIni { get; set; }
        public string MesFin { get; set; }
        public string Ejercicio { get; set; }


        public string RFC_Emisor { get; set; } = "";

        public string RazonSocialEmisor { get; set; } = "";

        public string RFC_Receptor { get; set; } = "";

        public string RazonSocialReceptor { get; set; } = "";

        public string PacCertificador { get; set; } = "";

        public string Tipo { get; set; } = "";

        public string Serie { get; set; } = "";

        public string Folio { get; set; } = "";

        public string CveRetenc { get; set; } = "";

        public string NoCertificado { get; set; } = "";

        public string Certificado { get; set; } = "";

        public string Sello { get; set; } = "";

        public string DescRetenc { get; set; } = "";

        public string Estatus { get; set; } = "";

        public string IndexImagen { get; set; } = "";

        public string Path { get; set; } = "";

        public string URL { get; set; } = "";

        public string LugarExpedicion { get; set; } = "";

        /// <summary>
        /// DateTime.Now gives local time, not UTC. Any value assigned after construction replaces
        /// it.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
    }
}
